/*
 * Makes a UI Image pulse its alpha while the component is enabled, and can copy the same colour
 * onto child Images. Start records the starting colour. Update then moves alpha by speed per
 * second in the current direction, starting downward, and reverses once alpha has drifted more
 * than dis from the starting value. Enabling and disabling the component only pauses or resumes
 * the pulse. The current alpha is kept, so it resumes where it stopped.
 */
using UnityEngine;
using UnityEngine.UI;
public class Fading : MonoBehaviour {
    /// <summary>
    /// When true, the colour is also written to direct children that have an Image, and to the
    /// direct children of those children that have an Image; deeper levels and the children of
    /// Image-less children are skipped.
    /// </summary>
    public bool bChildren;
    public float dis = 100;
    public float speed = 0.001f;
    /// <summary>
    /// Direction flag: false lowers alpha, which is where the pulse starts, and true raises it.
    /// </summary>
    bool isTurn = false;
    private bool fadeEnable = false;
    private Color oldColor,newColor;
    private void OnEnable()
    {
        fadeEnable = true;
    }
    private void OnDisable()
    {
        fadeEnable = false;
    }
    // Use this for initialization
    void Start () {
        // The starting colour is the reference that dis is measured from; children receive this
        // whole colour, not just its alpha, so their own tint is replaced.
        oldColor = GetComponent<Image>().color;
        newColor = oldColor;
    }
	
	// Update is called once per frame
	void Update () {
        if (fadeEnable)
        {
            if (isTurn)
            {
                newColor.a += speed * Time.deltaTime;
                GetComponent<Image>().color = newColor;
                if (bChildren)
                {
                    foreach (Transform child in transform)
                    {
                        if (child.gameObject.GetComponent<Image>())
                        {
                            child.gameObject.GetComponent<Image>().color = newColor;
                            if (child.childCount > 0)
                            {
                                foreach (Transform cChild in child.transform)
                                {
                                    if (cChild.gameObject.GetComponent<Image>())
                                    {
                                        cChild.gameObject.GetComponent<Image>().color = newColor;
                                    }
                                }
                            }
                        }
                    }
                }
                // The limit compares alpha units, so with an alpha range of 0 to 1 a dis above 1
                // means the turn depends on how far alpha runs past that range.
                if (newColor.a - oldColor.a > dis)
                {
                    isTurn = false;
                }
            }
            else
            {
                newColor.a -= speed * Time.deltaTime;
                GetComponent<Image>().color = newColor;
                if (bChildren)
                {
                    foreach (Transform child in transform)
                    {
                        if (child.gameObject.GetComponent<Image>())
                        {
                            child.gameObject.GetComponent<Image>().color = newColor;
                            if (child.childCount > 0)
                            {
                                foreach (Transform cChild in child.transform)
                                {
                                    if (cChild.gameObject.GetComponent<Image>())
                                    {
                                        cChild.gameObject.GetComponent<Image>().color = newColor;
                                    }
                                }
                            }
                        }
                    }
                }
                if (newColor.a - oldColor.a < -dis)
                {
                    isTurn = true;
                }
            }
        }
	}
}
