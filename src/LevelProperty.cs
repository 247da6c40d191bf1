/*
 * Sets up a level's pieces when it starts. The first itemNum nests, questions and answers get
 * matching 1-based indices, and each answer is marked empty. The three arrays are then handed to
 * GameManager, and each question is moved onto the nest whose InitIndex equals its index.
 */
using UnityEngine;

public class LevelProperty : MonoBehaviour
{
    public GameObject[] nests;
    public GameObject[] questions;
    public GameObject[] answers;
    NestProperty np;
    AnswerProperty ap;
    QuestionProperty qp;

    public int itemNum = 4;

    void Start()
    {
        InitData();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void InitData()
    {
        // All three arrays need at least itemNum entries. Item a gets number a + 1 on each of
        // them, so question 1 belongs to answer 1.
        for (int a = 0; a < itemNum; a++)
        {
            np = nests[a].GetComponent<NestProperty>();
            np.isUse = true;
            np.InitIndex = a + 1;
            np.iIndex = a + 1;

            qp = questions[a].GetComponent<QuestionProperty>();
            if (qp == null)
            {
                Debug.LogError("xzz  ==== cuo wu !");
            }
            qp.iIndex = a + 1;
            qp.currPos = a + 1;
            qp.iStatus = 0;

            ap = answers[a].GetComponent<AnswerProperty>();
            ap.iIndex = a + 1;
            ap.correctIndex = a + 1;
            // squareIndex -1 together with isUse false marks the slot as holding no piece.
            ap.squareIndex = -1;
            ap.isUse = false;
        }

        GameManager.Instance.answers = answers;
        GameManager.Instance.questions = questions;
        GameManager.Instance.nests = nests;


        for (int a = 0; a < nests.Length; a++)
        {
            for (int b = 0; b < nests.Length; b++)
            {
                if (questions[a].GetComponent<QuestionProperty>().iIndex == nests[b].GetComponent<NestProperty>().InitIndex)
                {
                    // Since the indices match, question a lands on nest a for every a below
                    // itemNum.
                    questions[a].transform.localPosition = nests[b].transform.localPosition;
                }
            }
        }
    }

}
