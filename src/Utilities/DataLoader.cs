/*
 * Reads a DataContract-serialized T back from the application's isolated storage by file name.
 * Only loading is done here: a missing file, or any exception while deserializing, yields
 * default(T), which is null for reference types.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Runtime.Serialization;

namespace MyFirstLetters.Utilities
{
    public class DataLoader<T>
    {
        
        private readonly DataContractSerializer _mySerializer;
        private IsolatedStorageFile _isoFile;

        private IsolatedStorageFile IsoFile
        {
            // Opened lazily on first use and cached for later calls.
            get { return _isoFile ?? (_isoFile = IsolatedStorageFile.GetUserStoreForApplication()); }
        }

        public DataLoader()
        {
            _mySerializer = new DataContractSerializer(typeof (T));
        }

        public T LoadData(string sourceName)
        {
            var storedData = default(T);

            if (IsoFile.FileExists(sourceName))
            {
                using (var isoStream = IsoFile.OpenFile(sourceName, FileMode.Open))
                {
                    try
                    {
                        storedData = (T) _mySerializer.ReadObject(isoStream);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return storedData;
        }
    }
}
