using UnityEngine;

public partial class CoinAnim : MonoBehaviour {
	public float moveSpeed, moveDist, rotateSpeed;
	Vector3 center;

	public CoinAnim()
	{
		moveSpeed = 10.0F;
		moveDist = 0.5F;
		rotateSpeed = 360.0F;
	}

	// Use this for initialization
	void Start () {
		// Start position is the centre of the bob, so the coin must be placed before Start runs.
		center = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		float time = Time.time;
		// Bobs 0.5 above and below the centre; Time.time keeps all coins in step.
		transform.position = center + moveDist * Mathf.Sin(time * moveSpeed) * Vector3.up;
		
		transform.eulerAngles = new Vector3(0, rotateSpeed * time, 0);
	}
}
