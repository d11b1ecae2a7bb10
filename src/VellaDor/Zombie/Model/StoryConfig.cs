using System.Collections.Generic;
using VellaDor.Zombie.Tutorial;

namespace VellaDor.Zombie.Model
{
    /// <summary>
    /// Every story the game can show, read from the story config JSON.
    /// </summary>
    [System.Serializable]
    public class StoryConfig
    {
        public List<Story> Config;
    }

    /// <summary>
    /// One story: its name and the conversation shown one entry per tap.
    /// </summary>
    [System.Serializable]
    public class Story
    {
        public StoryName Name;
        public List<ConversationUnit> Data;
    }

    /// <summary>
    /// One line of a story: an I2 term and the character who says it, whose sprite is
    /// "character_" plus this number.
    /// </summary>
    [System.Serializable]
    public class ConversationUnit
    {
        public string Message;
        public int Character;
    }
}
