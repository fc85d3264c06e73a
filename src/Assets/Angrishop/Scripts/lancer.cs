/*
 * Runs one level of the slingshot game for the dragged projectile. Dragging moves the projectile
 * to the mouse in the z = 0 plane, and releasing applies an impulse toward posDepart and starts a
 * one-second camera glide. About four seconds after release, Respawn puts it back. Collisions add
 * to the score and count hits on "perso" objects; Win compares that count with each level's target
 * and calls Scoring, which saves scores to PlayerPrefs. A 60-second countdown loads the lose
 * scene, and OnGUI can switch to an overview camera, which turns off play input.
 */
using UnityEngine;

public class lancer : MonoBehaviour {
	public Texture ensemble;
	public Texture jouer;
	
	/// <summary>
	/// Start position of the projectile and also the anchor the shot vector is measured from.
	/// </summary>
	Vector3 posDepart;
	Quaternion rotDepart;
	Vector3 vectorShoot;
	public GameObject posDepartCam;
	public GameObject posFinalCam;
	public GameObject serge;
	
	/// <summary>
	/// go is true during the camera glide, and goTime holds the Time.time of the last release.
	/// </summary>
	private bool go;
	private float goTime;
	private bool respawn;
	/// <summary>
	/// Cleared while the overview camera is shown, which blocks dragging, firing and respawning.
	/// </summary>
	private bool playable;
	public Camera vueEnsemble;
	private bool grosseVue;
	
	public Camera normal;
	public Transform lama;
	
	private int score;
	private float tempsRestant;
	private int secondesRestantes;
	
	public Font fofi;
	private int taillePolice;
	/// <summary>
	/// Number of collisions with "perso"-tagged objects in this level, compared against the win
	/// targets.
	/// </summary>
	private int touchePerso;
	
	private string nomJoueur;
	/// <summary>
	/// True while waiting for a shot; dragging clears it and Respawn sets it again, which controls
	/// whether the overview button is drawn.
	/// </summary>
	private bool enAttente;
	

	// Use this for initialization
	void Start () {
		posDepart.x = -2.681483f;
		posDepart.y = 1.3663691f;
		posDepart.z = 0;
		
		rotDepart.x = 270f;
		rotDepart.y = 308.45f;
		rotDepart.z = 0f; 
		
		grosseVue = false;
		playable = true;
		
		tempsRestant = 60f;

		taillePolice = 55;
		
		touchePerso = 0;
		
		enAttente = true;
		
		nomJoueur = ""; // typed on the gagne screen
	}
	
	// Update is called once per frame
	void Update () {
		if(go)
		{
			// The interpolation factor is the seconds since release, so the camera moves from
			// posDepartCam to posFinalCam over one second. For example, 0.5 s after release it is
			// halfway.
			Camera.main.transform.position = Vector3.Lerp(posDepartCam.transform.position, posFinalCam.transform.position,Time.time - goTime);
			if((Time.time - goTime) > 1.0f)
			{
				go = false;
			}
		}
		
		// The window lasts 0.1 s, starting 4 s after release, so Respawn can run on several
		// consecutive frames inside it.
		if(Time.time >= (goTime + 4.0f) && Time.time <= (goTime + 4.1f))
		{
			Respawn();
		}
		tempsRestant -= Time.deltaTime;
		if(tempsRestant <= 0)
		{
			Application.LoadLevel("perdu");
		}
		
		// Truncates the countdown for display, e.g. 12.7 becomes 12.
		secondesRestantes = (int)tempsRestant;
		
		Win();
		
		Debug.Log(touchePerso);
	}
	
	void Win()
	{
		// Hit targets are 1 on level 1, 3 on level 2 and 4 on level 3. Resetting touchePerso
		// before loading stops the same target from firing again on a later frame.
		if(Application.loadedLevelName == "angryNiveau1" && touchePerso == 1)
		{
			Scoring();
			touchePerso = 0;
			Application.LoadLevel("levels");
		}
		
		if(Application.loadedLevelName == "angryNiveau2" && touchePerso == 3)
		{
			Scoring();
			touchePerso = 0;
			Application.LoadLevel("levels");
		}
		
		if(Application.loadedLevelName == "angryNiveau3" && touchePerso == 4)
		{
			Scoring();
			touchePerso = 0;
			Application.LoadLevel("gagne");
		}
	}
	
