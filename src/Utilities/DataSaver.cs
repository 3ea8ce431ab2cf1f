/*
 * Writes any data-contract object of type T to a file in the application's isolated storage,
 * opening the store on first use and making sure the data folder exists before each save.
 */
using System;
using System.IO.IsolatedStorage;
using System.Runtime.Serialization;

namespace MyFirstLetters.Utilities
{
    public class DataSaver<T>
    {
        private const string TARGET_FOLDER_NAME = "data";

        private readonly DataContractSerializer _mySerializer;
        private IsolatedStorageFile _isoFile;

        private IsolatedStorageFile IsoFile
        {
            // The store is opened once on first access and reused for every later save.
            get { return _isoFile ?? (_isoFile = IsolatedStorageFile.GetUserStoreForApplication()); }
        }

        public DataSaver()
        {
            _mySerializer = new DataContractSerializer(typeof(T));
        }

        public void SaveData(T sourceData, string targetFileName)
        {
            if (IsoFile.DirectoryExists(TARGET_FOLDER_NAME) == false)
                IsoFile.CreateDirectory(TARGET_FOLDER_NAME);

            try
            {
                // CreateFile replaces any existing file with the same name.
                using (var fileStream = IsoFile.CreateFile(targetFileName))
                {
                    _mySerializer.WriteObject(fileStream, sourceData);
                }
            }
            catch (Exception)
            {
                // A failed write deletes the file so that no partly written data is left behind to
                // be read later.
                IsoFile.DeleteFile(targetFileName);
            }
        }
    }
}
