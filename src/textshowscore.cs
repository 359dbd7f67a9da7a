/*
 * Shows the saved Coins total, read again each frame so pickups appear at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class textshowscore : MonoBehaviour {

	Text score;

	void Start () {
		score=GetComponent<Text>();
			score.text = PlayerPrefs.GetInt("Coins").ToString();
		
	}

	void Update () {
		score.text = PlayerPrefs.GetInt("Coins").ToString();
	}
}
