/*
 * Drives a jointed 2D car with the motors on two WheelJoint2D components. Input comes from the
 * Horizontal axis or from the chekfwd and chekrev flags, which controller.PressRace sets through
 * RaceDown, BreakDown and RaceUp. While both tyres are airborne, torque tilts the body. Awake
 * turns the selected car's upgrade digits into speed, suspension, joint strength and air rotation.
 * When any of the first five fixed joints is gone, the whole car object is destroyed. A Finish
 * trigger unlocks the next level and opens the finish menu.
 */
using UnityEngine;


public class carController : MonoBehaviour {

	public bool TractionFront=true;
	public bool TractionBack=true;
	public WheelJoint2D frontwheel;
	public WheelJoint2D backwheel;

	JointMotor2D motorFront;
	JointMotor2D motorBack;

	public float speedF;
	public float speedB;
	public float torqueF;
	public float torqueB;
	public float carRotationSpeed;
	public int CarSpeed;
	public WheelJoint2D[] wheeljointtyre;
	public SpringJoint2D[] shocksjoint;
	public FixedJoint2D[] Bodyjoints;
	public FixedJoint2D[] parts;
	public GameObject Tyre1, Tyre2;
	public bool chekfwd;
	public bool chekrev;
	 
	public SpriteRenderer p1,p2,p3,p4,p5,p6;
	void Awake()
	{
		
		// These come from this object only; SetDatacar indexes wheeljointtyre[0],
		// wheeljointtyre[1] and shocksjoint[0], so those must exist.
		wheeljointtyre = gameObject.GetComponents<WheelJoint2D>();
		shocksjoint = gameObject.GetComponents<SpringJoint2D> ();
		Bodyjoints = gameObject.GetComponents<FixedJoint2D>();
		SetDatacar ();
	}
	void SetDatacar()
	{
		print (PlayerPrefs.GetInt ("SelectedCar"));
		int a;
		// SelectedCar is zero-based while the keys start at Car1, so index 2 reads "Car3". The
		// saved string must have at least four characters because chars[0] to chars[3] are read
		// directly.
		string car = "Car" + (PlayerPrefs.GetInt ("SelectedCar") + 1).ToString();
		string cardata = PlayerPrefs.GetString (car);
		char[] chars = cardata.ToCharArray ();
		bool access=int.TryParse(chars[0].ToString(),out a);
		if (access) {
			// Digits 1 to 9 map to forward motor speed from 1400 up to 2050; a 0 keeps the
			// Inspector value.
			if (a == 1)
				speedF = 1400f;
			else if (a == 2)
				speedF = 1500f;
			else if (a == 3)
				speedF = 1600f;
			else if (a == 4)
				speedF = 1700f;
			else if (a == 5)
				speedF = 1800f;
			else if (a == 6)
				speedF = 1900f;
			else if (a == 7)
				speedF = 1950f;
			else if (a == 8)
				speedF = 2000f;
			else if (a >= 9)
				speedF = 2050f;
			
		}

		access=int.TryParse(chars[1].ToString(),out a);
		if (access) {
			// JointSuspension2D is a struct, so it is copied, changed and assigned back. Frequency
			// is the digit plus 2, so a saved 1 gives 3.
			JointSuspension2D suspension = wheeljointtyre [0].suspension;
			suspension.frequency = a + 2;
			wheeljointtyre [0].suspension = suspension;

			JointSuspension2D suspension1 = wheeljointtyre [1].suspension;
			suspension1.frequency = a + 2;
			wheeljointtyre [1].suspension = suspension1;
		}
		access=int.TryParse(chars[2].ToString(),out a);
		if (access) {
			// Each body joint's breakForce runs from 250 at digit 1 up to 350 at 9, so higher
			// levels need more force to break.
			shocksjoint [0].frequency = 10;
			foreach (FixedJoint2D bodyjoint in Bodyjoints) {
				bodyjoint.frequency = a + 2;
				if(a==1)
					bodyjoint.breakForce=250;
				if(a==2)
					bodyjoint.breakForce=265;
				if(a==3)
					bodyjoint.breakForce=280;
				if(a==4)
					bodyjoint.breakForce=295;
				if(a==5)
					bodyjoint.breakForce=305;
				if(a==6)
					bodyjoint.breakForce=320;
				if(a==7)
					bodyjoint.breakForce=335;
				if(a==8)
					bodyjoint.breakForce=345;
				if(a>=9)
					bodyjoint.breakForce=350;
			}
		}
		access=int.TryParse(chars[3].ToString(),out a);
		if (access) {
			// Air rotation torque runs from 100 at digit 1 up to 190 at 9.
			if (a == 1)
				carRotationSpeed = 100;
			if (a == 2)
				carRotationSpeed = 120;
			if (a == 3)
				carRotationSpeed = 130;
			if (a == 4)
				carRotationSpeed = 140;
			if (a == 5)
				carRotationSpeed = 150;
			if (a == 6)
				carRotationSpeed = 160;
			if (a == 7)
				carRotationSpeed = 170;
			if (a == 8)
				carRotationSpeed = 180;
			if (a >= 9)
				carRotationSpeed = 190;
		}
	}

