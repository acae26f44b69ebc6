/*
 * Holds static Android Java handles; field order matters, as activityObj reads currentActivity
 * from the UnityPlayer class declared above it.
 */
using UnityEngine;

public static class TorchActivity
{
    public static AndroidJavaClass activityClass = new AndroidJavaClass("com.izaron.habr.unitytorch.UnityTorchActivity");
    public static AndroidJavaClass unityActivityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    public static AndroidJavaObject activityObj = unityActivityClass.GetStatic<AndroidJavaObject>("currentActivity");
}
