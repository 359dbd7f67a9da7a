/*
 * Pages through the level-menu panels in LevelsList and locks the level buttons that are not yet
 * unlocked.
 */
using UnityEngine;
using UnityEngine.UI;
public class levelchanging : MonoBehaviour {


	public GameObject[] LevelsList;
	int index;
	public Sprite Lockimage;
	public GameObject[] Childss;
	/// <summary>
	/// Every time the menu is enabled it returns to the first page.
	/// </summary>
	void OnEnable()
	{
		index = 0;
		foreach (GameObject obj in LevelsList) {

			obj.SetActive (false);
		}
		LevelsList [0].SetActive (true);
	}
	// Use this for initialization
	void Start () {

		// With Levels 3, Childss[0] to Childss[2] stay open and each later button gets the lock
		// sprite, a hidden label and no clicks.
		for(int i=PlayerPrefs.GetInt("Levels");i<Childss.Length;i++)
		{
			Childss[i].GetComponent<Image>().sprite=Lockimage;	
			Childss[i].transform.GetChild(0).GetComponent<Text>().enabled=false;
			Childss[i].GetComponent<Button>().interactable=false;
		}

	}
	
	/// <summary>
	/// x 1 moves forward and x -1 moves back, stopping at both ends. The tagged back or next button
	/// is disabled on an end page, and both are enabled in between.
	/// </summary>
	public void NextLevel(int x)
	{
		//levels can be changed to next or previous
		if (x == 1) {


			if (index < LevelsList.Length-1) {
			LevelsList [index].SetActive (false);
			index += 1;
			LevelsList [index].SetActive (true);
		}
		}
		else if(x==-1)
		{
				if (index > 0) {
					LevelsList [index].SetActive (false);
					index -= 1;
					LevelsList [index].SetActive (true);
				}
			
		}

		if (index == 0)
		{
			GameObject.FindGameObjectWithTag ("Levelmenuback").GetComponent<Button> ().interactable = false;
					}
		else if(index==LevelsList.Length-1)
		{
			GameObject.FindGameObjectWithTag ("Levelmenunext").GetComponent<Button> ().interactable = false;
		}
		else
		{
			GameObject.FindGameObjectWithTag ("Levelmenunext").GetComponent<Button> ().interactable = true;
			GameObject.FindGameObjectWithTag ("Levelmenuback").GetComponent<Button> ().interactable = true;
			
		}
	}
}
