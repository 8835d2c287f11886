/*
 * When the Player-tagged object enters this 2D trigger, adds 10 points through the scene's
 * PlayerStatus and then destroys this object.
 */
using UnityEngine;

public partial class CoinTrigger : MonoBehaviour {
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
		    playerStatus.addPlayerPoints(10);
            Destroy(gameObject);
		}
	}
}
