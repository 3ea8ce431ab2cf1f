/*
 * User preferences marked for DataContract serialization, so every DataMember property is read
 * back when settings are loaded from storage.
 */
using System.Runtime.Serialization;

namespace MyFirstLetters.Model
{
    [DataContract]
    public class Settings
    {
        [DataMember]
        public bool Randomize { get; set; }

        [DataMember]
        public bool AutoSlide { get; set; }

        [DataMember]
        public bool LockRecordings { get; set; }

        /// <summary>
        /// Whole seconds between auto-slides; multiplied by 1000 before the slide thread sleeps.
        /// </summary>
        [DataMember]
        public int SlideDelay { get; set; }

        [DataMember]
        public int NumberOfLettersToDisplay { get; set; }

        [DataMember]
        public bool DoubleTapForSettings { get; set; }

        [DataMember]
        public Language Language { get; set; }
    }
}
