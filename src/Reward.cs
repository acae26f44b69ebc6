/*
 * Shows the rewarded video and then hands the GUI 10 mushrooms if it was watched, or 0 if not, so
 * the GUI hears back either way.
 */
using UnityEngine;

/// <summary>
/// Mushrooms for watching a rewarded video.
/// </summary>
public static class Reward
{
    public const string VIDEO_ZONE = "rewarded video";

    private const int REWARD_VALUE = 10;

    public static int RewardValue
    {
        get { return REWARD_VALUE; }
    }

    public static void ShowReward()
    {
        Ads.ShowRewarded(VIDEO_ZONE, delegate(bool watched)
        {
            MonoSingleton<GUIController>.Instance.OnConsumeReward(watched ? RewardValue : 0);
        });
    }
}