	void Scoring()
	{
		if(Application.loadedLevelName == "angryNiveau1")
		{
			PlayerPrefs.SetInt("score1",score);
			PlayerPrefs.Save();
		}
		if(Application.loadedLevelName == "angryNiveau2")
		{
			PlayerPrefs.SetInt("score2",score);
			PlayerPrefs.Save();
		}
		if(Application.loadedLevelName == "angryNiveau3")
		{
			PlayerPrefs.SetInt("score3",score);
			PlayerPrefs.Save();
			
			// On level 3 the run total is the sum of the three level scores. It replaces the
			// stored best, and the winner name, when there is no best yet or the new total is
			// higher. For example, 550 + 1600 + 2100 = 4250 beats a stored 4000.
			if(PlayerPrefs.HasKey("scoreTotal"))
			{
				if(PlayerPrefs.GetInt("scoreTotal") < ( (PlayerPrefs.GetInt("score1") + PlayerPrefs.GetInt("score2") + PlayerPrefs.GetInt("score3"))))
				{
					PlayerPrefs.SetInt("scoreTotal",((PlayerPrefs.GetInt("score1") + PlayerPrefs.GetInt("score2") + PlayerPrefs.GetInt("score3"))));
					PlayerPrefs.SetString("winneur",nomJoueur);
					PlayerPrefs.Save();
				}
			}
			else
			{
				PlayerPrefs.SetInt("scoreTotal",((PlayerPrefs.GetInt("score1") + PlayerPrefs.GetInt("score2") + PlayerPrefs.GetInt("score3"))));
				PlayerPrefs.SetString("winneur",nomJoueur);
				PlayerPrefs.Save();
			}
			
			// Clearing the per-level keys after the total is computed relocks levels 2 and 3.
			PlayerPrefs.DeleteKey("score1");
			PlayerPrefs.DeleteKey("score2");
			PlayerPrefs.DeleteKey("score3");
			PlayerPrefs.Save();
		}
	}
	
	void Respawn()
	{
		enAttente = true;
		
		if(playable)
		{
			transform.rigidbody.useGravity = false;
			serge.transform.position = posDepart;
			// The rotation is copied from lama rather than from rotDepart.
			serge.transform.rotation = lama.transform.rotation;
			transform.rigidbody.velocity = Vector3.zero;
			transform.rigidbody.angularVelocity = Vector3.zero;
			// Respawn runs about 4 s after release, so the factor is above 1 and Lerp clamps to
			// posDepartCam's position.
			Camera.main.transform.position = Vector3.Lerp(posFinalCam.transform.position,posDepartCam.transform.position,Time.time - goTime);
			respawn = false;
		}
	}
	
	void OnMouseUp()
	{
		if(playable)
		{
			transform.rigidbody.useGravity = true;
			Vector3 posInit = transform.position;
			// The shot points from the drag position back to the start, so pulling away fires the
			// other way. For example, dragging to posDepart minus (2, 1, 0) gives an impulse of
			// (30, 15, 0).
			vectorShoot = posDepart - posInit;
			transform.rigidbody.AddForce(vectorShoot * 15f, ForceMode.Impulse);
			
			go = true;
			goTime = Time.time;
		}
	}
	
	void OnMouseDrag()
	{
		if(playable)
		{
			enAttente = false;
			
			// Physics is frozen during the drag so gravity and earlier motion don't fight the
			// mouse-set position.
			transform.rigidbody.velocity = Vector3.zero;
			transform.rigidbody.angularVelocity = Vector3.zero;
			transform.rigidbody.useGravity = false;
			
			Vector3 screenSpace, offset;
			 
			screenSpace = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			 
			offset = Camera.main.ScreenToWorldPoint(screenSpace);
			// Keeps the projectile in the z = 0 plane of posDepart.
			offset.z = 0;
			transform.position = offset;
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag == "decor")
		{
			Debug.Log(score);
			score = score + 50 ;
			Debug.Log("toucheDecor");
		}
		
		if(collision.gameObject.tag == "perso")
		{
			Debug.Log(score);
			score = score + 500;
			Debug.Log("touchePerso");
			// Each collision event counts, so hitting the same object twice before it is destroyed
			// adds two.
			touchePerso++;
		}
	}
	
	void OnGUI()
	{
		if(enAttente && !grosseVue)
		{
			if(GUI.Button(new Rect (20, 422, 100, 50), ensemble))
			{
				vueEnsemble.enabled = true;
				// Leaving the overview re-enables the "normal" camera, since the main camera was
				// disabled here.
				Camera.main.enabled = false;
				
				grosseVue = true;
				playable = false;
			}
		}
		
		if(grosseVue)
		{
			if(GUI.Button(new Rect (20, 422, 100, 50), jouer))
			{
				normal.enabled = true;
				vueEnsemble.enabled = false;
				
				grosseVue = false;
				playable = true;
			}
		}
		
		GUI.skin.font = fofi;
		
		GUI.skin.label.fontSize = taillePolice;
		
		GUI.Label(new Rect(660,30,100,100), ""+secondesRestantes);
		GUI.Label(new Rect(470,420,300,100), "Score : "+score);
	}
}
