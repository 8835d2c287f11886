/*
 * Scrolls the main texture sideways in step with this object's x position. For example, at
 * movespeed 0.01, x = 100 gives an offset of 1.
 */
using UnityEngine;

public partial class TextureOffset : MonoBehaviour {
	public float movespeed;

	public TextureOffset()
	{
		movespeed = 0.01f;
	}

	// Update is called once per frame
	void Update () {
		Vector3 pos = transform.position;
		Material material = GetComponent<Renderer>().material;
		material.SetTextureOffset("_MainTex", new Vector2(pos.x*movespeed, 0));
	}
}
