/*
 * Holds one learnable item: its text, its position, an optional recording and the brush for its
 * text, raising change notifications through ModelBase so bound views refresh.
 */
using System.Windows.Media;

namespace MyFirstLetters.Model
{
    public class LearnItem : ModelBase
    {
        private RecordingDetails _recording;
        private SolidColorBrush _textColor;

        /// <summary>
        /// Text and Index are plain properties and raise no change notification.
        /// </summary>
        public string Text { get; set; }
        public int Index { get; set; }

        public RecordingDetails Recording
        {
            get
            {
                return _recording;
            }
            set
            {
                _recording = value;
                // Announces HasRecording because its value is derived from this field.
                NotifyPropertyChanged("HasRecording");
            }
        }
        
        /// <summary>
        /// True exactly when a recording is attached.
        /// </summary>
        public bool HasRecording
        {
            get { return Recording != null; }
        }

        public SolidColorBrush TextColor
        {
            get
            {
                return _textColor;
            }
            set
            {
                _textColor = value;
                NotifyPropertyChanged("TextColor");
            }
        }
    }
}
