/*
 * After movement each frame, writes the target's y position into a text label and keeps in
 * lastLevel the highest tens value seen while the truncated y is a positive multiple of ten.
 */
using UnityEngine;
using UnityEngine.UI;
public class FollowMove : MonoBehaviour {

    public Transform target;
    public Text followText;
    public static Vector3 offset;
    private Vector3 localoffect;
    private int iText = 0;
    public GameObject zhangai;
    private int lastLevel = 0;
    // Use this for initialization
    void Start () {
        // offset is static, so every FollowMove shares it and the last instance to run Start sets
        // its value.
        offset = target.position - transform.position;
    }
	
	// Update is called once per frame
	void LateUpdate () {
        followText.text = target.position.y + "";
        iText = (int)target.position.y;
        if (iText % 10 == 0 && iText > 0 && iText/10 > lastLevel)
        {
            lastLevel = iText/10;
        }
	}
}
