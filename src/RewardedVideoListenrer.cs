namespace Stores
{
    /// <summary>
    /// Told when a rewarded video that AdsUtility showed has been watched to its end.
    /// </summary>
    public interface RewardedVideoListenrer
    {
        void RewardedVideoComplete();
    }
}
