namespace VellaDor.Zombie.Service
{
    /// <summary>
    /// One logged player action, sent to the server's action log as JSON with these field names.
    /// </summary>
    public class LogActionData
    {
        public string eventDescription;
        public long timestamp;
        public string eventValue;
        public string eventCatergory;
        public string userID;
        public string deviceID;
        public string eventType;
    }
}
