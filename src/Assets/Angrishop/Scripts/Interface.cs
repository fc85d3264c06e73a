/*
 * Draws the navigation buttons for the menu, intro, lose, win and level-select scenes, picking
 * which set to show by the loaded scene name on every OnGUI call. Level progress is read from the
 * PlayerPrefs keys score1 and score2 that lancer writes when a level is won. The win screen stores
 * the typed name and then deletes the per-level keys, so level select goes back to only level 1
 * being open.
 */
using UnityEngine;

public class Interface : MonoBehaviour {
	
	public Texture jouer;
	public GameObject plan1;
	public GameObject plan2;
	public GameObject plan3;
	private string nomJoueur;
	
	public Texture jeu;
	
	// Use this for initialization
	void Start () {
		nomJoueur = " VOTRE NOM ";
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnGUI()
	{
		if(Application.loadedLevelName == "menu")
		{
			if(GUI.Button(new Rect (50, 170, 100, 300), "Angry Serge"))
			{
				Application.LoadLevel("introAngry");
			}
			
			if(GUI.Button(new Rect (660, 420, 100, 50), "Quitter"))
			{
				Application.Quit();
			}
			
			if(GUI.Button(new Rect (660, 350, 100, 50), "Scores"))
			{
				Application.LoadLevel("scores");
			}
		}
		
		if(Application.loadedLevelName == "introAngry")
		{			
			if(GUI.Button(new Rect (20, 422, 100, 50), jouer))
			{
				Application.LoadLevel("levels");
			}
		}
		
		if(Application.loadedLevelName == "perdu")
		{			
			if(GUI.Button(new Rect (20, 422, 100, 50), "Menu"))
			{
				Application.LoadLevel("menu");
			}
		}
		
		if(Application.loadedLevelName == "gagne")
		{
			// The field's text is kept in nomJoueur between OnGUI calls; without writing it back,
			// typed characters would be lost on the next redraw. At most 200 characters are
			// accepted.
			nomJoueur = GUI.TextField(new Rect (600,250, 150, 50), nomJoueur, 200);
			
			if(GUI.Button(new Rect (660, 420, 100, 50), "Valider"))
			{
				PlayerPrefs.SetString("joueur",nomJoueur);
				if(PlayerPrefs.GetString("winneur") == "")
				{
					PlayerPrefs.SetString("winneur",nomJoueur);
				}
				Application.LoadLevel("menu");
				
				// Removing the per-level keys relocks levels 2 and 3 on the level-select screen
				// for the next run.
				PlayerPrefs.DeleteKey("score1");
				PlayerPrefs.DeleteKey("score2");
				PlayerPrefs.DeleteKey("score3");
				PlayerPrefs.Save();
				
			}
		}
		
		if(Application.loadedLevelName == "levels")
		{			
			// Picks which single plan object is visible from the saved keys: score1 without score2
			// shows plan2, score1 with score2 shows plan3, and with no keys plan1 is shown.
			if(PlayerPrefs.HasKey("score1") && !PlayerPrefs.HasKey("score2"))
			{
				plan1.renderer.enabled = false;
				plan2.renderer.enabled = true;
				plan3.renderer.enabled = false;
			}
			else if(PlayerPrefs.HasKey("score2") && PlayerPrefs.HasKey("score1"))
			{
				plan1.renderer.enabled = false;
				plan2.renderer.enabled = false;
				plan3.renderer.enabled = true;
			}
			else if(PlayerPrefs.HasKey("score2") && PlayerPrefs.HasKey("score3"))
			{
				plan1.renderer.enabled = false;
				plan2.renderer.enabled = false;
				plan3.renderer.enabled = false;
			}
			else
			{
				plan1.renderer.enabled = true;
				plan2.renderer.enabled = false;
				plan3.renderer.enabled = false;
			}
			
			// These buttons have no text or style, so they act as invisible click areas over the
			// level images.
			if(GUI.Button(new Rect (100, 210, 150, 150), "", GUIStyle.none))
			{
				Application.LoadLevel("angryNiveau1");
			}
			// GUI.Button is evaluated first, so the click area still exists, but level 2 loads
			// only once score1 has been saved; level 3 likewise needs score2.
			if(GUI.Button(new Rect (320, 210, 150, 150), "", GUIStyle.none) && PlayerPrefs.HasKey("score1"))
			{
				Application.LoadLevel("angryNiveau2");
			}
			if(GUI.Button(new Rect (540, 210, 150, 150), "", GUIStyle.none) && PlayerPrefs.HasKey("score2"))
			{
				Application.LoadLevel("angryNiveau3");
			}
		}
	}
}
