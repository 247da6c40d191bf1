using UnityEngine;

/// <summary>
/// iStatus 0 means the tile is in a nest and 1 means it is in an answer slot; currPos is that
/// nest's or slot's iIndex, and -1 means unset.
/// </summary>
public class QuestionProperty : MonoBehaviour {
    public int iStatus;
    public int iIndex = -1;
    public int currPos = -1;

    // Use this for initialization
    void Start () {

    }
    
    // Update is called once per frame
    void Update () {
        
    }
}
