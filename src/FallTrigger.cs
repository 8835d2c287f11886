/*
 * Each frame, copies the player's x into this trigger's position while keeping its own y and z, so
 * the trigger stays under the player. When the player enters the trigger, it sets the player dead
 * through PlayerStatus.
 */
using UnityEngine;

public partial class FallTrigger : MonoBehaviour {
	GameObject player;
	PlayerStatus playerStatus;

	// Use this for initialization
	void Start () {
	    player = GameObject.FindGameObjectWithTag("Player");
		playerStatus = GameObject.Find("PlayerStatus").GetComponent<PlayerStatus>();

    }
	
	// Update is called once per frame
	void Update () {
		Vector3 playerPos = player.transform.position;
		Vector3 cur_pos = transform.position;

		transform.position = new Vector3(playerPos.x, cur_pos.y, cur_pos.z);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject == player) {
		    playerStatus.playerDies();
		}
	}
}
