/*
 * Sets the CanvasScaler to match width on screens narrower than 750x1336, otherwise height.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		float standardWidth = 750f;
		float standardHeight = 1336f;
		float currentWidth = Screen.width;
		float currentHeight = Screen.height;
		float R = 0f;

		float STrate = standardWidth / standardHeight;
		float CTrate = currentWidth / currentHeight;

		// For example, 1080x2340 gives 0.46 < 0.56, so R≈1.22 and width is matched.
		if (CTrate < STrate) {
			R = STrate / CTrate;
		}

		CanvasScaler this_scale = this.transform.GetComponent<CanvasScaler> ();
		if (R == 0) {
			this_scale.matchWidthOrHeight = 1;
		} else {
			this_scale.matchWidthOrHeight = 0;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
