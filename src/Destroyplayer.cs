/*
 * Destroys the scene object named Car when this trigger meets anything not tagged Finish.
 */
using UnityEngine;

public class Destroyplayer : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}

	void OnTriggerEnter2D(Collider2D col){
		if (col.tag.Equals ("Finish")) {
			print ("hehehe");
		}else {
			Destroy (GameObject.Find ("Car"));
		}
	}
}
