public enum OnlineCondition
{
    BothOnlineAndOffline,
    OnlineOnly,
    OfflineOnly
}
