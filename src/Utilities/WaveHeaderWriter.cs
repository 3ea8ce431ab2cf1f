/*
 * Writes the 44-byte RIFF/WAVE header of 16-bit PCM audio, so that the samples written after it
 * open as a normal WAV file.
 */
using System.IO;
using System.Text;

namespace MyFirstLetters.Utilities
{
    public static class WaveHeaderWriter
    {
        private const int BITS_PER_SAMPLE = 16;
        private const int FORMAT_CHUNK_SIZE = 16;
        private const short PCM_FORMAT = 1;

        public static void WriteHeader(Stream stream, int dataLength, int channels, int sampleRate)
        {
            var blockAlign = channels * BITS_PER_SAMPLE / 8;

            // The writer is not disposed, since that would close the caller's stream.
            var writer = new BinaryWriter(stream);
            writer.Write(Encoding.UTF8.GetBytes("RIFF"));
            writer.Write(36 + dataLength);
            writer.Write(Encoding.UTF8.GetBytes("WAVE"));
            writer.Write(Encoding.UTF8.GetBytes("fmt "));
            writer.Write(FORMAT_CHUNK_SIZE);
            writer.Write(PCM_FORMAT);
            writer.Write((short)channels);
            writer.Write(sampleRate);
            writer.Write(sampleRate * blockAlign);
            writer.Write((short)blockAlign);
            writer.Write((short)BITS_PER_SAMPLE);
            writer.Write(Encoding.UTF8.GetBytes("data"));
            writer.Write(dataLength);
            writer.Flush();
        }
    }
}
