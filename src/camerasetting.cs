using UnityEngine;

public class camerasetting : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		x = true;
		Up.SetActive (false);
		down.SetActive (false);
		left.SetActive (false);
		right.SetActive (false);
	
	}
	/// <summary>
	/// Awake sets x true, so the first SetOn call shows the four buttons and the next hides them.
	/// </summary>
	bool x;
	public GameObject Up, down, left, right;
	public void SetOn()
	{
	
		if (x ) {
			Up.SetActive (true);
			down.SetActive (true);
			left.SetActive (true);
			right.SetActive (true);

		}
		else if(!x)
		{
			Up.SetActive (false);
			down.SetActive (false);
			left.SetActive (false);
			right.SetActive (false);
		}
		x = !x;
	}
}
