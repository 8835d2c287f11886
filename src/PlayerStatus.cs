/*
 * Keeps life, starting at 3, and points, and pushes every change to the HUD. Once life reaches -1,
 * it adds up frame time and reloads scene2 after more than 3 seconds.
 */
using UnityEngine;

public partial class PlayerStatus : MonoBehaviour {
	int life, points;
	HUD HUDObject;
	float gameOverTime;

	public PlayerStatus() {
		life = 3;
	}

	// Use this for initialization
	void Start () {
	    HUDObject = GameObject.Find("HUD").GetComponent<HUD>();
	}
	
	public void addPlayerPoints(int value) {
		points += value;
		HUDObject.updateScore (points);
	}

	public void decreaseLife() {
		life--;
		HUDObject.updateLife (life);
	}

	public bool increaseLife() {
		// Returns false at full life (3) or when dead (-1), which tells the heart pickup to stay.
		if (life == 3 || life < 0) {
			return false;
		}
		life++;
		HUDObject.updateLife (life);
		return true;
	}

	public void playerDies() {
		life = -1;
		HUDObject.updateLife (life);
	}

	// Update is called once per frame
	void Update () {
		if (life <= -1) {
			gameOverTime += Time.deltaTime;
			if (gameOverTime > 3.0f) {
			    Application.LoadLevel ("scene2");
			}
		}
	}
}
