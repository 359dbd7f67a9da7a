/*
 * Drives a car-selection screen backed by PlayerPrefs. Each car's state lives in a five-character
 * string under the key "Car" plus (SelectedCar + 1). Its first four digits are the engine,
 * suspension, body and stability levels, and its fifth character is an ownership flag, where "0"
 * means owned. Updatedata(0) reads that string into the four level labels and toggles the select
 * and purchase buttons. Updatedata(1..4) charges coins from the "Coins" key and raises one level,
 * and purchaseBarButton charges the car's price and writes the flag as "0". Coin shortfalls open
 * AddPanel or CoinInefficient, which Cancel and ShowAds close.
 */
using UnityEngine;
using UnityEngine.UI;

public class Carselectioncontrol : MonoBehaviour {
	/// <summary>
	/// Labels showing the stored levels; each label's parent object carries the Button that
	/// Updatedata re-enables.
	/// </summary>
	public Text Enginelevel;
	public Text Suspensionlevel;
	public Text Bodylevel;
	public Text StabilityLevel;
	/// <summary>
	/// Top-up prompt opened when an upgrade can't be paid; ShowAds and Cancel close it.
	/// </summary>
	public GameObject AddPanel;
	/// <summary>
	/// Shown by ShowAds when the device reports no network.
	/// </summary>
	public GameObject NoNetworkPanel;
	/// <summary>
	/// Wherever either button is toggled, one is shown and the other hidden.
	/// </summary>
	public GameObject Selectbutton;
	public GameObject PurchaseButton;
	/// <summary>
	/// Shown when a car purchase can't be paid.
	/// </summary>
	public GameObject CoinInefficient;
	/// <summary>
	/// Scratch value holding the level digit parsed inside Updatedata; every branch resets or
	/// re-parses it before use, so no value matters between calls.
	/// </summary>
	private int tempval;
	// Use this for initialization
	void Start () {
		// All three dialogs start hidden, so only a shortfall or a missing network opens one.
		CoinInefficient.SetActive (false);
		AddPanel.SetActive (false);
		NoNetworkPanel.SetActive (false);
	}
	/// <summary>
	/// Closes every dialog this script can open; nothing in PlayerPrefs changes.
	/// </summary>
	public void Cancel(){
		AddPanel.SetActive (false);
		NoNetworkPanel.SetActive (false);
		CoinInefficient.SetActive (false);
	}
	/// <summary>
	/// The top-up panel's button: without a network it opens NoNetworkPanel, else it shows an ad.
	/// </summary>
	public void ShowAds(){
		AddPanel.SetActive (false);
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			NoNetworkPanel.SetActive (true);
		} else {
			GoogleMobileAdsScript.Instance.ShowInterstitial ();
			GoogleMobileAdsScript.Instance.RequestInterstitial ();
		}
	}
	/// <summary>
	/// Buys the selected car. num is the 1-based car number, and each of cars 2 to 8 has a fixed
	/// price (800, 1000, 1200, 800, 1200, 1400, 800). These prices match the label Updatedata(0)
	/// puts on the purchase button. Car 1 has no branch, so nothing happens for it.
	/// </summary>
	public void purchaseBarButton(){
		int num = PlayerPrefs.GetInt("SelectedCar") + 1;
		if(num == 2){
			// The balance must stay strictly above zero after paying. So 800 coins can't buy an
			// 800 car (800 - 800 = 0 fails), while 801 can, leaving 1.
			if(PlayerPrefs.GetInt("Coins") - 800 > 0){
				string carname = "Car" + (1 + PlayerPrefs.GetInt ("SelectedCar")).ToString ();
				string dataofthecar = PlayerPrefs.GetString (carname);
				char[] buffer = dataofthecar.ToCharArray ();	
				// Keeps the four level digits and writes the flag as "0", marking the car owned;
				// the stored string needs at least four characters or the indexing throws.
				string newdata = buffer[0].ToString() + buffer[1].ToString() + buffer[2].ToString() + buffer[3].ToString() + "0".ToString();
				PlayerPrefs.SetString (carname, newdata);
				// Swapping the buttons here matches what Updatedata(0) shows for an owned car.
				Selectbutton.SetActive (true);
				PurchaseButton.SetActive (false);
				// Coins are re-read here, so the deduction applies to the current balance.
				PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 800);
			}else{
				CoinInefficient.SetActive (true);
			}
		}
		// Same steps as car 2 with a price of 1000.
		if(num == 3){
			if(PlayerPrefs.GetInt("Coins") - 1000 > 0){
				string carname = "Car" + (1 + PlayerPrefs.GetInt ("SelectedCar")).ToString ();
				string dataofthecar = PlayerPrefs.GetString (carname);
				char[] buffer = dataofthecar.ToCharArray ();	
				string newdata = buffer[0].ToString() + buffer[1].ToString() + buffer[2].ToString() + buffer[3].ToString() + "0".ToString();
				PlayerPrefs.SetString (carname, newdata);
				Selectbutton.SetActive (true);
				PurchaseButton.SetActive (false);
				PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 1000);
			}else{
				CoinInefficient.SetActive (true);
			}
		}
		if (num == 4) {
			if(PlayerPrefs.GetInt("Coins") - 1200 > 0){
				string carname = "Car" + (1 + PlayerPrefs.GetInt ("SelectedCar")).ToString ();
				string dataofthecar = PlayerPrefs.GetString (carname);
				char[] buffer = dataofthecar.ToCharArray ();	
				string newdata = buffer[0].ToString() + buffer[1].ToString() + buffer[2].ToString() + buffer[3].ToString() + "0".ToString();
				PlayerPrefs.SetString (carname, newdata);
				Selectbutton.SetActive (true);
				PurchaseButton.SetActive (false);
				PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 1200);
			}else{
				CoinInefficient.SetActive (true);
			}
		}
		if (num == 5) {
			if(PlayerPrefs.GetInt("Coins") - 800 > 0){
				string carname = "Car" + (1 + PlayerPrefs.GetInt ("SelectedCar")).ToString ();
				string dataofthecar = PlayerPrefs.GetString (carname);
				char[] buffer = dataofthecar.ToCharArray ();	
				string newdata = buffer[0].ToString() + buffer[1].ToString() + buffer[2].ToString() + buffer[3].ToString() + "0".ToString();
				PlayerPrefs.SetString (carname, newdata);
				Selectbutton.SetActive (true);
				PurchaseButton.SetActive (false);
				PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 800);
			}else{
				CoinInefficient.SetActive (true);
			}
		}
		if (num == 6) {
			if(PlayerPrefs.GetInt("Coins") - 1200 > 0){
				string carname = "Car" + (1 + PlayerPrefs.GetInt ("SelectedCar")).ToString ();
				string dataofthecar = PlayerPrefs.GetString (carname);
				char[] buffer = dataofthecar.ToCharArray ();	
				string newdata = buffer[0].ToString() + buffer[1].ToString() + buffer[2].ToString() + buffer[3].ToString() + "0".ToString();
				PlayerPrefs.SetString (carname, newdata);
				Selectbutton.SetActive (true);
				PurchaseButton.SetActive (false);
				PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 1200);
			}else{
				CoinInefficient.SetActive (true);
			}
		}
		if (num == 7) {
			// The highest price, 1400, needs at least 1401 coins.
			if(PlayerPrefs.GetInt("Coins") - 1400 > 0){
				string carname = "Car" + (1 + PlayerPrefs.GetInt ("SelectedCar")).ToString ();
				string dataofthecar = PlayerPrefs.GetString (carname);
				char[] buffer = dataofthecar.ToCharArray ();	
				string newdata = buffer[0].ToString() + buffer[1].ToString() + buffer[2].ToString() + buffer[3].ToString() + "0".ToString();
				PlayerPrefs.SetString (carname, newdata);
				Selectbutton.SetActive (true);
				PurchaseButton.SetActive (false);
				PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 1400);
			}else{
				CoinInefficient.SetActive (true);
			}
		}
		// Every branch writes the same flag and differs only in the amount charged.
		if (num == 8) {
			if(PlayerPrefs.GetInt("Coins") - 800 > 0){
				string carname = "Car" + (1 + PlayerPrefs.GetInt ("SelectedCar")).ToString ();
				string dataofthecar = PlayerPrefs.GetString (carname);
				char[] buffer = dataofthecar.ToCharArray ();	
				string newdata = buffer[0].ToString() + buffer[1].ToString() + buffer[2].ToString() + buffer[3].ToString() + "0".ToString();
				PlayerPrefs.SetString (carname, newdata);
				Selectbutton.SetActive (true);
				PurchaseButton.SetActive (false);
				PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 800);
			}else{
				CoinInefficient.SetActive (true);
			}
		} 
	}
	/// <summary>
	/// With x = 1 to 4 it upgrades one stat of the selected car (engine, suspension, body,
	/// stability). With x = 0 it refreshes every label and the select/purchase buttons from
	/// PlayerPrefs, and any other x only re-enables the buttons. The stored string needs at least
	/// five characters, because each upgrade rebuilds all five and the refresh reads index 4.
	/// </summary>
	public void Updatedata(int x){
		// The four upgrade buttons are re-enabled on every call, before any check, including
		// refresh-only calls.
		Enginelevel.transform.parent.GetComponent<Button> ().interactable=true;
		Suspensionlevel.transform.parent.GetComponent<Button> ().interactable=true;
		Bodylevel.transform.parent.GetComponent<Button> ().interactable=true;
		StabilityLevel.transform.parent.GetComponent<Button> ().interactable=true;
		// Same key scheme as purchaseBarButton: SelectedCar 0 maps to "Car1".
		string carname = "Car" + (1 + PlayerPrefs.GetInt ("SelectedCar")).ToString ();
		string dataofthecar = PlayerPrefs.GetString (carname);
		char[] buffer = dataofthecar.ToCharArray ();
		if(x == 1){
			tempval = 0;
			// The parse result is ignored; a non-digit leaves tempval at 0, which matches none of
			// the price branches below.
			bool temp = int.TryParse (buffer [0].ToString (), out tempval);
			// Each level from 1 to 8 has a threshold (500, 800, 900 ... 1400) that the balance
			// must strictly exceed, and the amount taken is 500 in every branch. Example: engine
			// at 3 with 1000 coins passes 1000 - 900 = 100 > 0, leaves 500 coins, and raises the
			// level to 4.
			if(tempval == 1){
				if (PlayerPrefs.GetInt ("Coins") - 500 > 0) {
					PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 500);
				} else {
					// Returning here leaves the stored string untouched and the top-up prompt
					// open.
					AddPanel.SetActive (true);
					return;
				}
			}
			if(tempval == 2){
				if (PlayerPrefs.GetInt ("Coins") - 800 > 0) {
					PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 500);
				} else {
					AddPanel.SetActive (true);
					return;
				}
			}
			if(tempval == 3){
				if (PlayerPrefs.GetInt ("Coins") - 900 > 0) {
					PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 500);
				} else {
					AddPanel.SetActive (true);
					return;
				}
			}
			if(tempval == 4){
				if (PlayerPrefs.GetInt ("Coins") - 1000 > 0) {
					PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 500);
				} else {
					AddPanel.SetActive (true);
					return;
				}
			}
			if(tempval == 5){
				if (PlayerPrefs.GetInt ("Coins") - 1100 > 0) {
					PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 500);
				} else {
					AddPanel.SetActive (true);
					return;
				}
			}
			if(tempval == 6){
				if (PlayerPrefs.GetInt ("Coins") - 1200 > 0) {
					PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 500);
				} else {
					AddPanel.SetActive (true);
					return;
				}
			}
			if(tempval == 7){
				if (PlayerPrefs.GetInt ("Coins") - 1300 > 0) {
					PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 500);
				} else {
					AddPanel.SetActive (true);
					return;
				}
			}
			if(tempval == 8){
				if (PlayerPrefs.GetInt ("Coins") - 1400 > 0) {
					PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 500);
				} else {
					AddPanel.SetActive (true);
					return;
				}
			}
			// Level 9 is the cap: a digit of 9 matches no price branch and fails this test, so
			// nothing is charged or saved. Levels stay single digits, which keeps the string at
			// five characters.
			if (tempval < 9) {
				tempval++;
				// Rebuilds the string with only the engine digit replaced, keeping the ownership flag.
				string newdata = tempval.ToString () + buffer [1].ToString () + buffer [2].ToString () + buffer [3].ToString () + buffer [4].ToString ();
				PlayerPrefs.SetString (carname, newdata);
				// Only the changed label is updated; the others keep what the last refresh showed.
				Enginelevel.text = tempval.ToString ();
			}
		}else if(x == 2){
			tempval = 0;
			// Suspension reads index 1, with the same thresholds and cost as the engine branch.
			bool temp = int.TryParse (buffer [1].ToString (), out tempval);
			if(tempval == 1){
				if (PlayerPrefs.GetInt ("Coins") - 500 > 0) {
					PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 500);
				} else {
					AddPanel.SetActive (true);
					return;
				}
			}
			if(tempval == 2){
				if (PlayerPrefs.GetInt ("Coins") - 800 > 0) {
					PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 500);
				} else {
					AddPanel.SetActive (true);
					return;
				}
			}
			if(tempval == 3){
				if (PlayerPrefs.GetInt ("Coins") - 900 > 0) {
					PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 500);
				} else {
					AddPanel.SetActive (true);
					return;
				}
			}
			if(tempval == 4){
				if (PlayerPrefs.GetInt ("Coins") - 1000 > 0) {
					PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 500);
				} else {
					AddPanel.SetActive (true);
					return;
				}
			}
			if(tempval == 5){
				if (PlayerPrefs.GetInt ("Coins") - 1100 > 0) {
					PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 500);
				} else {
					AddPanel.SetActive (true);
					return;
				}
			}
			if(tempval == 6){
				if (PlayerPrefs.GetInt ("Coins") - 1200 > 0) {
					PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 500);
				} else {
					AddPanel.SetActive (true);
					return;
				}
			}
			if(tempval == 7){
				if (PlayerPrefs.GetInt ("Coins") - 1300 > 0) {
					PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 500);
				} else {
					AddPanel.SetActive (true);
					return;
				}
			}
			if(tempval == 8){
				if (PlayerPrefs.GetInt ("Coins") - 1400 > 0) {
					PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 500);
				} else {
					AddPanel.SetActive (true);
					return;
				}
			}
			if (tempval < 9) {
				tempval++;
				// Only index 1 changes; the engine digit, body, stability and ownership flag are
				// copied through.
				string newdata = buffer [0].ToString () + tempval.ToString () + buffer [2].ToString () + buffer [3].ToString () + buffer [4].ToString ();
				PlayerPrefs.SetString (carname, newdata);
				Suspensionlevel.text = tempval.ToString ();
			}
		}else if(x == 3){
			tempval = 0;
			// Body reads index 2, with the same pricing as the other stats.
			bool temp = int.TryParse (buffer [2].ToString (), out tempval);
			if(tempval == 1){
				if (PlayerPrefs.GetInt ("Coins") - 500 > 0) {
					PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 500);
				} else {
					AddPanel.SetActive (true);
					return;
				}
			}
			if(tempval == 2){
				if (PlayerPrefs.GetInt ("Coins") - 800 > 0) {
					PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 500);
				} else {
					AddPanel.SetActive (true);
					return;
				}
			}
			if(tempval == 3){
				if (PlayerPrefs.GetInt ("Coins") - 900 > 0) {
					PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 500);
				} else {
					AddPanel.SetActive (true);
					return;
				}
			}
			if(tempval == 4){
				if (PlayerPrefs.GetInt ("Coins") - 1000 > 0) {
					PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 500);
				} else {
					AddPanel.SetActive (true);
					return;
				}
			}
			if(tempval == 5){
				if (PlayerPrefs.GetInt ("Coins") - 1100 > 0) {
					PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 500);
				} else {
					AddPanel.SetActive (true);
					return;
				}
			}
			if(tempval == 6){
				if (PlayerPrefs.GetInt ("Coins") - 1200 > 0) {
					PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 500);
				} else {
					AddPanel.SetActive (true);
					return;
				}
			}
			if(tempval == 7){
				if (PlayerPrefs.GetInt ("Coins") - 1300 > 0) {
					PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 500);
				} else {
					AddPanel.SetActive (true);
					return;
				}
			}
			if(tempval == 8){
				if (PlayerPrefs.GetInt ("Coins") - 1400 > 0) {
					PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 500);
				} else {
					AddPanel.SetActive (true);
					return;
				}
			}
			if (tempval < 9) {
				tempval++;
				string newdata = buffer [0].ToString () + buffer [1].ToString () + tempval.ToString () + buffer [3].ToString () + buffer [4].ToString ();
				PlayerPrefs.SetString (carname, newdata);
				Bodylevel.text = tempval.ToString ();
			}
		}else if(x == 4){
			tempval = 0;
			// Stability reads index 3.
			bool temp = int.TryParse (buffer [3].ToString (), out tempval);
			if(tempval == 1){
				if (PlayerPrefs.GetInt ("Coins") - 500 > 0) {
					PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 500);
				} else {
					AddPanel.SetActive (true);
					return;
				}
			}
			if(tempval == 2){
				if (PlayerPrefs.GetInt ("Coins") - 800 > 0) {
					PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 500);
				} else {
					AddPanel.SetActive (true);
					return;
				}
			}
			if(tempval == 3){
				if (PlayerPrefs.GetInt ("Coins") - 900 > 0) {
					PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 500);
				} else {
					AddPanel.SetActive (true);
					return;
				}
			}
			if(tempval == 4){
				if (PlayerPrefs.GetInt ("Coins") - 1000 > 0) {
					PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 500);
				} else {
					AddPanel.SetActive (true);
					return;
				}
			}
			if(tempval == 5){
				if (PlayerPrefs.GetInt ("Coins") - 1100 > 0) {
					PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 500);
				} else {
					AddPanel.SetActive (true);
					return;
				}
			}
			if(tempval == 6){
				if (PlayerPrefs.GetInt ("Coins") - 1200 > 0) {
					PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 500);
				} else {
					AddPanel.SetActive (true);
					return;
				}
			}
			if(tempval == 7){
				if (PlayerPrefs.GetInt ("Coins") - 1300 > 0) {
					PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 500);
				} else {
					AddPanel.SetActive (true);
					return;
				}
			}
			if(tempval == 8){
				if (PlayerPrefs.GetInt ("Coins") - 1400 > 0) {
					PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 500);
				} else {
					AddPanel.SetActive (true);
					return;
				}
			}
			if (tempval <9) {
				tempval++;
				// Only index 3 changes; the ownership flag at index 4 is carried over.
				string newdata = buffer [0].ToString () + buffer [1].ToString () + buffer [2].ToString () + tempval.ToString () + buffer [4].ToString ();
				PlayerPrefs.SetString (carname, newdata);
				StabilityLevel.text = tempval.ToString ();
			}
		}

		//Data Retrieval
		if(x == 0){
			// x = 0 is only a read: it charges nothing and writes nothing back.
			tempval = 0;
			bool temp = int.TryParse (buffer [0].ToString (), out tempval);
			// Each label is set only for a digit 0 to 9; a non-digit character leaves the label
			// showing its previous text.
			if (temp == true) {
				if (tempval == 0) {
					Enginelevel.text = "0";
				}
				if (tempval == 1) {
					Enginelevel.text = "1";
				}
				if (tempval == 2) {
					Enginelevel.text = "2";
				}
				if (tempval == 3) {
					Enginelevel.text = "3";
				}
				if (tempval == 4) {
					Enginelevel.text = "4";
				}
				if (tempval == 5) {
					Enginelevel.text = "5";
				}
				if (tempval == 6) {
					Enginelevel.text = "6";
				}
				if (tempval == 7) {
					Enginelevel.text = "7";
				}
				if (tempval == 8) {
					Enginelevel.text = "8";
				}
				if (tempval == 9) {
					Enginelevel.text = "9";
				}
			}
			tempval = 0;
			temp = int.TryParse (buffer [1].ToString (), out tempval);
			if (temp == true) {
				if (tempval == 0) {
					Suspensionlevel.text = "0";
				}
				if (tempval == 1) {
					Suspensionlevel.text = "1";
				}
				if (tempval == 2) {
					Suspensionlevel.text = "2";
				}
				if (tempval == 3) {
					Suspensionlevel.text = "3";
				}
				if (tempval == 4) {
					Suspensionlevel.text = "4";
				}
				if (tempval == 5) {
					Suspensionlevel.text = "5";
				}
				if (tempval == 6) {
					Suspensionlevel.text = "6";
				}
				if (tempval == 7) {
					Suspensionlevel.text = "7";
				}
				if (tempval == 8) {
					Suspensionlevel.text = "8";
				}
				if (tempval == 9) {
					Suspensionlevel.text = "9";
				}
			}
			// Body level, index 2, is shown the same way.
			temp = int.TryParse (buffer [2].ToString (), out tempval);
			if (temp == true) {
				if (tempval == 0) {
					Bodylevel.text = "0";
				}
				if (tempval == 1) {
					Bodylevel.text = "1";
				}
				if (tempval == 2) {
					Bodylevel.text = "2";
				}
				if (tempval == 3) {
					Bodylevel.text = "3";
				}
				if (tempval == 4) {
					Bodylevel.text = "4";
				}
				if (tempval == 5) {
					Bodylevel.text = "5";
				}
				if (tempval == 6) {
					Bodylevel.text = "6";
				}
				if (tempval == 7) {
					Bodylevel.text = "7";
				}
				if (tempval == 8) {
					Bodylevel.text = "8";
				}
				if (tempval == 9) {
					Bodylevel.text = "9";
				}
			}
			// Stability level, index 3.
			temp = int.TryParse (buffer [3].ToString (), out tempval);
			if (temp == true) {
				if (tempval == 0) {
					StabilityLevel.text = "0";
				}
				if (tempval == 1) {
					StabilityLevel.text = "1";
				}
				if (tempval == 2) {
					StabilityLevel.text = "2";
				}
				if (tempval == 3) {
					StabilityLevel.text = "3";
				}
				if (tempval == 4) {
					StabilityLevel.text = "4";
				}
				if (tempval == 5) {
					StabilityLevel.text = "5";
				}
				if (tempval == 6) {
					StabilityLevel.text = "6";
				}
				if (tempval == 7) {
					StabilityLevel.text = "7";
				}
				if (tempval == 8) {
					StabilityLevel.text = "8";
				}
				if (tempval == 9) {
					StabilityLevel.text = "9";
				}
			}
			// Index 4 is the ownership flag. "0" shows the select button, and any other digit
			// shows the purchase button with the car's price. A non-digit changes neither button.
			temp = int.TryParse (buffer [4].ToString (), out tempval);
			if (temp == true) {
				if (tempval == 0) {
					Selectbutton.SetActive (true);
					PurchaseButton.SetActive (false);
				} else {
					Selectbutton.SetActive (false);
					PurchaseButton.SetActive (true);
					// The price label is the purchase button's first child Text. These amounts
					// match the charges in purchaseBarButton, and Car1 gets no label here.
					if (carname == "Car2") {
						PurchaseButton.transform.GetChild (0).GetComponent<Text> ().text = "800";
					}
					if (carname == "Car3") {
						PurchaseButton.transform.GetChild (0).GetComponent<Text> ().text = "1000";
					}
					if (carname == "Car4") {
						PurchaseButton.transform.GetChild (0).GetComponent<Text> ().text = "1200";
					}
					if (carname == "Car5") {
						PurchaseButton.transform.GetChild (0).GetComponent<Text> ().text = "800";
					}
					if (carname == "Car6") {
						PurchaseButton.transform.GetChild (0).GetComponent<Text> ().text = "1200";
					}
					if (carname == "Car7") {
						PurchaseButton.transform.GetChild (0).GetComponent<Text> ().text = "1400";
					}
					if (carname == "Car8") {
						PurchaseButton.transform.GetChild (0).GetComponent<Text> ().text = "800";
					}
				}
			}
		}
	}
}
