/*
 * Makes sure an orthographic camera shows at least devWidth world units horizontally by raising
 * orthographicSize once at startup when the screen's aspect ratio is too narrow.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraManager1 : MonoBehaviour {

    private float devHeight = 1136;//作者调试的设备的分辨率
    private float devWidth = 750;//作者调试的设备的分辨率

    // Use this for initialization
    void Start () {
        float height = Screen.height;
        Debug.Log("screenHeight = " + height);
        float orSize = GetComponent<Camera>().orthographicSize;
        float ratio = Screen.width * 1f / Screen.height;
        float width = orSize * 2 * ratio;
        Debug.Log("cameraWidth = " + width);
        if (width < devWidth) {//如果相机宽度比作者调试的设备的宽度小
            // Solves width = 2 * size * ratio for size, so the view is exactly devWidth wide; for
            // example, a 1080x1920 screen has ratio 0.5625, which gives 750 / 1.125 ≈ 666.7.
            orSize = devWidth / (2 * ratio);
            Debug.Log("new orthographicSize = " + orSize);
            GetComponent<Camera>().orthographicSize = orSize;
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
