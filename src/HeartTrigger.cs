/*
 * Gives the player a life when the player enters this trigger, and destroys itself only if
 * PlayerStatus accepted the increase, so a refused heart stays in the level.
 */
using UnityEngine;

public partial class HeartTrigger : MonoBehaviour {
	GameObject player;
	PlayerStatus playerStatus;

	// Use this for initialization
	void Start () {
	    player = GameObject.FindWithTag("Player");
		playerStatus = GameObject.Find("PlayerStatus").GetComponent<PlayerStatus>();
	}
	

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject == player) {
		    if (playerStatus.increaseLife()) {
			    Destroy(gameObject);
			}
		}
	}
}
