/*
 * Wraps Google Play Games sign-in and leaderboard calls behind Unity's Social API. Authenticate
 * checks the in-progress flag, and GPAuthenticate also skips if the user is already signed in. It
 * then configures and activates the Play Games platform, sets the flag and clears it in the
 * sign-in callback.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public static class SocialController
{
	// Leaderboards 
	private const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";
	/// <summary>
	/// Returns at once while a sign-in is still pending.
	/// </summary>
	public static void Authenticate()
	{
		if (Authenticating) {
			return;
		}
		GPAuthenticate();
	}
	
	#region GOOGLE PLAY

	private static bool mAuthenticating = false;

	public static void GPAuthenticate()
	{
		// Logs and returns, so each configuration and sign-in runs at most once at a time.
		if (Authenticated || mAuthenticating)
		{
			Debug.LogWarning("Ignoring repeated call to Authenticate().");
			return;
		}

		// Enable debugging output (recommended) 
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.Activate();

		((PlayGamesPlatform)Social.Active).SetDefaultLeaderboardForUI(LEADERBOARD_ID);
		// Set before the request, so calls during the sign-in are ignored until the callback
		// clears it.
		mAuthenticating = true;

		Social.localUser.Authenticate((bool success) => {
			mAuthenticating = false;

			if (success)
			{
				Debug.Log("Login successful!");
			}
			else
			{
				Debug.LogWarning("Failed to sign in with Google Play Games.");
			}
		});
	}

	public static bool Authenticating
	{
		get
		{
			return mAuthenticating;
		}
	}

	public static bool Authenticated
	{
		get
		{
			return Social.Active.localUser.authenticated;
		}
	}

	static void ActionConnectionResultReceived(GooglePlayConnectionResult result)
	{
		if (result.IsSuccess)
		{
			Debug.Log("ActionConnectionResultReceived Connected!");
		}
		else
		{
			Debug.Log("ActionConnectionResultReceived Cnnection failed with code: " + result.code.ToString());
		}
		// Unsubscribes itself, so it handles a single connection result.
		GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
	}

	static void ProcessAuthentication(bool success)
	{
		Debug.Log("ProcessAuthentication");
	}

	public static void ShowLeaderboardUI()
	{
		Social.ShowLeaderboardUI();
	}

	/// <summary>
	/// Uses the fixed leaderboard id and ignores whether the report succeeded.
	/// </summary>
	public static void ReportScore(long score)
	{
		Social.ReportScore(score, LEADERBOARD_ID, (bool success) => {
		});
	}

	#endregion
}
