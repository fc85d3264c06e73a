/*
 * Draws the scores screen: a menu button, a button that deletes all saved preferences, and the
 * best total with the winner name when scoreTotal exists.
 */
using UnityEngine;

public class sceneScore : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnGUI()
	{
		if(GUI.Button(new Rect (310, 80, 150, 50), "Menu"))
		{
			Application.LoadLevel("menu");
		}
		
		if(GUI.Button(new Rect (310, 150, 150, 50), "Effacer scores"))
		{
			// This deletes every key, including level progress, not only the best score.
			PlayerPrefs.DeleteAll();
		}
		
		if(PlayerPrefs.HasKey("scoreTotal"))
		{
			GUI.Label(new Rect(300, 250, 500, 500), "Meilleur score :" + PlayerPrefs.GetString("winneur")+ " - " + PlayerPrefs.GetInt("scoreTotal"));
		}
		else
		{
			GUI.Label(new Rect(300, 250, 300, 300), "Pas de meilleur score !");
		}
	}
}
