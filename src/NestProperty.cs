using UnityEngine;

/// <summary>
/// LevelProperty sets iIndex and InitIndex to the same 1-based slot at level start.
/// </summary>
public class NestProperty : MonoBehaviour
{
    public bool isUse;

    public int iIndex;
    public int InitIndex;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
