/*
 * Each time it is enabled, the Button turns unclickable once levelplay reaches 50 and clickable
 * below that.
 */
using UnityEngine;
using UnityEngine.UI;

public class simpleonoff : MonoBehaviour {

	void OnEnable () 
	{
		if(GameObject.FindGameObjectWithTag ("MasterController").GetComponent<MasterControllerScript> ().levelplay >= 50)
			gameObject.GetComponent<Button>().interactable=false;
		else
			gameObject.GetComponent<Button>().interactable=true;
		print (GameObject.FindGameObjectWithTag ("MasterController").GetComponent<MasterControllerScript> ().levelplay);
	}
}
