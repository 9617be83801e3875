// Stand-in for the sound card (wave in/out, mixer, MCI file playback), used by CysabexStudioClass.Sound.
// There is no sound device here: recording fills each buffer with a generated quiet 440 Hz tone in the
// asked PCM format, playback counts the samples (PlayedBytes) and plays them to nothing, file playback only notes
// which file is open, and the mixer volumes are kept in memory.
using System;
using System.Collections.Generic;

namespace Stubs
{
    internal static class SoundCard
    {
        private const double ToneHz = 440.0;
        private const double ToneLevel = 0.1;

        private static readonly List<string> _OpenFiles = new List<string>();

        /// <summary>Master volume (mixer).</summary>
        internal static uint Volume;

        /// <summary>Wave volume (mixer).</summary>
        internal static uint WaveVolume;

        /// <summary>
        /// Records one buffer: fills it with the tone as PCM (8 or 16 bit, every channel alike).
        /// sampleIndex is the running sample count of the recording, so the tone goes on across buffers.
        /// </summary>
        internal static void Record(byte[] buffer, int samplesPerSec, int bits, int channels, ref long sampleIndex)
        {
            int bytesPerSample = bits / 8;
            int blockAlign = bytesPerSample * channels;
            for (int pos = 0; pos + blockAlign <= buffer.Length; pos += blockAlign)
            {
                double v = ToneLevel * Math.Sin(2 * Math.PI * ToneHz * sampleIndex / samplesPerSec);
                sampleIndex++;
                for (int ch = 0; ch < channels; ch++)
                {
                    int at = pos + ch * bytesPerSample;
                    if (bytesPerSample == 2)
                    {
                        short s = (short)(v * short.MaxValue);
                        buffer[at] = (byte)(s & 0xFF);
                        buffer[at + 1] = (byte)((s >> 8) & 0xFF);
                    }
                    else
                    {
                        buffer[at] = (byte)(128 + v * 127);
                    }
                }
            }
        }

        /// <summary>Bytes of PCM samples played so far.</summary>
        internal static long PlayedBytes;

        /// <summary>Plays one buffer of PCM samples: to nothing (only counts them).</summary>
        internal static void Play(byte[] samples, int count)
        {
            System.Threading.Interlocked.Add(ref PlayedBytes, count);
        }

        internal static void OpenFile(string fileName)
        {
            lock (_OpenFiles)
            {
                if (!_OpenFiles.Contains(fileName))
                {
                    _OpenFiles.Add(fileName);
                }
            }
        }

        internal static void CloseFile(string fileName)
        {
            lock (_OpenFiles)
            {
                _OpenFiles.Remove(fileName);
            }
        }
    }
}
