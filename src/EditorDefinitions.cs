/// <summary>
/// Declares plain enums for ad video zones, yes/no flags, camera capture size, in-app purchase
/// kinds and license check results; the license codes have explicit values 0 to 9.
/// </summary>
public enum ADCVideoZoneType { None = 0, Interstitial = 1, V4VC = 2 };
public enum AN_Bool { Yes, No };
public enum AN_CameraCaptureType { Thumbnail, FullSizePhoto }
public enum AN_InAppType: int { Consumable, NonConsumable, Subscription }
public enum AN_LicenseRequestResult : int {
    RESULT_LICENSED = 0,
    RESULT_RETRY = 1,
    RESULT_NOT_LICENSED = 2,
    ERROR_CHECK_IN_PROGRESS = 3,
    ERROR_INVALID_PACKAGE_NAME = 4,
    ERROR_INVALID_PUBLIC_KEY = 5,
    ERROR_MISSING_PERMISSION = 6,
    ERROR_NON_MATCHING_UID = 7,
    ERROR_NOT_MARKET_MANAGED = 8,
    ERROR_UNKNOWN = 9
}