	// Use this for initialization
	void Start () {


		// Update needs at least five entries here.
		parts=gameObject.GetComponents<FixedJoint2D>();
	}
	
	// Update is called once per frame
	void Update () {

		// A destroyed joint compares equal to null, so losing any one of the first five destroys
		// the car.
		if(parts[0]==null||parts[1]==null||parts[2]==null||parts[3]==null||parts[4]==null)
		{
			p1.GetComponent<PolygonCollider2D> ().isTrigger = false;
			p2.GetComponent<PolygonCollider2D> ().isTrigger = false;
			p3.GetComponent<PolygonCollider2D> ().isTrigger = false;
			p4.GetComponent<PolygonCollider2D> ().isTrigger = false;
			p5.GetComponent<PolygonCollider2D> ().isTrigger = false;
			p6.GetComponent<PolygonCollider2D> ().isTrigger = false;
			Destroy (gameObject);
		}
		p5.transform.localRotation = transform.rotation;
		p6.transform.localRotation=transform.rotation;
		// Forward wins when both are active. Both branches negate their speed, so reverse differs
		// only through speedB's value and torqueB.
		if(Input.GetAxisRaw("Horizontal")>0||chekfwd)
		{
			if (TractionFront) 
			{
				motorFront.motorSpeed = speedF*-1f;
				motorFront.maxMotorTorque = torqueF;
				frontwheel.motor = motorFront;
			}
			if (TractionBack) 
			{
				motorBack.motorSpeed = speedF*-1f;
				motorBack.maxMotorTorque = torqueF;
				backwheel.motor = motorBack;
			}
		}
		else if (Input.GetAxisRaw("Horizontal")<0||chekrev)
		{
			if (TractionFront) 
			{
				motorFront.motorSpeed = speedB*-1f;
				motorFront.maxMotorTorque = torqueB;
				frontwheel.motor = motorFront;
			}
			if (TractionBack) 
			{
				motorBack.motorSpeed = speedB*-1f;
				motorBack.maxMotorTorque = torqueB;
				backwheel.motor = motorBack;
			}
		}
		else 
		{
			// With no input the motors are switched off and the wheels roll freely.
			frontwheel.useMotor = false;
			backwheel.useMotor = false;
		}

		// Air control reads only the flags, not the keyboard axis: forward adds positive torque
		// and reverse adds negative.
		if (!Tyre1.GetComponent<Detectcollision>().isGrounded && !Tyre2.GetComponent<Detectcollision>().isGrounded) 
		{
			if(chekfwd)
			GetComponent<Rigidbody2D> ().AddTorque (carRotationSpeed * 1f);
			else if(chekrev)
			GetComponent<Rigidbody2D> ().AddTorque (carRotationSpeed * -1f);
		}
		
	}
	public void RaceDown()
	{
		chekfwd = true;
		chekrev = false;
	}
	public void RaceUp()
	{
		chekfwd = false;
		chekrev = false;
	}
	public void BreakDown()
	{
		chekfwd = false;
		chekrev = true;
	}
	public void Restart()
	{
		Application.LoadLevel (1);
	}
	void OnTriggerEnter2D(Collider2D col)
	{
		// Levels rises only when the finished level is at or past the saved count. Finishing level
		// 3 with Levels 3 saves 4; replaying level 2 changes nothing.
		if (col.tag.Equals ("Finish"))
		{
			if(GameObject.FindGameObjectWithTag ("MasterController").GetComponent<MasterControllerScript>().levelplay>=PlayerPrefs.GetInt("Levels"))
				PlayerPrefs.SetInt("Levels",PlayerPrefs.GetInt("Levels")+1);
			GameObject.FindGameObjectWithTag ("MasterController").GetComponent<MasterControllerScript> ().finishlevelfunction ();
			GameObject.FindGameObjectWithTag ("MasterController").GetComponent<MasterControllerScript> ().gameplay = false;
		}
		 
	}
}
