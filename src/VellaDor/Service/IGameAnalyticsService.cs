namespace VellaDor.Service
{
    /// <summary>
    /// An analytics provider.
    /// </summary>
    public interface IGameAnalyticsService
    {
    }
}
