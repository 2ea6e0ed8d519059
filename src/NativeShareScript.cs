/*
 * Shares the saved coloured picture through an Android send intent, one share at a time. The
 * button starts a coroutine that marks itself busy and builds the file path from the art name held
 * by SetPixel. Outside the editor it opens a chooser, and it clears the busy flag only after the
 * app has focus again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NativeShareScript : MonoBehaviour
{
    /// <summary>
    /// Set to instagram or facebook to limit the intent to that app's package; any other value
    /// leaves every app in the chooser.
    /// </summary>
    public string name;
    public void ShareBtnPress()//face process la sharing
    {
        if (isProcessing == false)
        {
            StartCoroutine(ShareScreenshot());
        }
    }
    private bool isProcessing = false;
    private bool isFocus = false;

    IEnumerator ShareScreenshot()//face process la sharing si apoi da share cu app la cali
    {
        
        isProcessing = true;
        yield return new WaitForEndOfFrame();

        // The path follows the same persistentDataPath, name and colored.png pattern that
        // ArtSettings reads back in Start.
        string destination = Application.persistentDataPath + "/" + GameObject.Find("GameManager").GetComponent<SetPixel>().nameArt + "colored.png";

        yield return new WaitForSecondsRealtime(0.3f);

        if (!Application.isEditor)
        {


            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);

            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "Share your image");
            if (name == "instagram")
            {
                intentObject.Call<AndroidJavaObject>("setPackage", "com.instagram.android");
            }
            else if (name == "facebook")
            {
                intentObject.Call<AndroidJavaObject>("setPackage", "com.facebook.katana");
            }
            intentObject.Call<AndroidJavaObject>("setType", "image/png");

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share your image");
            currentActivity.Call("startActivity", chooser);

            yield return new WaitForSecondsRealtime(1);
        }

        // Waiting for focus keeps isProcessing set while the other app is in front, so repeated
        // presses during a share start no second coroutine.
        yield return new WaitUntil(() => isFocus == true);
        isProcessing = false;

    }

    private void OnApplicationFocus(bool focus)
    {
        isFocus = focus;
    }
}
