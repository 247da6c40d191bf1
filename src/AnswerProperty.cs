using UnityEngine;

public class AnswerProperty : MonoBehaviour {
	
	public bool isUse;
	public int iIndex;
	/// <summary>
	/// -1 means no square or correct slot assigned yet.
	/// </summary>
	public int squareIndex = -1;
	public int correctIndex = -1;

	public bool isMutiAnswer;
	public GameObject[] mutiAnswers;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
