using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using Stubs;

namespace CysabexStudioClass.Sound
{
    /// <summary>
    /// 波形放音：轮流用 fillProc 填充各缓冲区并送到声卡，直到 Dispose
    /// </summary>
    public class WaveOutPlayer : IDisposable
    {
        private readonly WaveFormat _Format;
        private readonly int _BufferSize;
        private readonly IntPtr[] _Buffers;
        private readonly BufferFillEventHandler _FillProc;
        private readonly Thread _PlayThread;
        private volatile bool _Finished;

        /// <param name="device">设备号，-1 为默认设备</param>
        public WaveOutPlayer(int device, WaveFormat format, int bufferSize, int bufferCount, BufferFillEventHandler fillProc)
        {
            _Format = format;
            _BufferSize = bufferSize;
            _FillProc = fillProc;
            _Buffers = new IntPtr[bufferCount];
            for (int i = 0; i < bufferCount; i++)
            {
                _Buffers[i] = Marshal.AllocHGlobal(bufferSize);
            }
            _PlayThread = new Thread(PlayLoop);
            _PlayThread.IsBackground = true;
            _PlayThread.Start();
        }

        private void PlayLoop()
        {
            byte[] samples = new byte[_BufferSize];
            long bytesPlayed = 0;
            int next = 0;
            Stopwatch clock = Stopwatch.StartNew();
            while (!_Finished)
            {
                IntPtr buffer = _Buffers[next];
                next = (next + 1) % _Buffers.Length;
                _FillProc(buffer, _BufferSize);
                Marshal.Copy(buffer, samples, 0, _BufferSize);
                SoundCard.Play(samples, _BufferSize);

                // 一个缓冲区按实际时长播完
                bytesPlayed += _BufferSize;
                long wait = bytesPlayed * 1000 / _Format.nAvgBytesPerSec - clock.ElapsedMilliseconds;
                if (wait > 0)
                {
                    Thread.Sleep((int)wait);
                }
            }
        }

        public void Dispose()
        {
            if (_Finished)
            {
                return;
            }
            _Finished = true;
            if (_PlayThread.Join(2000))
            {
                foreach (IntPtr buffer in _Buffers)
                {
                    Marshal.FreeHGlobal(buffer);
                }
            }
        }
    }
}
