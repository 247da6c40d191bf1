/*
 * Moves a draggable piece between two sets of slots held by GameManager: nests
 * (QuestionProperty.iStatus 0) and answers (iStatus 1). DragStart frees the piece's nest and
 * raises it above its siblings. DragEnd then looks for the nearest free answer within offsetDis,
 * then the nearest free nest, and otherwise sends the piece back, updating isUse, currPos and
 * squareIndex so the piece and its slot record each other. The tempObject field carries each
 * search's best match to the code that reads it next. Moves onto an answer end in
 * LastMoveAnimationEnd, which asks GameManager to check for a win.
 */
using UnityEngine;

public class QuestionController : MonoBehaviour {

    /// <summary>
    /// Holds the local scale captured in Start.
    /// </summary>
    Vector3 oldVec;
    /// <summary>
    /// Holds the last slot picked by a nearest-free search. It persists between calls, and a search
    /// overwrites it only when it finds a free slot closer than its starting bound.
    /// </summary>
    GameObject tempObject;
    public UnityEngine.UI.Text text;
    public float offsetDis = 5f;

    void Start () {
        oldVec = transform.localScale;
        // Start replaces whatever value the Inspector set, so the snap radius in play is 120,
        // compared against Vector3.Distance between world positions.
        offsetDis = 120f;
    }

    void Update () {

    }

    public void QuestionDragStart(HedgehogTeam.EasyTouch.Gesture gesture) {
    }

    public void QuestionDragStart2(string row) {
    }

    public void DragStart() {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.PICKUP);

        // Removes an object tagged HintQuestion when a piece is picked up.
        GameObject hintMove = GameObject.FindGameObjectWithTag ("HintQuestion");
        Destroy (hintMove);

        iTween.ScaleTo(gameObject, new Vector3(1.3f,1.3f,1.3f), 0.1f);
        int status = GetComponent<QuestionProperty>().iStatus;

        // A piece sitting in a nest releases that nest here, so the nest search in DragEnd can
        // treat it as free and put the piece back into it.
        if (status == 0) {
            int pos = GetComponent<QuestionProperty>().currPos;
            GameObject nestGO = FindNestById(pos);
            nestGO.GetComponent<NestProperty> ().isUse = false;
        }

        int index = transform.parent.childCount;

