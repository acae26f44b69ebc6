/// <summary>
/// Store and social link constants; APP_STORE ends the share text and FACEBOOK_BROWSER opens from
/// the Facebook skin button.
/// </summary>
public class URLS
{
    public const string APP_STORE = "https://play.google.com/store/apps/details?id=com.telbetor.hophophop";
    public const string FACEBOOK_BROWSER = "https://facebook.com/telbetorgames?fref=ts";
    public const string FACEBOOK_APP = "fb://profile/000000000000000";
    public const string TWITTER = "https://twitter.com/telbetorgames";
}
