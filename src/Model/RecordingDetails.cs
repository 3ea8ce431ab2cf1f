/*
 * Describes one saved recording, with a title, details, an audio file path and a timestamp that
 * are persisted through data contract serialization. It also has runtime-only state: where its
 * data file lives, and whether it is new or has unsaved edits. Every setter raises PropertyChanged
 * only when the value actually changes, so bindings are not refreshed for values that stay the
 * same. Copy overwrites the persisted fields and the source file name from another instance,
 * raising notifications only for the properties whose values differ.
 */
using System.Runtime.Serialization;
using System;

namespace MyFirstLetters.Model
{
    [DataContractAttribute]
    public class RecordingDetails : ModelBase
    {
        private string _title;
        private string _details;
        private string _filePath;
        private DateTime _timeStamp;
        private string _sourceFileName;
        private bool _isNew;
        private bool _isDirty;

        /// <summary>
        /// Members marked DataMember are written to the data file and restored on load.
        /// </summary>
        [DataMemberAttribute]
        public string Title
        {
            get { return _title; }
            set
            {
                // The equality guard stops notification when the value is unchanged; the other
                // setters follow the same pattern.
                if (_title != value)
                {
                    _title = value;
                    NotifyPropertyChanged("Title");
                }
            }
        }

        [DataMemberAttribute]
        public string Details
        {
            get { return _details; }
            set
            {
                if (_details != value)
                {
                    _details = value;
                    NotifyPropertyChanged("Details");
                }
            }
        }
        
        /// <summary>
        /// Path of the audio file that belongs to this entry, kept apart from the path of the
        /// serialized data file.
        /// </summary>
        [DataMemberAttribute]
        public string FilePath
        {
            get { return _filePath; }
            set
            {
                if (_filePath != value)
                {
                    _filePath = value;
                    NotifyPropertyChanged("FilePath");
                }
            }
        }
        
        [DataMemberAttribute]
        public DateTime TimeStamp
        {
            get { return _timeStamp; }
            set
            {
                if (_timeStamp != value)
                {
                    _timeStamp = value;
                    NotifyPropertyChanged("TimeStamp");
                }
            }
        }

        /// <summary>
        /// Not serialized; DataHandler sets it to the store-relative data file path, such as
        /// data/x.dat, when it loads or saves the recording.
        /// </summary>
        [IgnoreDataMember]
        public string SourceFileName
        {
            get { return _sourceFileName; }
            set
            {
                if (_sourceFileName != value)
                {
                    _sourceFileName = value;
                    NotifyPropertyChanged("SourceFileName");
                }
            }
        }

        /// <summary>
        /// Runtime flag that is not persisted, so it is false again after a load.
        /// </summary>
        [IgnoreDataMember]
        public bool IsNew
        {
            get { return _isNew; }
            set
            {
                if (_isNew != value)
                {
                    _isNew = value;
                    NotifyPropertyChanged("IsNew");
                }
            }
        }

        /// <summary>
        /// Runtime flag that is not persisted, and Copy does not change it.
        /// </summary>
        [IgnoreDataMember]
        public bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                if (_isDirty != value)
                {
                    _isDirty = value;
                    NotifyPropertyChanged("IsDirty");
                }
            }
        }

        /// <summary>
        /// Assigns each property through its setter, so each one that changes raises its own
        /// notification. IsNew and IsDirty keep their current values. A null source throws.
        /// </summary>
        public void Copy(RecordingDetails source)
        {
            Details = source.Details;
            FilePath = source.FilePath;
            SourceFileName = source.SourceFileName;
            TimeStamp = source.TimeStamp;
            Title = source.Title;
        }
    }
}
