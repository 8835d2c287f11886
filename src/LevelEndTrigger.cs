/*
 * Loads the scene named scene2 when the Player-tagged object enters this 2D trigger.
 */
using UnityEngine;

public partial class LevelEndTrigger : MonoBehaviour {
	GameObject player;

// Use this for initialization
	void Start () {
	    player = GameObject.FindWithTag("Player");
	}
	

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject == player) {
            Application.LoadLevel ("scene2"); 
		}
	}
}
