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
            get { return _isoFile ?? (_isoFile = IsolatedStorageFile.GetUserStoreForApplication()); }
        }

        public DataLoader()
        {
            _mySerializer = new DataContractSerializer(typeof (T));
        }

        public T LoadData(string sourceName)
        {
            var storedSettings = default(T);

            var path = sourceName;

            if (IsoFile.FileExists(path))
            {
                using (var isoStream = IsoFile.OpenFile(path, FileMode.Open))
                {
                    try
                    {
                        storedSettings = (T) _mySerializer.ReadObject(isoStream);
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
            return storedSettings;
        }
    }
}
