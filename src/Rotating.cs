/*
 * Spins this object about its local z axis every frame while the component is enabled, starting
 * from the angles read once in Start.
 */
using UnityEngine;

public class Rotating : MonoBehaviour {
    Vector3 rotateVec;
    bool rotateEnable;
    public float speed = 0.001f;

    private void OnEnable()
    {
        rotateEnable = true;
    }

    private void OnDisable()
    {
        rotateEnable = false;
    }

    void Start () {
        rotateVec = gameObject.transform.localEulerAngles;
    }

    void Update () {
		if (rotateEnable)
        {
            // The angle drops by speed each frame, so the default 0.001 turns it 0.001 degrees per
            // frame.
            rotateVec.z -= speed;
            gameObject.transform.localEulerAngles = rotateVec;
        }
	}

}
