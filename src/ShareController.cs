/*
 * Opens the Android share sheet with an invite message. A plain-text ACTION_SEND intent is built
 * through Unity's Java bridge, with the game name as subject and the translated invite text plus a
 * language-tagged URL as body. The chooser is then started from Unity's current activity, so this
 * only works on Android.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public static class ShareController
{
    public static void ShareLink(string lang)
    {
        // Swaps the placeholder in the translated text for Game.GameName.
        var message = Translation.GetText("invite-link").Replace("{Soccer Manager Arena}", Game.GameName);
        // The leading space separates the URL from the message, since the two are joined with no
        // separator.
        var url = " https://link.game.example/invite/?lang=" + lang;

        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), Game.GameName);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), message + url);
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        // Wrapping the intent in a chooser makes the user pick the target app every time.
        AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
        currentActivity.Call("startActivity", chooser);
    }
}
