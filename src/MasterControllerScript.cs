/*
 * Runs the menu and level flow of one scene by switching menu panels, the two cameras and entries
 * of Levels on and off. It also swaps the object named "Car" between a menu dummy, a car-selection
 * preview and the playable car. Levels[0] is shown with the main menu, Levels[1] with car
 * selection, and level n with Levels[n+1]. Awake opens the main menu. Play and ChangeCars run car
 * selection, Select opens the level menu, and LoadingScreen_LoadLevel leads to levelloading. After
 * that, Update watches the controller's car to raise game over. Choices and progress are kept in
 * PlayerPrefs keys that carController, controller and the level menu also read.
 */
using UnityEngine;
using UnityEngine.UI;

public class MasterControllerScript : MonoBehaviour {

	public GameObject MainCanvas;
	
	public GameObject finishMenu;
	public GameObject Pausemenu;
	public GameObject GameOverMenu;
	public GameObject[] Levels;

	public GameObject miniController;
	public GameObject[] Cars;

	public GameObject MainMenucontrol;
	public GameObject CarSelection;
	public GameObject LevelmenuControl;
	public GameObject ControlButton;
	public Transform TransformLevelpoint;
	public Transform Transformmainpoint;
	public controller _Controlerclass;
	/// <summary>
	/// Index into Cars for the selection preview, saved as SelectedCar.
	/// </summary>
	int indexcar;

	public GameObject LoadingScreen;
	[SerializeField]
	bool loadingcheck = true;
	public GameObject DummyCarformain;

	public Material BgMat;
	public Texture BgMat1;
	public Texture BgMat2;

	public GameObject MainCam,Minicam;

	float Timerloading;


	/// <summary>
	/// Resets the scene to the main-menu state, setting timeScale back to 1 in case a pause left it
	/// at 0. Any object already named "Car" is destroyed before the dummy is spawned under that
	/// name, because later steps find the car by name.
	/// </summary>
	public void Awake()
	{
		Time.timeScale = 1f;
		MainCam.SetActive (true);
		Minicam.SetActive (false);
		gameplay = false;
		gameovercheck = true;
		MainCanvas.SetActive (true);
		GameOverMenu.SetActive (false);
		finishMenu.SetActive (false);
		Pausemenu.SetActive (false);
		indexcar = 0;
		Timerloading = 0f;
		ControlButton.SetActive (false);
		LoadingScreen.SetActive (false);
		if (GameObject.Find ("Car")) {
			Destroy (GameObject.Find ("Car"));
		}
		miniController.SetActive (false);
		MainMenucontrol.SetActive (true);
		CarSelection.SetActive (false);
		LevelmenuControl.SetActive (false);
		foreach (GameObject obj in Levels) {
			obj.SetActive (false);
		}
		Levels [0].SetActive (true);
		Instantiate (DummyCarformain, Transformmainpoint.position, Transformmainpoint.rotation).name = "Car";
		Camera.main.GetComponent<smoothfollow2d>().offset = new Vector3(1.7f, 0.85f, 0f);
		Camera.main.GetComponent<smoothfollow2d>().Ortha = 14f;
	}


