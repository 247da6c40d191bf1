/*
 * Runs one reusable confirmation dialog with nine content panels. A caller picks the content with
 * ShowConfirmPanelContent, which shows one panel per known type and, for three of the types,
 * blocks question clicks on the game panel. A button press stores its code in iBtnIndex and starts
 * both backdrops moving out. MoveOutEnd then performs the action for that code, hides the dialog
 * and re-enables question clicks. Each yes code equals the matching CONFIRM_TYPE value and each no
 * code is its negative, so button wiring must follow that scheme.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SunCubeStudio.Localization;

public class TSConfirmPanel : MonoBehaviour
{
    public Image bg;
    public GUIAnim blackBg;
    public GUIAnim blackBg1;

    public GameObject exitGamePanel;
    public GameObject getHintPanel;
    public GameObject getTimeGamePanel;
    public GameObject useHintPanel;
    public GameObject gotoStorePanel;
    public GameObject followFbPanel;
    public GameObject buyHintIapPanel;
    public GameObject restartGamePanel;
    public GameObject skipLevelPanel;

    public Text GSText;

    /// <summary>
    /// Cancel codes. MoveOutEnd treats all of them the same way: it only closes the dialog.
    /// </summary>
    const int GT_NO_BTN = -2;
    const int GH_NO_BTN = -3;
    const int EG_NO_BTN = -4;
    const int UH_NO_BTN = -5;
    const int GS_NO_BTN = -6;
    const int FF_NO_BTN = -7;
    const int BH_NO_BTN = -8;
    const int RG_NO_BTN = -9;
    const int SL_NO_BTN = -10;

    /// <summary>
    /// Confirm codes, numerically equal to the CONFIRM_TYPE constants below; for example, the
    /// skip-level panel uses 10 for yes and -10 for no.
    /// </summary>
    const int GT_YES_BTN = 2;
    const int GH_YES_BTN = 3;
    const int EG_YES_BTN = 4;
    const int UH_YES_BTN = 5;
    const int GS_YES_BTN = 6;
    const int FF_YES_BTN = 7;
    const int BH_YES_BTN = 8;
    const int RG_YES_BTN = 9;
    const int SL_YES_BTN = 10;

    public const int CONFIRM_TYPE_GETTIME = 2;
    public const int CONFIRM_TYPE_GETHINT = 3;
    public const int CONFIRM_TYPE_EXITGAME = 4;
    public const int CONFIRM_TYPE_USEHINT = 5;
    public const int CONFIRM_TYPE_GOTOSTORE = 6;
    public const int CONFIRM_TYPE_FOLLOWFB = 7;
    public const int CONFIRM_TYPE_BUYHINTIAP = 8;
    public const int CONFIRM_TYPE_RESTARTGAME = 9;
    public const int CONFIRM_TYPE_SKIPLEVEL = 10;

    /// <summary>
    /// Code of the last pressed button, kept from ConfirmButtonClick until MoveOutEnd acts on it.
    /// Its initial 0 matches no case, so it only closes the dialog.
    /// </summary>
    private int iBtnIndex = 0;

    private Vector3 bgStartPos;
    public Text gtcenterText;
    public Button gtyesBtn;
    public Button gtnoBtn;

    public Text ghcenterText;
    public Button ghyesBtn;
    public Button ghnoBtn;
    public Button uhyesBtn;
    public Button uhnoBtn;

    public static TSConfirmPanel s_instance = null;

    private int storeOpenType = 0;

    /// <summary>
    /// Found lazily with FindObjectOfType on first access and then cached. It returns null when no
    /// active instance exists, and because of Unity's null comparison a destroyed cached object
    /// triggers a new lookup.
    /// </summary>
    public static TSConfirmPanel Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = (TSConfirmPanel)FindObjectOfType(typeof(TSConfirmPanel));
            }
            return s_instance;
        }
    }

    /// <summary>
    /// Each known case sets all nine panels, so content from a previous call never stays visible,
    /// while an unknown type changes nothing. The exit, use-hint and restart types also disable
    /// question clicks, which MoveOutEnd turns back on.
    /// </summary>
    public void ShowConfirmPanelContent(int confirmType, string textKey = "")
    {
        switch (confirmType)
        {
            case CONFIRM_TYPE_GETTIME:
                getTimeGamePanel.SetActive(true);
                getHintPanel.SetActive(false);
                exitGamePanel.SetActive(false);
                useHintPanel.SetActive(false);
                gotoStorePanel.SetActive(false);
                followFbPanel.SetActive(false);
                buyHintIapPanel.SetActive(false);
                restartGamePanel.SetActive(false);
                skipLevelPanel.SetActive(false);
                break;

            case CONFIRM_TYPE_GETHINT:
                getTimeGamePanel.SetActive(false);
                getHintPanel.SetActive(true);
                exitGamePanel.SetActive(false);
                useHintPanel.SetActive(false);
                gotoStorePanel.SetActive(false);
                followFbPanel.SetActive(false);
                buyHintIapPanel.SetActive(false);
                restartGamePanel.SetActive(false);
                skipLevelPanel.SetActive(false);
                break;

            case CONFIRM_TYPE_EXITGAME:
                GamePanelController.Instance.DisableAllQuesClick();
                getTimeGamePanel.SetActive(false);
                getHintPanel.SetActive(false);
                exitGamePanel.SetActive(true);
                useHintPanel.SetActive(false);
                gotoStorePanel.SetActive(false);
                followFbPanel.SetActive(false);
                buyHintIapPanel.SetActive(false);
                restartGamePanel.SetActive(false);
                skipLevelPanel.SetActive(false);
                break;

            case CONFIRM_TYPE_USEHINT:
                GamePanelController.Instance.DisableAllQuesClick();
                getTimeGamePanel.SetActive(false);
                getHintPanel.SetActive(false);
                exitGamePanel.SetActive(false);
                useHintPanel.SetActive(true);
                gotoStorePanel.SetActive(false);
                followFbPanel.SetActive(false);
                buyHintIapPanel.SetActive(false);
                restartGamePanel.SetActive(false);
                skipLevelPanel.SetActive(false);
                break;

            case CONFIRM_TYPE_GOTOSTORE:
                getTimeGamePanel.SetActive(false);
                getHintPanel.SetActive(false);
                exitGamePanel.SetActive(false);
                useHintPanel.SetActive(false);
                gotoStorePanel.SetActive(true);
                followFbPanel.SetActive(false);
                buyHintIapPanel.SetActive(false);
                restartGamePanel.SetActive(false);
                skipLevelPanel.SetActive(false);
                // An empty key leaves the previous message in place. Otherwise the text is filled
                // now and the same key is stored on the UILocalization component, so that
                // component keeps showing this message.
                if (textKey != string.Empty)
                {
                    // Only these two keys change storeOpenType; any other key keeps the earlier
                    // value.
                    if (textKey == "LikeUS")
                    {
                        storeOpenType = 1;
                    }
                    else if (textKey == "WantMore")
                    {
                        storeOpenType = 2;
                    }
                    GSText.text = MonoSingleton<LocalizationService>.Instance.GetTextByKey(textKey);
                    GSText.GetComponent<UILocalization>().Key = textKey;
                }
                break;

            case CONFIRM_TYPE_FOLLOWFB:
                getTimeGamePanel.SetActive(false);
                getHintPanel.SetActive(false);
                exitGamePanel.SetActive(false);
                useHintPanel.SetActive(false);
                gotoStorePanel.SetActive(false);
                followFbPanel.SetActive(true);
                buyHintIapPanel.SetActive(false);
                restartGamePanel.SetActive(false);
                skipLevelPanel.SetActive(false);
                break;

            case CONFIRM_TYPE_BUYHINTIAP:
                getTimeGamePanel.SetActive(false);
                getHintPanel.SetActive(false);
                exitGamePanel.SetActive(false);
                useHintPanel.SetActive(false);
                gotoStorePanel.SetActive(false);
                followFbPanel.SetActive(false);
                buyHintIapPanel.SetActive(true);
                restartGamePanel.SetActive(false);
                skipLevelPanel.SetActive(false);
                break;
            case CONFIRM_TYPE_RESTARTGAME:
                GamePanelController.Instance.DisableAllQuesClick();
                restartGamePanel.SetActive(true);
                getTimeGamePanel.SetActive(false);
                getHintPanel.SetActive(false);
                exitGamePanel.SetActive(false);
                useHintPanel.SetActive(false);
                gotoStorePanel.SetActive(false);
                followFbPanel.SetActive(false);
                buyHintIapPanel.SetActive(false);
                skipLevelPanel.SetActive(false);
                break;
            case CONFIRM_TYPE_SKIPLEVEL:
                skipLevelPanel.SetActive(true);
                restartGamePanel.SetActive(false);
                getTimeGamePanel.SetActive(false);
                getHintPanel.SetActive(false);
                exitGamePanel.SetActive(false);
                useHintPanel.SetActive(false);
                gotoStorePanel.SetActive(false);
                followFbPanel.SetActive(false);
                buyHintIapPanel.SetActive(false);
                break;
            default:
                break;
        }
    }

    void BeginAnmiOut()
    {
        blackBg.MoveOut(GUIAnimSystem.eGUIMove.Self);
        blackBg1.MoveOut(GUIAnimSystem.eGUIMove.Self);
    }

    public void MoveInEnd()
    {
    }

    /// <summary>
    /// Every activation slides both backdrops in, so the dialog animates again each time it is
    /// reopened.
    /// </summary>
    void OnEnable()
    {
        blackBg.MoveIn(GUIAnimSystem.eGUIMove.Self);
        blackBg1.MoveIn(GUIAnimSystem.eGUIMove.Self);
    }

    public void MoveOut(string param)
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK);
        StartCoroutine("AppearOut", param);
    }

    /// <summary>
    /// The action is deferred to MoveOutEnd; a second press before then replaces the stored code.
    /// </summary>
    public void ConfirmButtonClick(int whichBtn)
    {
        iBtnIndex = whichBtn;
        BeginAnmiOut();
    }

    public void MoveOutEnd()
    {
        switch (iBtnIndex)
        {
            case GT_NO_BTN:
            case GH_NO_BTN:
            case EG_NO_BTN:
            case UH_NO_BTN:
            case GS_NO_BTN:
            case FF_NO_BTN:
            case BH_NO_BTN:
            case RG_NO_BTN:
            case SL_NO_BTN:
                break;

            // Confirming get-time only closes the dialog, as does buy-hint below.
            case GT_YES_BTN:
                break;
            case GH_YES_BTN:
                // The hint is requested through a video ad rather than granted here, and the
                // dialog closes right after the request.
                ADSController.Instance.ShowVideoAds(ADSController.GET_HINT);
                break;
            case EG_YES_BTN:
                TSUIController.Instance.ShowLevelSelect(GameManager.Instance.currentChapter);
                break;
            case UH_YES_BTN:
                GamePanelController.Instance.DoHintAction();
                break;
            case GS_YES_BTN:
                NorvaZoUtils.Instance.Rate();
                // Records in the "IsGoToStore" pref that the store was opened.
                PlayerPrefs.SetInt("IsGoToStore", 1);
                break;
            case FF_YES_BTN:
                NorvaZoUtils.Instance.Rate();
                // Confirming the follow panel also unlocks chapter 6.
                GameManager.Instance.UnlockChapter(6);
                break;
            case BH_YES_BTN:
                break;
            case RG_YES_BTN://restart game
                GamePanelController.Instance.Reload();
                break;
            case SL_YES_BTN://skip level
                GamePanelController.Instance.SkipLevel();
                break;
            default:
                break;
        }
        // Runs for every code, including cancels. The null check lets the dialog close when no
        // game panel exists.
        TSUIController.Instance.HideConfirm();
        if (GamePanelController.Instance!=null)
        {
            GamePanelController.Instance.EnableAllQuesClick();
        }
    }

    IEnumerator StartEGYesBtnOver()
    {
        yield return new WaitForSeconds(0.5f);
        TSUIController.Instance.ShowLevelSelect(GameManager.Instance.currentChapter);
    }
}
