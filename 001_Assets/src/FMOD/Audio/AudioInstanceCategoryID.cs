using System.Collections.Generic;

namespace Quantum
{
    /// <summary>
    /// The categories the audio instances are kept in
    /// </summary>
    public static class AudioInstanceCategoryID
    {
        public static readonly HashString General = new HashString("General");
        public static readonly HashString UI = new HashString("UI");
        public static readonly HashString Announcer = new HashString("Announcer");
        public static readonly HashString CharacterVoiceOver = new HashString("CharacterVoiceOver");

        public static List<HashString> GetAllCategories()
        {
            return new List<HashString>() { General, UI, Announcer, CharacterVoiceOver };
        }

        /// <summary>
        /// A voice speaks one line at a time: in the voice categories a new sound of a source plays only over a lower priority one
        /// </summary>
        public static bool AllowsMultipleInstancesPerSource(HashString categoryID)
        {
            return categoryID.Hash != Announcer.Hash && categoryID.Hash != CharacterVoiceOver.Hash;
        }
    }
}
