/*
 * Tests the bonuses around a round: the gift of mushrooms, the rewarded video, the no-ads purchase
 * and restore, the rate question, and the round counts that bring each of them due. Each test
 * starts Game on prefs lines that make a bonus due, drives the scene by text commands, then checks
 * the printed output, the shown objects and Saving.
 */
using System;
using System.Linq;
using Xunit;

public class BonusTests
{
    /// <summary>
    /// A store that takes the payment, as a paying user's would: test code only.
    /// </summary>
    private class PaidStore : Store
    {
        /// <summary>
        /// Succeeds at once inside Purchase, so the NoAds tap completes the purchase within its
        /// wait.
        /// </summary>
        public override void Purchase(string product, Action<bool> onResult)
        {
            onResult(true);
        }
    }

    private static string Round()
    {
        // After the tap that starts the round, no more taps come, and the six seconds let that
        // round end before the checks.
        return Game.Play() + Game.Run("wait 6");
    }

    [Fact]
    public void TheGiftGivesItsMushroomsWithTheBonusAndTheStars()
    {
        // GiftGames at 2 makes one round enough, where a fresh start needs three game overs.
        Game.StartMenu("GiftGames=2");
        Round();
        Assert.True(Game.IsShown("Gift"));
        Assert.Contains("Play (0.00, -2.50) [play]", Game.Show());

        Assert.Contains("[sound] Gift", Game.Run("tap Gift", "wait 1.1"));
        Assert.True(Game.IsShown("Stars"));
        Game.Run("wait 1");
        Assert.Equal(5, Saving.GetValue("Mushrooms"));
        Assert.Contains("MushroomBonus (0.00, 1.20) \"+5\"", Game.Show());
    }

    [Fact]
    public void AnUntakenGiftIsCreditedWhenTheRoundStarts()
    {
        Game.StartMenu("GiftValue=5");
        Assert.True(Game.IsShown("Gift"));

        // The gift is never tapped, yet starting the round credits its 5 mushrooms, clears
        // GiftValue and shows no bonus label.
        Assert.DoesNotContain("[sound] Gift", Game.Play());
        Assert.Equal(5, Saving.GetValue("Mushrooms"));
        Assert.Equal(0, Gift.GiftValue);
        Assert.False(Game.IsShown("MushroomBonus"));
    }

    [Fact]
    public void TheRewardVideoAddsItsValueAndPlayWaitsForIt()
    {
        Game.StartMenu("RewardGames=2");
        Assert.Contains("RewardValue (0.00, -0.30) \"+10\"", Game.Show());

        // Play is tapped 0.2 seconds into the video. Two seconds later the state is still Main, so
        // Play waited for the video.
        string output = Game.Run("tap Reward", "wait 0.2", "tap Play", "wait 2");

        Assert.Equal(GUIController.EState.Main, GUIController.State);
        Assert.Contains("[ad] rewarded video", output);
        Assert.Contains("[sound] Reward", output);
        Assert.Equal(10, Saving.GetValue("Mushrooms"));
    }

    [Fact]
    public void TheStoreTakesNoPaymentSoAdsGoOn()
    {
        string prefs = Game.StartMenu("InterstitialGames=3");
        Assert.Contains("[ad] interstitial", Game.Run("tap Play", "wait 1.2"));

        Assert.Contains("[store] purchase no_ads: not paid", Game.Run("tap NoAds", "wait 0.2"));
        Assert.Contains("[store] restore: nothing owned", Game.Run("tap Restore", "wait 0.2"));
        Assert.True(Game.IsShown("NoAds"));
        Assert.Contains("[ad] cross-promotion", Game.Start(prefs) + Game.Run("wait 0.1"));
    }

    [Fact]
    public void BoughtNoAdsHidesThePurchaseButtonsAndStopsTheAds()
    {
        string prefs = Game.StartMenu("InterstitialGames=3");
        // From here every purchase succeeds, so the NoAds tap buys no_ads.
        Store.Instance = new PaidStore();
        Game.Run("tap Play", "wait 1.2", "tap NoAds", "wait 0.2");
        Assert.False(Game.IsShown("NoAds"));
        Assert.False(Game.IsShown("Restore"));
        // An interstitial is due again.
        Saving.SetValue("InterstitialGames", 3);

        Assert.DoesNotContain("[ad]", Game.Start(prefs) + Game.Run("wait 2", "tap Play", "wait 1.2"));
        Assert.False(Game.IsShown("NoAds"));
    }

    [Fact]
    public void TheRateQuestionComesOnceAndYesOpensTheStore()
    {
        Game.StartMenu("RateGames=4");
        string output = Round();
        Assert.Contains("[dialog] Rate the game", output);
        Assert.Contains("[url] " + URLS.APP_STORE, output);

        // A second round asks nothing, so the question comes only once.
        Assert.DoesNotContain("[dialog]", Round());
    }

    [Fact]
    public void BonusesComeDueAfterTheirNumberOfRounds()
    {
        Game.StartMenu();
        // A fresh start makes the gift due at the third game over, worth 5.
        Gift.OnGameOver();
        Gift.OnGameOver();
        Assert.Equal(0, Gift.GiftValue);
        Gift.OnGameOver();
        Assert.Equal(5, Gift.GiftValue);

        AdsController.OnStartGameplay();
        Assert.False(AdsController.RewardCase());
        AdsController.OnStartGameplay();
        Assert.True(AdsController.RewardCase());
        AdsController.ResetRewardGames();
        Assert.False(AdsController.RewardCase());

        AdsController.OnGameOver();
        AdsController.OnGameOver();
        // The interstitial shows only after the third game over. The count starts again once it
        // has shown, so the next Play has no ad.
        Assert.DoesNotContain("[ad]", Game.Capture(MonoSingleton<AdsController>.Instance.OnPlayUp));
        AdsController.OnGameOver();
        Assert.Contains("[ad] interstitial", Game.Capture(MonoSingleton<AdsController>.Instance.OnPlayUp));
        Assert.DoesNotContain("[ad]", Game.Capture(MonoSingleton<AdsController>.Instance.OnPlayUp));
    }
}
