using UnityEngine;

/// <summary>
/// An interstitial every few finished rounds, shown as Play is tapped, unless no-ads was bought;
/// a reward video offered every few started rounds.
/// </summary>
public class AdsController : MonoSingleton<AdsController>
{
    private const string INTERSTITIAL_ZONE = "interstitial";
    private const int GAMES_FOR_INTERSTITIAL = 3;
    private const int GAMES_FOR_REWARD = 2;

    public static void OnStartGameplay()
    {
        Saving.SetValue("RewardGames", Saving.GetValue("RewardGames") + 1);
    }

    public static void OnGameOver()
    {
        Saving.SetValue("InterstitialGames", Saving.GetValue("InterstitialGames") + 1);
    }

    public void OnPlayUp()
    {
        if (Saving.GetValue("InterstitialGames") >= GAMES_FOR_INTERSTITIAL && !IAPController.NoAdsPurchased && Ads.IsReady(INTERSTITIAL_ZONE))
        {
            Saving.SetValue("InterstitialGames", 0);
            Ads.Show(INTERSTITIAL_ZONE);
        }
    }

    public static bool RewardCase()
    {
        return Saving.GetValue("RewardGames") >= GAMES_FOR_REWARD && Ads.IsReady(Reward.VIDEO_ZONE);
    }

    public static void ResetRewardGames()
    {
        Saving.SetValue("RewardGames", 0);
    }
}
