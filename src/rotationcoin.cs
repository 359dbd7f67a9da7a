/*
 * Spins a coin, and when the Player touches it adds 25 to the saved Coins total.
 */
using UnityEngine;

public class rotationcoin : MonoBehaviour {

	public AudioClip impact;
	AudioSource audioSource;
	void Start () {
		audioSource = GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(Vector3.up * 0.81f);
	}
	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.tag.Equals("Player"))
		{
			gameObject.GetComponent<SpriteRenderer>().enabled=false;
			audioSource.PlayOneShot(impact,0.7f);
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + 25);
			// The sprite hides at once, but the object lives another 0.2 s so the impact clip can
			// start.
			Invoke("GameObjdesroy",0.2f);
		}
	}
	void GameObjdesroy()
	{
		Destroy(gameObject);
	}
}
