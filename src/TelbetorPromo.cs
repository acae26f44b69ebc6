/// <summary>
/// The studio's cross-promotion, asked of the ad network and shown at start.
/// </summary>
public static class TelbetorPromo
{
    private const string PROMO_ZONE = "cross-promotion";

    public static void RequestTelbetorPromo()
    {
        if (Ads.IsReady(PROMO_ZONE))
        {
            Ads.Show(PROMO_ZONE);
        }
    }
}
