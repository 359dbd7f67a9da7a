/*
 * Spawns the car prefab chosen by SelectedCar at Playerspawnpoint under the name "Car". It keeps
 * car pointing at the object tagged Player and forwards race-button input to that car's
 * carController. MasterControllerScript calls Reset to respawn the car and reads car to detect
 * that it is lost.
 */
using UnityEngine;

public class controller : MonoBehaviour {

	public GameObject Playerspawnpoint;
	public GameObject[] playerprefab;
	public GameObject car;
	int carno;
	

	void Awake()
	{
			carno = PlayerPrefs.GetInt ("SelectedCar");

			Instantiate(playerprefab [carno], Playerspawnpoint.transform.position, Playerspawnpoint.transform.rotation).name = "Car";
		
	}
	void Start()
	{
		car = GameObject.FindGameObjectWithTag ("Player");
	}
	void Update()
	{
		// Searched again every frame while missing, so a respawned car is picked up.
		if(!car)
		car = GameObject.FindGameObjectWithTag ("Player");
	}
	public void Restart()
	{
		Application.LoadLevel (0);
	}
	public void Reset()
	{
		Destroy (GameObject.Find ("Car"));
		carno = PlayerPrefs.GetInt ("SelectedCar");
			Instantiate(playerprefab [carno], Playerspawnpoint.transform.position, Playerspawnpoint.transform.rotation).name = "Car";
		car = GameObject.FindGameObjectWithTag ("Player");
		
		
	}
	public void PressRace(int x)
	{
		
		if(car)
		{
			if(x==1)
			{
				car.GetComponent<carController>().RaceDown();
				
			}
			else  if(x==-1)
			{
				car.GetComponent<carController>().BreakDown();
				
			}
			else if (x==0)
			{
				car.GetComponent<carController>().RaceUp();
			}
		}
	}
}
