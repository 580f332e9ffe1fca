/*
 * Scrolls this object's material texture vertically every frame, at speed units per second.
 */
using UnityEngine;

public class TilesUpdate : MonoBehaviour
{

	public float speed=5f;
	private Renderer rend;
	private float offset;
	void Start()
	{
		rend=GetComponent<Renderer>();
	}

	void Update ()
	{
		// At speed 5 and 60 fps, this adds about 0.083 per frame.
		offset+=Time.deltaTime*speed;
		rend.material.mainTextureOffset= new Vector2(0,offset);
	}
}
