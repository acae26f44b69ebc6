using UnityEngine;

/// <summary>
/// After some rounds, once, asks whether to rate the game; yes opens the store page.
/// </summary>
public static class Rate
{
    private const int GAMES_FOR_RATE = 5;

    public static void OnGameOver()
    {
        int games = Saving.GetValue("RateGames") + 1;
        Saving.SetValue("RateGames", games);

        if (games == GAMES_FOR_RATE)
        {
            AndroidDialog.Show("Rate the game", "Do you enjoy it? Give it a rating!", delegate(bool yes)
            {
                if (yes)
                {
                    Application.OpenURL(URLS.APP_STORE);
                }
            });
        }
    }
}
