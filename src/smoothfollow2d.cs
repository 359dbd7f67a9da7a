/*
 * Moves the camera toward the object tagged Player plus offset and applies Ortha as the
 * orthographic size. MasterControllerScript sets offset and Ortha for each screen, and held
 * buttons nudge offset.
 */
using UnityEngine;

public class smoothfollow2d : MonoBehaviour {
	
	public float interpVelocity;
	public float minDistance;
	public float followDistance;
	public GameObject target;
	public Vector3 offset;
	Vector3 targetPos;

	public float Ortha;
	bool offsetx, offsetminusx, offsety, offsetminusy;
	// Use this for initialization
	void Start () { 
		target=GameObject.FindGameObjectWithTag("Player");
		targetPos = transform.position;
	}

	
	void FixedUpdate () {
		
		// Direction ignores z because posNoZ takes the target's z. Speed is five times the
		// distance, so with a 0.02 s step targetPos lies 10% of the way to the target. The camera
		// then moves a quarter of the way toward targetPos plus offset.
		if (target) {

			gameObject.GetComponent<Camera>().orthographicSize=Ortha;
			Vector3 posNoZ = transform.position;
			posNoZ.z = target.transform.position.z;

			Vector3 targetDirection = (target.transform.position - posNoZ);

			interpVelocity = targetDirection.magnitude * 5f;

			targetPos = transform.position + (targetDirection.normalized * interpVelocity * Time.deltaTime); 

			transform.position = Vector3.Lerp( transform.position,  targetPos+ offset, 0.25f);
			
		} else {
			target=GameObject.FindGameObjectWithTag("Player");

		}
		
	} 
	void Update()
	{
		// Only the first set flag acts, stepping each frame toward x 2 or 0 and y 1 or 0. Flags
		// stay set until AllButtonoff.
		if (offsetx) {

			offset.x = Mathf.MoveTowards (offset.x, 2f, 0.0091f);

		} else if(offsetminusx) {
			
			offset.x = Mathf.MoveTowards (offset.x, 0f, 0.0091f);
		}
		else if(offsety) {
		
			offset.y = Mathf.MoveTowards (offset.y, 1f, 0.0091f);
		}
		else if(offsetminusy) {
			
			offset.y = Mathf.MoveTowards (offset.y, 0f, 0.009f);
		}
	}
	public void Offsetx()
	{
		offsetx = true;
	}
	public void OffsetMinusx()
	{
		
		offsetminusx = true;
	}
	public void Offsety()
	{
		offsety = true;
	}
	public void OffsetMinusy()
	{
		offsetminusy = true;
	}
	public void AllButtonoff()
	{
		offsetx = false;
		offsetminusx = false;
		offsety = false;
		offsetminusy = false;
	}
}
