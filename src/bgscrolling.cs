using UnityEngine;

public class bgscrolling : MonoBehaviour {

	public float scrollSpeed = 0.5f;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The offset grows with total time; at scrollSpeed 0.5 it reaches 5 after 10 s.
		Vector2 offset = new Vector2(Time.time * scrollSpeed,0);
		GetComponent<SpriteRenderer>().material.mainTextureOffset = offset;
	}
}
