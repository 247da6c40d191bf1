/*
 * Enlarges the object while it is dragged. Start stores its scale, DragStart adds one on each axis
 * so (1,1,1) becomes (2,2,2), and DragEnd restores the stored scale.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;

public class PlayController : MonoBehaviour
{
    Vector3 oldVec;
    void Start()
    {
        oldVec = transform.localScale;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void QuestionDragStart(Gesture gesture)
    {

    }

    public void QuestionDragStart2(string row)
    {

    }

    public void DragStart()
    {
        transform.localScale = oldVec + Vector3.one;
    }
    public void DragEnd()
    {
        transform.localScale = oldVec;
    }
}
