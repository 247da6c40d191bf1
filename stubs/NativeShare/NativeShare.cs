// Stand-in for the NativeShare plug-in: nothing leaves the device here, so each call logs what would
// be shared or shown.
using UnityEngine;

public class NativeShare : MonoBehaviour
{
    public void ShowPromotion()
    {
        Debug.Log("NativeShare: promotion shown");
    }

    public void ShareOnePhotoWithText(string text, string fileName)
    {
        Debug.Log("NativeShare: " + fileName + " shared with \"" + text + "\"");
    }

    public void ShareScreenshotWithText(string text, string fileName)
    {
        Debug.Log("NativeShare: screenshot " + fileName + " shared with \"" + text + "\"");
    }
}
