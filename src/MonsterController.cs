/*
 * While the Player-tagged object is closer than range, each physics step adds speed to this body's
 * x velocity in the player's direction, so repeated steps keep adding up. At range or farther, the
 * velocity is left alone.
 */
using UnityEngine;

public partial class MonsterController : MonoBehaviour {
	public float speed, range;
	GameObject player;
	Rigidbody2D physicsBody;

	public MonsterController()
	{
		speed = 1.0f;
		range = 20.0f;
	}

	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		physicsBody = GetComponent<Rigidbody2D>();
	}
	
	void FixedUpdate() {
		Vector3 playerPos = player.transform.position;
		Vector3 monsterPos = transform.position;
		
		Vector3 vecToPlayer = playerPos - monsterPos;
		float distToPlayer = vecToPlayer.magnitude;
		if (distToPlayer < range) {
			Vector3 oldVel = physicsBody.velocity;
			vecToPlayer = new Vector3(Mathf.Sign(vecToPlayer.x)*speed, 0, 0);
		    Vector3 newVel = oldVel + vecToPlayer;
		    physicsBody.velocity = newVel;
		}
	}
}