        // Index childCount - 1 makes this the last sibling, which UI draws on top, so the piece
        // stays above the others while dragged.
        transform.SetSiblingIndex (index - 1);
    }

    public void DragEnd() {
        GameObject[] answers = GameManager.Instance.answers;
        // 10000 is an upper bound. If no answer is free, minDis stays 10000 and fails the
        // offsetDis test below.
        float minDis = 10000f;
        float calDis = 0f;

        foreach (GameObject item in answers) {
            if (!item.GetComponent<AnswerProperty> ().isUse) {
                calDis = Vector3.Distance (item.transform.position, transform.position);
                if (calDis < minDis) {
                    tempObject = item;
                    minDis = calDis;
                }
            }
        }

        // With offsetDis 120, a free answer 80 units away takes the piece. One 150 away does not,
        // and the code falls through to the nest search.
        if (minDis < offsetDis) {
            TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.DROPIN);

            int status = GetComponent<QuestionProperty> ().iStatus;
            if (status == 0) {
                // nest to answer
                int pos = GetComponent<QuestionProperty>().currPos;
                GameObject nestGO = FindNestById(pos);
                // The nest was already released in DragStart; it is cleared again before the
                // answer is claimed.
                nestGO.GetComponent<NestProperty> ().isUse = false;

                tempObject.GetComponent<AnswerProperty> ().isUse = true;
                // squareIndex stores the piece's iIndex in the answer, while currPos stores the
                // answer's iIndex in the piece, so each side points at the other.
                tempObject.GetComponent<AnswerProperty> ().squareIndex = GetComponent<QuestionProperty> ().iIndex;
                GetComponent<QuestionProperty> ().currPos = tempObject.GetComponent<AnswerProperty> ().iIndex;
                GetComponent<QuestionProperty> ().iStatus = 1;

                // Moves in local space to the answer's localPosition. When the move completes,
                // iTween calls LastMoveAnimationEnd on this object with an empty string, which
                // runs the win check.
                iTween.MoveTo (gameObject, iTween.Hash ("easeType", iTween.EaseType.linear, "isLocal", true, "position", tempObject.transform.localPosition,
                    "oncomplete", "LastMoveAnimationEnd", "oncompletetarget", gameObject, "oncompleteparams" , string.Empty, "time", 0.2f));
            }
            else {
                // answer to answer
                int pos = GetComponent<QuestionProperty>().currPos;
                // The previous answer is found through currPos and cleared before the new one is
                // claimed, with squareIndex -1 marking it empty. The piece's own answer stays
                // isUse during the drag, so the search above never picks it.
                GameObject answerGO = FindAnswerById(pos);
                answerGO.GetComponent<AnswerProperty> ().isUse = false;
                answerGO.GetComponent<AnswerProperty> ().squareIndex = -1;

                tempObject.GetComponent<AnswerProperty> ().isUse = true;
                tempObject.GetComponent<AnswerProperty> ().squareIndex = GetComponent<QuestionProperty> ().iIndex;

                GetComponent<QuestionProperty> ().currPos = tempObject.GetComponent<AnswerProperty> ().iIndex;

                iTween.MoveTo (gameObject, iTween.Hash ("easeType", iTween.EaseType.linear, "isLocal", true, "position", tempObject.transform.localPosition,
                    "oncomplete", "LastMoveAnimationEnd", "oncompletetarget", gameObject, "oncompleteparams" , string.Empty, "time", 0.2f));
            }

            // A slightly enlarged scale marks a piece sitting on an answer.
            iTween.ScaleTo(gameObject, new Vector3(1.2f,1.2f,1f), 0.1f);
        } // minDis
        else {
            TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.GOBACK);

            // nest check
            GameObject[] nests = GameManager.Instance.nests;
            // Bounds are reset so the nest search does not inherit the failed answer distance.
            minDis = 10000f;
            calDis = 0f;

            foreach (GameObject item in nests) {
                if (!item.GetComponent<NestProperty> ().isUse) {
                    calDis = Vector3.Distance (item.transform.position, transform.position);
                    if (calDis < minDis) {
                        tempObject = item;
                        minDis = calDis;
                    }
                }
            }

            if (minDis < offsetDis) {
                // find nest
                int status = GetComponent<QuestionProperty> ().iStatus;
                if (status == 0) {
                    int pos = GetComponent<QuestionProperty>().currPos;
                    GameObject nestGO = FindNestById(pos);
                    nestGO.GetComponent<NestProperty> ().isUse = false;

                    tempObject.GetComponent<NestProperty> ().isUse = true;
                    GetComponent<QuestionProperty> ().currPos = tempObject.GetComponent<NestProperty> ().iIndex;

                    // Nest moves use world position, unlike the local moves onto answers, and have
                    // no oncomplete callback, so no win check follows them.
                    iTween.MoveTo (gameObject, tempObject.transform.position, 0.2f);
                }
                else {
                    int pos = GetComponent<QuestionProperty>().currPos;
                    GameObject answerGO = FindAnswerById(pos);
                    answerGO.GetComponent<AnswerProperty> ().isUse = false;
                    answerGO.GetComponent<AnswerProperty> ().squareIndex = -1;

                    tempObject.GetComponent<NestProperty> ().isUse = true;

                    GetComponent<QuestionProperty> ().currPos = tempObject.GetComponent<NestProperty> ().iIndex;
                    // Leaving an answer for a nest returns the piece to status 0.
                    GetComponent<QuestionProperty> ().iStatus = 0;

                    iTween.MoveTo (gameObject, tempObject.transform.position, 0.2f);
                }
            }
            else {
                // nest back to old position
                int status = GetComponent<QuestionProperty> ().iStatus;
                // Nothing in range: a piece from a nest reclaims the nest freed in DragStart and
                // slides back to it.
                if (status == 0) {
                    int pos = GetComponent<QuestionProperty>().currPos;
                    GameObject nestGO = FindNestById(pos);
                    nestGO.GetComponent<NestProperty> ().isUse = true;

                    iTween.MoveTo (gameObject, nestGO.transform.position, 0.2f);
                }
                else {
                    // A piece that was on an answer does not return to it. Its answer is cleared,
                    // and the piece is sent to tempObject as a nest with status 0.
                    int pos = GetComponent<QuestionProperty>().currPos;
                    GameObject answerGO = FindAnswerById(pos);
                    answerGO.GetComponent<AnswerProperty> ().isUse = false;
                    answerGO.GetComponent<AnswerProperty> ().squareIndex = -1;

                    tempObject.GetComponent<NestProperty> ().isUse = true;

                    GetComponent<QuestionProperty> ().currPos = tempObject.GetComponent<NestProperty> ().iIndex;
                    GetComponent<QuestionProperty> ().iStatus = 0;

                    iTween.MoveTo (gameObject, tempObject.transform.position, 0.2f);
                }
            }
            // Scale returns to normal for any piece that ends outside an answer.
            iTween.ScaleTo(gameObject, Vector3.one, 0.1f);
        }
    }


    /// <summary>
    /// iTween invokes this by name after a move onto an answer; str receives the empty
    /// oncompleteparams value.
    /// </summary>
    private void LastMoveAnimationEnd(string str) {
        // check for win
        GameManager.Instance.CheckForWin ();
    }

    /// <summary>
    /// Runs the same nearest-free-answer search as DragEnd, but only stores the result in
    /// tempObject. minDis is not checked against offsetDis here.
    /// </summary>
    public void FindMinDisAnswers() {
        GameObject[] answers = GameManager.Instance.answers;
        float minDis = 10000f;
        float calDis = 0f;

        foreach (GameObject item in answers) {
            if (!item.GetComponent<AnswerProperty> ().isUse) {
                calDis = Vector3.Distance (item.transform.position, transform.position);
                if (calDis < minDis) {
                    tempObject = item;
                    minDis = calDis;
                }
            }
        }
    }

    /// <summary>
    /// Nest counterpart of FindMinDisAnswers: leaves the closest free nest in tempObject, with no
    /// offsetDis check.
    /// </summary>
    public void FindMinDisNests() {
        GameObject[] nests = GameManager.Instance.nests;
        float minDis = 10000f;
        float calDis = 0f;

        foreach (GameObject item in nests) {
            if (!item.GetComponent<NestProperty> ().isUse) {
                calDis = Vector3.Distance (item.transform.position, transform.position);
                if (calDis < minDis) {
                    tempObject = item;
                    minDis = calDis;
                }
            }
        }
    }

    /// <summary>
    /// Settles a piece without a drag: it snaps to the nearest free answer in range or otherwise
    /// returns to a nest.
    /// </summary>
    public void backup() {
        GameObject[] answers = GameManager.Instance.answers;
        Vector3 oldPos = Vector3.zero;
        float minDis = 10000f;
        float calDis = 0f;

        foreach (GameObject item in answers) {
            if (!item.GetComponent<AnswerProperty> ().isUse) {
                calDis = Vector3.Distance (item.transform.position, transform.position);
                if (calDis < minDis) {
                    tempObject = item;
                    // oldPos is updated at each closer match, so it ends as the chosen answer's
                    // localPosition.
                    oldPos = tempObject.transform.localPosition;
                    minDis = calDis;
                }
            }
        }

        // check
        if (minDis < offsetDis) {
            // Only pieces in a nest are handled when an answer is in range; a piece already on an
            // answer is left unchanged.
            if (gameObject.GetComponent<QuestionProperty> ().iStatus == 0) {
                // nest to answer

                GameObject[] nests = GameManager.Instance.nests;
                foreach (GameObject item in nests) {
                    // Frees each nest whose iIndex matches currPos, the same lookup FindNestById
                    // performs.
                    if (item.GetComponent<NestProperty> ().iIndex == gameObject.GetComponent<QuestionProperty> ().currPos) {
                        item.GetComponent<NestProperty> ().isUse = false;
                    }
                }

                // Sets the position directly, with no tween and therefore no win-check callback.
                transform.localPosition = oldPos;

                tempObject.GetComponent<AnswerProperty> ().isUse = true;
                gameObject.GetComponent<QuestionProperty> ().currPos = tempObject.GetComponent<AnswerProperty> ().iIndex;
                gameObject.GetComponent<QuestionProperty> ().iStatus = 1;

                tempObject.GetComponent<AnswerProperty> ().squareIndex = gameObject.GetComponent<QuestionProperty> ().iIndex;
            }
        }
        else {
            if (gameObject.GetComponent<QuestionProperty> ().iStatus == 0) {
                GameObject[] nests = GameManager.Instance.nests;
                foreach (GameObject item in nests) {
                    if (item.GetComponent<NestProperty> ().iIndex == gameObject.GetComponent<QuestionProperty> ().currPos) {
                        oldPos = item.transform.position;
                        // Tweens back to the piece's current nest over 0.3 seconds and stops at
                        // the first match.
                        iTween.MoveTo(gameObject, oldPos, 0.3f);
                        break;
                    }
                }
            }
            else {
                answers = GameManager.Instance.answers;
                int s = gameObject.GetComponent<QuestionProperty> ().currPos;
                for (int i = 0; i < answers.Length; i++) {
                    // currPos -1 means no slot is recorded; otherwise the matching answer is
                    // cleared and the piece marked as status 0.
                    if (s != -1) {
                        if (answers[i].GetComponent<AnswerProperty> ().iIndex == s) {
                            answers[i].GetComponent<AnswerProperty> ().isUse = false;
                            answers[i].GetComponent<AnswerProperty> ().squareIndex = -1;
                            gameObject.GetComponent<QuestionProperty>().iStatus = 0;
                        }
                    }
                }
                GameObject[] nests = GameManager.Instance.nests;
                // Takes the first free nest in array order, not the nearest, claims it and moves
                // the piece there.
                for (int j = 0; j < nests.Length; j++) {
                    if (!nests[j].GetComponent<NestProperty>().isUse) {
                        oldPos = nests[j].transform.position;
                        nests[j].GetComponent<NestProperty>().isUse = true;
                        gameObject.GetComponent<QuestionProperty> ().currPos = nests[j].GetComponent<NestProperty> ().iIndex;
                        iTween.MoveTo(gameObject, oldPos, 0.3f);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Linear search of GameManager.nests by NestProperty.iIndex that returns the first match or
    /// null. Callers here use the result directly, so currPos must name an existing nest whenever
    /// iStatus is 0.
    /// </summary>
    public GameObject FindNestById(int iIndex) {
        GameObject[] nests = GameManager.Instance.nests;
        foreach (GameObject item in nests) {
            if (item.GetComponent<NestProperty> ().iIndex == iIndex) {
                return item;
            }
        }

        return null;
    }

    /// <summary>
    /// Same lookup over GameManager.answers. Callers rely on currPos naming an existing answer
    /// whenever iStatus is 1.
    /// </summary>
    public GameObject FindAnswerById(int iIndex) {
        GameObject[] answers = GameManager.Instance.answers;
        foreach (GameObject item in answers) {
            if (item.GetComponent<AnswerProperty> ().iIndex == iIndex) {
                return item;
            }
        }

        return null;
    }
}
