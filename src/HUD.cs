/*
 * Finds its UI pieces by object name at Start and redraws them when PlayerStatus calls it: the
 * heart images show the remaining life, the score text shows the points, and the game-over image
 * turns on at life -1.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class HUD : MonoBehaviour {
	Image gameOverText, heartIcon1, heartIcon2, heartIcon3;
	Text scoreText;

	// Use this for initialization
	void Start () {
		gameOverText = GameObject.Find("GameOverText").GetComponent<Image>();
		heartIcon1 = GameObject.Find("HeartIcon1").GetComponent<Image>();
		heartIcon2 = GameObject.Find("HeartIcon2").GetComponent<Image>();
		heartIcon3 = GameObject.Find("HeartIcon3").GetComponent<Image>();
		scoreText = GameObject.Find("ScoreValueText").GetComponent<Text>();
	}

	public void showGameOver()
	{
		gameOverText.enabled = true;
	}

	public void updateLife(int life)
	{
		Image[] icons = {heartIcon1, heartIcon2, heartIcon3};

		// Heart i shows only when life > i. For example, life 2 shows hearts 1 and 2, and life 0
		// or -1 hides all three.
		for( int i = 0; i < icons.Length; i++ ) {
			if (life > i) {
				icons[i].enabled = true;
			}
			else {
				icons[i].enabled = false;
			}
		}

		if (life == -1) {
			showGameOver();
		}
	}

	public void updateScore(int score)
	{
		scoreText.text = Convert.ToString(score);
	}
}
