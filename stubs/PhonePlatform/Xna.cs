/*
 * Stands in for the phone platform's XNA audio. The microphone gives 16-bit mono samples at a fixed
 * rate, read from the raw PCM file that MICROPHONE_INPUT names and silent where none is named or
 * the file is used up; while it is started, each FrameworkDispatcher.Update raises BufferReady
 * once a BufferDuration of samples has come in. A sound effect reads 16-bit PCM RIFF/WAVE data and
 * its instance writes one line to standard output saying what it plays.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Microsoft.Xna.Framework.Audio;

namespace Microsoft.Xna.Framework
{
    public static class FrameworkDispatcher
    {
        public static void Update()
        {
            Microphone.Default.Update();
        }
    }
}

namespace Microsoft.Xna.Framework.Audio
{
    public class Microphone
    {
        private const int SAMPLE_RATE = 16000;
        private const string INPUT_VARIABLE = "MICROPHONE_INPUT";

        private static readonly Microphone _default = new Microphone();
        private Stopwatch _started;
        private int _buffersReady;
        private Stream _input;

        private Microphone()
        {
            BufferDuration = TimeSpan.FromSeconds(1);
        }

        public static Microphone Default
        {
            get { return _default; }
        }

        /// <summary>
        /// This setter takes any value, whereas XNA's throws ArgumentOutOfRangeException outside
        /// 100 to 1000 milliseconds or off a 10-millisecond step.
        /// </summary>
        public TimeSpan BufferDuration { get; set; }

        public int SampleRate
        {
            get { return SAMPLE_RATE; }
        }

        public event EventHandler<EventArgs> BufferReady;

        public int GetSampleSizeInBytes(TimeSpan duration)
        {
            return (int)(duration.TotalSeconds * SAMPLE_RATE) * 2;
        }

        public void Start()
        {
            var inputPath = Environment.GetEnvironmentVariable(INPUT_VARIABLE);
            _input = string.IsNullOrEmpty(inputPath) ? Stream.Null : File.OpenRead(inputPath);
            _buffersReady = 0;
            _started = Stopwatch.StartNew();
        }

        public void Stop()
        {
            _started = null;
            _input.Dispose();
        }

        public int GetData(byte[] buffer)
        {
            var filled = 0;
            int read;
            while (filled < buffer.Length && (read = _input.Read(buffer, filled, buffer.Length - filled)) > 0)
                filled += read;
            Array.Clear(buffer, filled, buffer.Length - filled);
            // The full buffer length is always returned and any shortfall is zero-filled, whereas
            // XNA's GetData returns only the bytes captured so far.
            return buffer.Length;
        }

        internal void Update()
        {
            if (_started == null || _started.Elapsed.Ticks < (_buffersReady + 1) * BufferDuration.Ticks)
                return;

            _buffersReady++;
            var handler = BufferReady;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }

    public class SoundEffect
    {
        private readonly int _sampleRate;
        private readonly int _channels;
        private readonly int _dataLength;

        private SoundEffect(int sampleRate, int channels, int dataLength)
        {
            _sampleRate = sampleRate;
            _channels = channels;
            _dataLength = dataLength;
        }

        public static SoundEffect FromStream(Stream stream)
        {
            var reader = new BinaryReader(stream);
            try
            {
                var riff = ReadId(reader);
                reader.ReadInt32();
                if (riff != "RIFF" || ReadId(reader) != "WAVE")
                    throw new ArgumentException("The stream holds no RIFF/WAVE data.");

                short format = 0, channels = 0, bitsPerSample = 0;
                var sampleRate = 0;
                while (true)
                {
                    var id = ReadId(reader);
                    var size = reader.ReadInt32();
                    if (id == "data")
                    {
                        // XNA also loads 8-bit PCM, which this stub rejects.
                        if (format != 1 || bitsPerSample != 16 || channels < 1 || channels > 2)
                            throw new ArgumentException("The stream holds no 16-bit PCM mono or stereo data.");
                        if (reader.ReadBytes(size).Length < size)
                            throw new EndOfStreamException();
                        return new SoundEffect(sampleRate, channels, size);
                    }

                    var chunk = new BinaryReader(new MemoryStream(reader.ReadBytes(size)));
                    if (id == "fmt ")
                    {
                        format = chunk.ReadInt16();
                        channels = chunk.ReadInt16();
                        sampleRate = chunk.ReadInt32();
                        chunk.ReadBytes(6);
                        bitsPerSample = chunk.ReadInt16();
                    }
                }
            }
            catch (EndOfStreamException)
            {
                throw new ArgumentException("The stream ends before its wave data.");
            }
        }

        private static string ReadId(BinaryReader reader)
        {
            return Encoding.ASCII.GetString(reader.ReadBytes(4));
        }

        public SoundEffectInstance CreateInstance()
        {
            return new SoundEffectInstance(this);
        }

        internal string Describe()
        {
            return string.Format("{0} Hz, {1} channel(s), {2:0.00} seconds", _sampleRate, _channels,
                                 (double)_dataLength / (_sampleRate * _channels * 2));
        }
    }

    public class SoundEffectInstance
    {
        private readonly SoundEffect _sound;

        internal SoundEffectInstance(SoundEffect sound)
        {
            _sound = sound;
        }

        public void Play()
        {
            Console.WriteLine("Playing " + _sound.Describe());
        }

        public void Stop()
        {
            // Play only says what it plays, so nothing is left to end.
        }
    }
}
