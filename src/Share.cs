/*
 * Shares a screenshot and a localized score message ending in the store link through an Android
 * share intent.
 */
using UnityEngine;
using SmartLocalization;

public static class Share
{
    private const string MAIL_SUBJECT = "HopHopHop game!";
    private const string LOCALIZATION_KEY = "SHARING";

    private static string _format;

    static Share()
    {
        _format = "OMG! I scored {0} points in #HopHopHop ! Can you beat my score? ";
        // The SHARING localized text replaces the hard-coded one and serves as the format whose
        // {0} gets the score.
        _format = LanguageManager.Instance.GetTextValue(LOCALIZATION_KEY);
        _format += URLS.APP_STORE;
    }

    public static void ShareText()
    {
        // ReadPixels copies the screen into the texture, which is destroyed after the intent call.
        Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        texture.Apply();

        AndroidSocialGate.StartShareIntent(MAIL_SUBJECT, string.Format(_format, MonoSingleton<GUIController>.Instance.Score), texture, string.Empty);
        Object.Destroy(texture);
    }
}
