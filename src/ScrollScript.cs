/*
 * Slides the object sideways each frame at one twelfth of the linked CaseScript's scrollSpeed, in
 * units per second.
 */
using UnityEngine;

public class ScrollScript : MonoBehaviour {
	public CaseScript cs;

	RectTransform rectTransform;
	void Start () {
		rectTransform = GetComponent<RectTransform>();  
		int height =  Screen.height;
		int width = Screen.width;


	}
	
	void Update () {

			// Translate with no Space argument moves along the object's local X axis.
			this.gameObject.transform.Translate(new Vector2(cs.scrollSpeed/12	, 0) *  Time.deltaTime );
		
		}

	
	
	
}
