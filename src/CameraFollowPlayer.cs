/*
 * Each frame eases the x position toward the target's x by the fraction followspeed × frame time,
 * capped at 1, while y and z stay. For example, 2 × 0.02 s closes 4% of the gap.
 */
using UnityEngine;

public partial class CameraFollowPlayer : MonoBehaviour {
	public float followspeed;
	public GameObject target;

	public CameraFollowPlayer()
	{
		followspeed = 2.0F;
	}

	// Update is called once per frame
	void Update () {
		float elapsedTime = Time.deltaTime;
		float fractionMoved = Mathf.Min (1.0F, followspeed * elapsedTime);
		
		Vector3 oldPos = transform.position;
		Vector3 newPos = oldPos;
		newPos.x = target.transform.position.x;

		newPos = oldPos + (newPos - oldPos) * fractionMoved;
		transform.position = newPos;
	}
}
