/*
 * Plays a recorded voice file through a wave output player. Its state lives in static fields, so
 * only one playback exists at a time. Play disposes any previous stream and player, creates a FIFO
 * stream and a player that draws audio through Filler, then copies the whole file into the FIFO.
 * The player calls Filler for each buffer, which plays silence when too little data is left. Stop
 * disposes both objects and clears the fields.
 */
using System;
using System.IO;
using CysabexStudioClass.Sound;
using System.Runtime.InteropServices;

namespace SelnoRex
{
    /// <summary>
    /// 播放录音
    /// </summary>
    public class PlayRecord
    {
        private static FifoStream sundstream;
        private static WaveOutPlayer outplay;
        private static byte[] m_PlayBuffer;

        /// <summary>
        /// 播放录音
        /// </summary>
        /// <param name="filename"></param>
        public static void Play(string filename)
        {

            try
            {
                //判断文件是否存在
                if (!File.Exists(filename))
                {
                    return;
                }

                //初始化
                if (sundstream != null)
                {
                    sundstream.Close();
                    sundstream.Dispose();
                }
                if (outplay != null)
                {
                    outplay.Dispose();
                }

                sundstream = new FifoStream();
                sundstream.Flush();
                // Mono 16-bit PCM at 11025 Hz: block align is 16 / 8 = 2 bytes, and the average
                // rate is 2 × 11025 = 22050 bytes per second.
                WaveFormat pcmWaveFormat = new WaveFormat(11025, 16, 1);
                pcmWaveFormat.nChannels = 1;
                pcmWaveFormat.wBitsPerSample = 16;
                pcmWaveFormat.nSamplesPerSec = 11025;
                pcmWaveFormat.wFormatTag = 1;
                pcmWaveFormat.nBlockAlign = (short)(pcmWaveFormat.wBitsPerSample / 8);
                pcmWaveFormat.nAvgBytesPerSec = pcmWaveFormat.nBlockAlign * pcmWaveFormat.nSamplesPerSec;

                // Three buffers of 3072 bytes each; at 22050 bytes per second, one buffer lasts
                // about 0.14 seconds.
                outplay = new WaveOutPlayer(-1, pcmWaveFormat, 3072, 3, new BufferFillEventHandler(Filler));


                // The file is read as raw samples with no header handling, so its bytes are played
                // as PCM in the format set above.
                FileStream fs = new FileStream(filename, FileMode.OpenOrCreate, FileAccess.Read);
                byte[] bts = new byte[10240];
                // The player exists before any data is written, so early Filler calls may find the
                // stream short and play silence.
                int i = fs.Read(bts, 0, bts.Length);
                while (i > 0)
                {
                    sundstream.Write(bts, 0, i);
                    i = fs.Read(bts, 0, bts.Length);
                }

                fs.Dispose();

            }
            catch
            { 
            }
        }

        private static void Filler(IntPtr data, int size)
        {
            try
            {
                // The buffer only grows and is reused across calls.
                if (m_PlayBuffer == null || m_PlayBuffer.Length < size)
                {
                    m_PlayBuffer = new byte[size];
                }

                // Whatever data is available, up to size bytes, is read. With 1000 bytes left and
                // size 3072, those bytes play and the rest of the buffer is filled with zeros.
                int got = 0;
                if (sundstream.Length > 0)
                {
                    got = sundstream.Read(m_PlayBuffer, 0, (int)Math.Min(size, sundstream.Length));
                }
                for (int a = got; a < m_PlayBuffer.Length; a++)
                {
                    m_PlayBuffer[a] = 0;
                }

                // Exactly size bytes are copied into the player's native buffer.
                Marshal.Copy(m_PlayBuffer, 0, data, size);

            }
            catch
            {
            }
        }

        /// <summary>
        /// 停止
        /// </summary>
        public static void Stop()
        {

            try
            {
                if (sundstream != null)
                {
                    sundstream.Close();
                    sundstream.Dispose();
                }
                if (outplay != null)
                {
                    outplay.Dispose();
                }
            }
            catch
            { 
            }

            // The fields are cleared even if disposal threw, so the next Play starts fresh.
            sundstream = null;
            outplay = null;

        }
    }
}
