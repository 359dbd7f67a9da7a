/*
 * Keeps isGrounded true while touching a Ground-tagged collider, and sets it false on leaving one.
 */
using UnityEngine;

public class Detectcollision : MonoBehaviour {
	public bool isGrounded;

	void OnCollisionStay2D(Collision2D col){
		if (col.gameObject.tag == "Ground") {
			isGrounded = true;
		}
	}
	void OnCollisionExit2D(Collision2D col){
		if (col.gameObject.tag == "Ground") {
			isGrounded = false;
		}
	}
}
