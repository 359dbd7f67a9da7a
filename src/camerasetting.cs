using UnityEngine;

public class camerasetting : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		showbuttons = true;
		Up.SetActive (false);
		down.SetActive (false);
		left.SetActive (false);
		right.SetActive (false);
	
	}
	/// <summary>
	/// Awake sets showbuttons true, so the first SetOn call shows the four buttons and the next hides
	/// them.
	/// </summary>
	bool showbuttons;
	public GameObject Up, down, left, right;
	public void SetOn()
	{
	
		if (showbuttons ) {
			Up.SetActive (true);
			down.SetActive (true);
			left.SetActive (true);
			right.SetActive (true);

		}
		else if(!showbuttons)
		{
			Up.SetActive (false);
			down.SetActive (false);
			left.SetActive (false);
			right.SetActive (false);
		}
		showbuttons = !showbuttons;
	}
}