	public void ShareLink()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
	}

	//check if game is being loaded for first time


	void Start (){
		// First run is detected by the missing "Car1" key, and every default is written once.
		// carController reads the first four digits of each car string as that car's engine,
		// suspension, body and stability levels.
		if (!PlayerPrefs.HasKey ("Car1")) {
			PlayerPrefs.SetString ("Car1", "11110");
			PlayerPrefs.SetString ("Car2", "11111");
			PlayerPrefs.SetString ("Car3", "11111");
			PlayerPrefs.SetString ("Car4", "11111");
			PlayerPrefs.SetString ("Car5", "11111");
			PlayerPrefs.SetString ("Car6", "11111");
			PlayerPrefs.SetString ("Car7", "11111");
			PlayerPrefs.SetString ("Car8", "11111");
			PlayerPrefs.SetInt ("Adsint", 0);
			PlayerPrefs.SetInt ("Coins", 0);
			PlayerPrefs.SetInt ("Sound", 1);
			AudioListener.volume = 1f;
			PlayerPrefs.SetInt ("Levels", 1);
		}
		// The background gets BgMat2 here; Play switches it to BgMat1 and levelloading switches it
		// back.
		BgMat.SetTexture("_FrontTex",BgMat2);
		// Any Sound value other than 1 mutes.
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			AudioListener.volume = 1f;
		} else 
			AudioListener.volume = 0f;


	}

	/// <summary>
	/// Setting timeScale to 0 freezes physics and scaled time until Resume sets it back to 1.
	/// </summary>
	public void PauseFunction()
	{
		Pausemenu.SetActive (true);
		ControlButton.SetActive (false);

		GoogleMobileAdsScript.Instance.ShowInterstitial ();
		GoogleMobileAdsScript.Instance.RequestInterstitial ();
		Time.timeScale = 0f;

	}
	public void Resume()
	{
		Time.timeScale = 1f;
		Pausemenu.SetActive (false);
		ControlButton.SetActive (true);
	}
	public void GameOverfunction()
	{
		GameOverMenu.SetActive (true);
		ControlButton.SetActive (false);

	}
	/// <summary>
	/// Replays the level in place: the controller respawns the selected car, and gameplay goes back
	/// to true so Update watches for a lost car again.
	/// </summary>
	public void restart()
	{
		gameplay = true;
		_Controlerclass.Reset ();
		finishMenu.SetActive (false);
		Pausemenu.SetActive (false);
		GameOverMenu.SetActive (false);
		ControlButton.SetActive (true);
		Time.timeScale = 1f;

	}
	/// <summary>
	/// Reloads build scene 1, dropping all state held here.
	/// </summary>
	public void Restart()
	{
		Application.LoadLevel (1);

	}
	public void finishlevelfunction()
	{
		finishMenu.SetActive (true);
		ControlButton.SetActive (false);
		GoogleMobileAdsScript.Instance.ShowInterstitial ();
		GoogleMobileAdsScript.Instance.RequestInterstitial ();

	}
	public void finishlevelresume()
	{
		finishMenu.SetActive (false);
		ControlButton.SetActive (true);
	}
	/// <summary>
	/// Enters car selection with Cars[0] as the preview, its first child's WheelJoint2D disabled.
	/// SelectedCar is saved from indexcar for controller and carController.
	/// </summary>
	public void Play()
	{
		BgMat.SetTexture("_FrontTex",BgMat1);
		MainCam.SetActive (false);
		Minicam.SetActive (true);
		Levels [0].SetActive (false);
		Levels [1].SetActive (true);
		Destroy (GameObject.Find ("Car"));
		Instantiate (Cars[0], TransformLevelpoint.position, TransformLevelpoint.rotation).name = "Car";
		GameObject.Find ("Car").transform.GetChild (0).GetComponent<WheelJoint2D> ().enabled = false;
		MainMenucontrol.SetActive (false);
		CarSelection.SetActive (true);
		LevelmenuControl.SetActive (false);
		PlayerPrefs.SetInt ("SelectedCar", indexcar);
		GameObject.FindGameObjectWithTag ("Carselect").GetComponent<Carselectioncontrol> ().Updatedata (0);
	}
	/// <summary>
	/// Steps the preview with wrap-around. With eight cars, index 7 and x 1 gives 0, and index 0
	/// and x -1 gives 7. Any other x keeps the car but still saves and refreshes.
	/// </summary>
	public void ChangeCars(int x)
	{
		if(x==1)
		{

			Destroy (GameObject.Find ("Car"));
			if(indexcar<Cars.Length-1)
			{
				indexcar += 1;
			}
			else
			{
				indexcar=0;
			}
			Instantiate (Cars[indexcar], TransformLevelpoint.position, TransformLevelpoint.rotation).name = "Car";
			
		}
		else if(x==-1)
		{
			Destroy (GameObject.Find ("Car"));
			if(indexcar>0)
			{
				indexcar -= 1;
			}
			else
			{
				indexcar=Cars.Length-1;
			}
			Instantiate (Cars[indexcar], TransformLevelpoint.position, TransformLevelpoint.rotation).name = "Car";
			
		}
		PlayerPrefs.SetInt ("SelectedCar", indexcar);
		GameObject.FindGameObjectWithTag ("Carselect").GetComponent<Carselectioncontrol> ().Updatedata (0);
	}
	/// <summary>
	/// Unlike Play and ChangeCars, it spawns the car parented under TransformLevelpoint.
	/// </summary>
	public void LevelmenuBack()
	{
		Levels [0].SetActive (false);
		Levels [1].SetActive (true);
		Camera.main.GetComponent<smoothfollow2d>().offset = new Vector3 (-0.12f, -0.09f, 0f);
		Camera.main.GetComponent<smoothfollow2d>().Ortha = 5f;
		Destroy (GameObject.Find ("Car"));
		Instantiate (Cars [indexcar], TransformLevelpoint).name = "Car";
		MainMenucontrol.SetActive (false);
		CarSelection.SetActive (true);
		LevelmenuControl.SetActive (false);
	}

	public void Select()
	{
		MainCam.SetActive (true);
		Minicam.SetActive (false);
		Destroy (GameObject.Find ("Car"));
		Levels [1].SetActive (false);
		CarSelection.SetActive (false);
		LevelmenuControl.SetActive (true);
	
	}
	/// <summary>
	/// Skips the four-second delay: levelloading runs at once, so the loading screen is shown and
	/// hidden within this call.
	/// </summary>
	public void Nextlevel()
	{
		_Controlerclass.Reset ();
		finishMenu.SetActive (false);
		Pausemenu.SetActive (false);
		GameOverMenu.SetActive (false);
		ControlButton.SetActive (true);
		levelplay += 1;
		loadingcheck = false;
		LoadingScreen.SetActive (true);
		levelloading ();
	}
	/// <summary>
	/// Level being played; carController compares it with the saved Levels count.
	/// </summary>
	public int levelplay;
	/// <summary>
	/// Invoke counts scaled time, so the load waits while timeScale is 0.
	/// </summary>
	public void LoadingScreen_LoadLevel(int x)
	{
		levelplay = x;
		loadingcheck = false;
		LoadingScreen.SetActive (true);
		Invoke ("levelloading", 4f);
	}
	/// <summary>
	/// Level 3 activates Levels[4], so Levels needs at least levelplay + 2 entries. Setting
	/// gameplay to true arms the game-over check in Update.
	/// </summary>
	void levelloading()
	{
		BgMat.SetTexture("_FrontTex",BgMat2);

		gameplay = true;
		LevelmenuControl.SetActive (false);
		foreach (GameObject obj in Levels) {
			obj.SetActive (false);
		}
		Levels [levelplay+1].SetActive (true);
		LoadingScreen.SetActive (false);
		miniController.SetActive (true);
		ControlButton.SetActive (true);
		Camera.main.GetComponent<smoothfollow2d>().offset = new Vector3 (1.1f, 0.2f, 0f);
		Camera.main.GetComponent<smoothfollow2d>().Ortha = 13f;

	}


	public void Quity()
	{
		Invoke ("Quityy", 3f);
	}
	void Quityy()
	{
		Application.Quit ();

	}

	bool gameovercheck;
	public bool gameplay;


	/// <summary>
	/// The background scrolls 0.02 texture widths per second of game time, one full width every 50
	/// s. During gameplay, game over fires only once the controller's car has been missing for more
	/// than 2 s in a row. A car that reappears resets the count, and clearing gameplay stops the
	/// check from firing again.
	/// </summary>
	void Update(){

		//background texture controller
		float speed = Time.time*0.02f;
		BgMat.SetTextureOffset("_FrontTex", new Vector2(speed, 0f));
		if(gameplay)
			if (!_Controlerclass.car) {
				timedly += Time.deltaTime;
				if (timedly > 2f) {
					GameOverfunction ();
					timedly = 0f;
					gameplay = false;
				}
			} else
				timedly = 0f;
		
	}
	float timedly;

}
