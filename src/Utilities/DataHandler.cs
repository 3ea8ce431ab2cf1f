/*
 * Stores recordings and settings as serialized files in the application's isolated storage and
 * deletes them again. The constructor opens the user store and makes sure the settings, data and
 * recordings folders exist before any load or save runs. Recordings are kept as one .dat file each
 * in data, settings as settings/settings.xml, and audio as .wav files in recordings. The typed
 * loader and saver do the file serialization, and this class builds the store-relative paths it
 * passes to them.
 */
using MyFirstLetters.Model;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Linq;

namespace MyFirstLetters.Utilities
{
    public class DataHandler
    {
        /// <summary>
        /// Folder and file names are relative to the root of the isolated store.
        /// </summary>
        private const string TARGET_DATA_FOLDER_NAME = "data";
        private const string DATA_FILE_EXTENSION = ".dat";

        private const string TARGET_SETTINGS_FOLDER_NAME = "settings";
        private const string SETTINGS_FILE_NAME = "settings.xml";

        private const string TARGET_RECORDINGS_FOLDER_NAME = "recordings";
        private const string WAVE_FILE_EXTENSION = ".wav";

        private readonly DataLoader<RecordingDetails> _recordingsDataLoader;
        private readonly DataSaver<RecordingDetails> _recordingsDataSaver;

        private readonly DataLoader<Settings> _settingsDataLoader;
        private readonly DataSaver<Settings> _settingsDataSaver;

        private readonly IsolatedStorageFile _isoStore;

        public DataHandler()
        {
            _recordingsDataLoader = new DataLoader<RecordingDetails>();
            _recordingsDataSaver = new DataSaver<RecordingDetails>();

            _settingsDataLoader = new DataLoader<Settings>();
            _settingsDataSaver = new DataSaver<Settings>();

            _isoStore = IsolatedStorageFile.GetUserStoreForApplication();

            // The folders must exist before the loaders and savers touch paths inside them.
            CreateDirectories();
        }

        /// <summary>
        /// Creates each folder only if it is missing, so repeated construction does no harm.
        /// </summary>
        private void CreateDirectories()
        {
            if (!_isoStore.DirectoryExists(TARGET_SETTINGS_FOLDER_NAME))
            {
                _isoStore.CreateDirectory(TARGET_SETTINGS_FOLDER_NAME);
            }

            if (!_isoStore.DirectoryExists(TARGET_DATA_FOLDER_NAME))
            {
                _isoStore.CreateDirectory(TARGET_DATA_FOLDER_NAME);
            }

            if (!_isoStore.DirectoryExists(TARGET_RECORDINGS_FOLDER_NAME))
            {
                _isoStore.CreateDirectory(TARGET_RECORDINGS_FOLDER_NAME);
            }
        }

        /// <summary>
        /// Returns null when the data folder has no .dat files, and otherwise returns a list.
        /// Entries the loader returns as null are dropped, so the list can be shorter than the file
        /// count.
        /// </summary>
        public IEnumerable<RecordingDetails> LoadRecordings()
        {
            // GetFileNames returns bare file names, so the folder prefix is added again before
            // loading.
            var files = _isoStore.GetFileNames("data/*" + DATA_FILE_EXTENSION);
            
            return !files.Any() ? null : files.Select(item =>
                                                          {
                                                              var recordingDetails =
                                                                  _recordingsDataLoader.LoadData(string.Format("{0}/{1}", TARGET_DATA_FOLDER_NAME, item));
                                                              if (recordingDetails != null)
                                                                  recordingDetails.SourceFileName = string.Format("{0}/{1}", TARGET_DATA_FOLDER_NAME, item);
                                                              return recordingDetails;
                                                          }).Where(x => x != null).ToList();
        }

        /// <summary>
        /// Returns whatever the loader gives for settings/settings.xml.
        /// </summary>
        public Settings LoadSettings()
        {
            return _settingsDataLoader.LoadData(string.Format("{0}/{1}", TARGET_SETTINGS_FOLDER_NAME, SETTINGS_FILE_NAME));
        }

        public void SaveRecording(RecordingDetails recording, string fileName)
        {
            // The caller's name gets the folder and extension, so abc becomes data/abc.dat. The
            // path is stored on the recording so it can be deleted later.
            recording.SourceFileName = string.Format("{0}/{1}{2}", TARGET_DATA_FOLDER_NAME, fileName, DATA_FILE_EXTENSION);

            _recordingsDataSaver.SaveData(recording, recording.SourceFileName);
        }

        public void SaveSettings(Settings settings)
        {
            _settingsDataSaver.SaveData(settings, string.Format("{0}/{1}", TARGET_SETTINGS_FOLDER_NAME, SETTINGS_FILE_NAME));
        }

        /// <summary>
        /// Expects a path relative to the store root, such as data/abc.dat.
        /// </summary>
        public void DeleteFile(string fileName)
        {
            _isoStore.DeleteFile(fileName);
        }

        /// <summary>
        /// Removes every .dat data file and every .wav audio file but leaves the settings file and
        /// the three folders in place.
        /// </summary>
        public void DeleteAllData()
        {
            var recordings = _isoStore.GetFileNames("data/*" + DATA_FILE_EXTENSION);
            var waveFiles = _isoStore.GetFileNames("recordings/*" + WAVE_FILE_EXTENSION);

            foreach (var file in recordings)
            {
                DeleteFile(TARGET_DATA_FOLDER_NAME + "/" + file);
            }

            foreach (var file in waveFiles)
            {
                DeleteFile(TARGET_RECORDINGS_FOLDER_NAME + "/" + file);
            }
        }
    }
}
