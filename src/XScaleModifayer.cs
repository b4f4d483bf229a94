/*
 * Scales the object uniformly so its bounds width equals XMaxSize percent of the screen width, in
 * Awake and, unless calulateStartOnly is set, in every FixedUpdate.
 */
using UnityEngine;

public class XScaleModifayer : MonoBehaviour {

	public bool scaleDownOnly;
	public bool calulateStartOnly;
	public float XMaxSize = 10f;


	void Awake () {
		Calculate();
	}
	

	void FixedUpdate() {
		if(!calulateStartOnly) {
			Calculate();
		}
	}
	
	
	public void Calculate() {
		Rect _bounds = PreviewScreenUtil.getObjectBounds(gameObject);
		
		float XMax = Screen.width / 100f *  XMaxSize;
		
		if(_bounds.width < XMax && scaleDownOnly) {
			return;
		}

		// Example: screen 1000, XMaxSize 10 gives XMax 100; a width of 50 doubles every axis of
		// localScale.
		float _scale = XMax / _bounds.width;
		
		transform.localScale = transform.localScale * _scale;
	}
}
