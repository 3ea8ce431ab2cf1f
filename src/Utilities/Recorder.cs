/*
 * Records from the default microphone into memory, saves the audio as a WAV file in isolated
 * storage once stopped, and plays such files back. Start attaches to the microphone on first use
 * and begins buffering. Stop only raises a flag. The next BufferReady callback then writes the
 * last buffer, stops the microphone, saves the file, fills in FilePath, clears IsRecording and
 * raises RecordingComplete.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using Microsoft.Xna.Framework.Audio;
using MyFirstLetters.Model;

namespace MyFirstLetters.Utilities
{
    public class Recorder
    {
        private const string TARGET_RECORDING_FOLDER_NAME = "recordings";
        private const string RECORDINGS_FILE_EXTENSION = ".wav";

        private Microphone _currentMicrophone;
        private MemoryStream _currentRecordingStream;
        /// <summary>
        /// Sized to hold exactly one microphone buffer duration, so each BufferReady read fills it.
        /// </summary>
        private byte[] _audioBuffer;
        private bool _stopRequested;
        private int _sampleRate;
        private SoundEffectInstance _currentSound;

        private RecordingDetails _recordingDetails;
        private string _fileName;

        public bool IsRecording { get; set; }

        public RecordingDetails Start(string fileName)
        {
            _fileName = fileName;
            _recordingDetails = new RecordingDetails {Title = _fileName + "_Recording", IsNew = true};

            // The microphone is hooked only once; later recordings reuse the handler, buffer and
            // sample rate.
            if (_currentMicrophone == null)
            {
                _currentMicrophone = Microphone.Default;
                _currentMicrophone.BufferReady += CurrentMicrophoneBufferReady;
                _audioBuffer = new byte[_currentMicrophone.GetSampleSizeInBytes(_currentMicrophone.BufferDuration)];
                _sampleRate = _currentMicrophone.SampleRate;
            }

            _stopRequested = false;
            // Each recording gets a new stream, which starts at 1 MB and grows as needed.
            _currentRecordingStream = new MemoryStream(1024 * 1024);
            IsRecording = true;
            _currentMicrophone.Start();
            
            // FilePath is still unset here; it is assigned when the file is written after Stop.
            return _recordingDetails;
        }

        private void CurrentMicrophoneBufferReady(object sender, EventArgs e)
        {
            _currentMicrophone.GetData(_audioBuffer);
            _currentRecordingStream.Write(_audioBuffer, 0, _audioBuffer.Length);

            if (_stopRequested)
            {
                _currentMicrophone.Stop();

                var storageFile = IsolatedStorageFile.GetUserStoreForApplication();
                // FilePath is set inside the CreateFile call, so fileName "A" gives
                // recordings/A.wav.
                using (var outputStream = storageFile.CreateFile(_recordingDetails.FilePath = TARGET_RECORDING_FOLDER_NAME + "/" + _fileName + RECORDINGS_FILE_EXTENSION))
                {
                    // The header goes before the samples and is built from the recorded byte count
                    // and the microphone's sample rate.
                    WaveHeaderWriter.WriteHeader(outputStream, (int)_currentRecordingStream.Length, 1, _sampleRate);

                    // GetBuffer returns the whole backing array, which can be longer than the
                    // data, so only Length bytes are written.
                    var audioBuffer = _currentRecordingStream.GetBuffer();
                    outputStream.Write(audioBuffer, 0, (int)_currentRecordingStream.Length);
                    outputStream.Flush();
                    outputStream.Close();
                }

                IsRecording = false;
                OnRecordingComplete(null);
            }
        }

        public void Stop()
        {
            _stopRequested = true;
        }

        public void Play(RecordingDetails recordingDetails)
        {
            // Any sound still playing is stopped first, so tapped recordings never overlap.
            if (_currentSound != null)
            {
                _currentSound.Stop();
                _currentSound = null;
            }

            var storageFile = IsolatedStorageFile.GetUserStoreForApplication();
            // Null details or a missing file leaves silence.
            if (recordingDetails != null && storageFile.FileExists(recordingDetails.FilePath))
            {
                using (var recordingStream = storageFile.OpenFile(recordingDetails.FilePath, FileMode.Open))
                {
                    // FromStream reads the whole file, so the stream can close before playback.
                    var sound = SoundEffect.FromStream(recordingStream);
                    recordingStream.Close();
                    _currentSound = sound.CreateInstance();

                    _currentSound.Play();
                }
            }
        }

        public event EventHandler RecordingComplete;

        public void OnRecordingComplete(EventArgs e)
        {
            EventHandler handler = RecordingComplete;
            if (handler != null) handler(this, e);
        }
    }
}
