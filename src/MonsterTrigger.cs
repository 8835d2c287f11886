/*
 * Takes one life through PlayerStatus when the Player-tagged object enters this 2D trigger, then
 * destroys this object.
 */
using UnityEngine;

public partial class MonsterTrigger : MonoBehaviour {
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
		    playerStatus.decreaseLife();
            Destroy(gameObject);
		}
	}
}
