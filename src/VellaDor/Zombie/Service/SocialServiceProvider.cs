namespace VellaDor.Zombie.Service
{
    /// <summary>
    /// Injection names of the social services.
    /// </summary>
    public enum SocialServiceProvider : byte
    {
        Facebook,
        GooglePlay
    }
}
