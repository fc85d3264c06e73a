/*
 * Gives an object 100 hit points; each collision with a "serge"-tagged object removes 100, and
 * Update destroys it at zero or below.
 */
using UnityEngine;

public class perso : MonoBehaviour {
	
	private int pdvPerso = 100;

	void Start ()
	{

	}

	void Update ()
	{
		if(pdvPerso <= 0)
		{
			destructionPerso();
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag == "serge")
		{
			pdvPerso = pdvPerso - 100;
		}
	}

	void destructionPerso()
	{
		Destroy(gameObject);
	}
}
