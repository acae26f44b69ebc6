// Stand-in for the Android native plugin: the share intent (prints "[share] subject | text"), the
// Play connection result, and a yes/no dialog (prints "[dialog] ..." and answers yes).
using System;
using UnityEngine;

public static class AndroidSocialGate
{
    public static void StartShareIntent(string subject, string text, Texture2D image, string packageFilter)
    {
        Console.WriteLine("[share] " + subject + " | " + text);
    }
}

public class GooglePlayConnectionResult
{
    public bool IsSuccess { get; set; }
    public int code { get; set; }
}

public static class GooglePlayConnection
{
    public static Action<GooglePlayConnectionResult> ActionConnectionResultReceived;
}

public static class AndroidDialog
{
    public static void Show(string title, string message, Action<bool> onAnswer)
    {
        Console.WriteLine("[dialog] " + title + ": " + message + " -> yes");
        onAnswer(true);
    }
}
