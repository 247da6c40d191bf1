/*
 * Bobs the object vertically around its starting local position, first moving down at speed units
 * per second and reversing each time it gets more than dis away.
 */
using UnityEngine;

public class FloatUpDown : MonoBehaviour {

    public float dis = 100;
    public int speed = 20;
    bool isTurn = false;
    private Vector3 oldlocalPos, newlocalPos;
	// Use this for initialization
	void Start () {
        oldlocalPos = transform.localPosition;
        newlocalPos = oldlocalPos;
	}
	
	// Update is called once per frame
	void Update () {
        if (isTurn)
        {
            newlocalPos.y += speed * Time.deltaTime;
            transform.localPosition = newlocalPos;
            if (newlocalPos.y - oldlocalPos.y > dis)
            {
                isTurn = false;
            }
        }
        else
        {
            newlocalPos.y -= speed * Time.deltaTime;
            transform.localPosition = newlocalPos;
            // For example, with dis 100 and speed 20 the first leg takes about 5 s, and every
            // later leg about 10 s, because it spans 2 * dis.
            if (newlocalPos.y - oldlocalPos.y < -dis)
            {
                isTurn = true;
            }
        }
	}
}
