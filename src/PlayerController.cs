/*
 * Each physics step, reads the input axes and builds a push: left or right by movespeed, plus
 * jumpVel upward only while standing on something. The push is added to the body's existing
 * velocity. The animation state is set to 1 when there is any push and to 0 otherwise, and the x
 * scale sign is set to face the push. Escape quits the application.
 */
using UnityEngine;

public partial class PlayerController : MonoBehaviour {
	public float movespeed, jumpVel;
	Animator animator;
	Rigidbody2D physicsBody;
	GameObject fallTrigger;

	public PlayerController()
	{
		movespeed = 5.0f;
        jumpVel = 50.0f;
	}

	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator> ();
		physicsBody = GetComponent<Rigidbody2D> ();
		fallTrigger = GameObject.Find ("FallTrigger");
    }
	
	void FixedUpdate () {
		if (Input.GetKey (KeyCode.Escape)) {
			Application.Quit();
		}
		
		bool isOnGround = false;
		// Casts downward from 1.5 units below the pivot. A hit closer than 0.02 that is neither
		// the player itself nor FallTrigger counts as ground.
		RaycastHit2D hit = Physics2D.Raycast(transform.position + new Vector3(0, -1.5f, 0), new Vector3(0, -1, 0));
		if (hit.collider != null) {
			if (hit.distance < 0.02 && hit.collider.gameObject != gameObject && hit.collider.gameObject != fallTrigger) {
				isOnGround = true;
			}
		}

		Vector3 newVel = new Vector3(0, 0, 0);

		bool left = Input.GetAxis ("Horizontal") < 0;
		bool right = Input.GetAxis ("Horizontal") > 0;
		bool up = Input.GetAxis ("Vertical") > 0;

		if (right) {
			newVel  += new Vector3(movespeed, 0, 0);
		}
		
		if (left) {
			newVel  += new Vector3(-movespeed, 0, 0);
		}

		if (up) {
			if (isOnGround) {
				newVel  += new Vector3(0, jumpVel, 0);
			}
		}

		if (newVel.magnitude > 0) {
			animator.SetInteger("PlayerAnimState", 1);
		}
		else {
			animator.SetInteger("PlayerAnimState", 0);
		}
		
		Vector3 oldVel = physicsBody.velocity;
		Vector3 finalVel = oldVel + newVel;
		physicsBody.velocity = finalVel;

		Vector3 scale = transform.localScale;
		// Only a leftward push flips the scale, so with no horizontal push the player faces right.
		if (newVel.x < 0) {
			transform.localScale = new Vector3(-Mathf.Abs(scale.x), scale.y, scale.z);
		}
		else {
			transform.localScale = new Vector3(Mathf.Abs(scale.x), scale.y, scale.z);
		}
	}
}	
