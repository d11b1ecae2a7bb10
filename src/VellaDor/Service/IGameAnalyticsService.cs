namespace VellaDor.Service
{
    /// <summary>
    /// An analytics provider, started with its tracking code.
    /// </summary>
    public interface IGameAnalyticsService
    {
        void Init(string trackingCode, bool production);
    }
}
