/// <summary>
/// Every few finished rounds a gift of mushrooms waits in the main menu; one left untaken is
/// credited when the next round starts.
/// </summary>
public static class Gift
{
    private const int GAMES_FOR_GIFT = 3;
    private const int GIFT_VALUE = 5;

    public static int GiftValue
    {
        get { return Saving.GetValue("GiftValue"); }
        private set { Saving.SetValue("GiftValue", value); }
    }

    public static void OnGameOver()
    {
        int games = Saving.GetValue("GiftGames") + 1;

        if (games >= GAMES_FOR_GIFT)
        {
            GiftValue = GIFT_VALUE;
            games = 0;
        }

        Saving.SetValue("GiftGames", games);
    }

    public static void OnStartGameplay()
    {
        if (GiftValue > 0)
        {
            ConsumeGift(false);
        }
    }

    public static void ConsumeGift(bool byUser)
    {
        int value = GiftValue;
        GiftValue = 0;
        MonoSingleton<GUIController>.Instance.IncreaseValue(GUIController.EGUI.Mushroom, value);
        MonoSingleton<GUIController>.Instance.OnConsumeGift(byUser, value);
    }
}
