using System;
using System.Diagnostics;
using System.Threading;
using Stubs;

namespace CysabexStudioClass.Sound
{
    /// <summary>
    /// 录音（声卡输入）：每录满一个缓冲区触发一次 OnSoundRecord
    /// </summary>
    public class CysabexSoundOutput
    {
        public delegate void OnSoundRecordEventArgsHandler(object sender, byte[] data);

        /// <summary>
        /// 录满一个缓冲区，参数为该缓冲区的 PCM 数据
        /// </summary>
        public event OnSoundRecordEventArgsHandler OnSoundRecord;

        private readonly int _SamplesPerSec;
        private readonly int _Bits;
        private readonly int _Channels;
        private readonly byte[][] _Buffers;
        private Thread _RecordThread;
        private volatile bool _Recording;

        public CysabexSoundOutput(CysabexSecond second, CysabexBits bits, CysabexChannels channels, int bufferSize, int bufferCount)
        {
            _SamplesPerSec = (int)second;
            _Bits = (int)bits;
            _Channels = (int)channels;
            _Buffers = new byte[bufferCount][];
            for (int i = 0; i < bufferCount; i++)
            {
                _Buffers[i] = new byte[bufferSize];
            }
        }

        /// <summary>
        /// 开始录音
        /// </summary>
        public void Start()
        {
            if (_Recording)
            {
                return;
            }
            _Recording = true;
            _RecordThread = new Thread(RecordLoop);
            _RecordThread.IsBackground = true;
            _RecordThread.Start();
        }

        /// <summary>
        /// 停止录音
        /// </summary>
        public void Stop()
        {
            _Recording = false;
            Thread t = _RecordThread;
            if (t != null && t != Thread.CurrentThread)
            {
                t.Join(2000);
            }
            _RecordThread = null;
        }

        private void RecordLoop()
        {
            long sampleIndex = 0;
            long bytesRecorded = 0;
            int bytesPerSec = _SamplesPerSec * _Bits / 8 * _Channels;
            int next = 0;
            Stopwatch clock = Stopwatch.StartNew();
            while (_Recording)
            {
                byte[] buffer = _Buffers[next];
                next = (next + 1) % _Buffers.Length;
                SoundCard.Record(buffer, _SamplesPerSec, _Bits, _Channels, ref sampleIndex);

                // 缓冲区按实际时长录满
                bytesRecorded += buffer.Length;
                long wait = bytesRecorded * 1000 / bytesPerSec - clock.ElapsedMilliseconds;
                if (wait > 0)
                {
                    Thread.Sleep((int)wait);
                }
                if (!_Recording)
                {
                    break;
                }
                OnSoundRecordEventArgsHandler handler = OnSoundRecord;
                if (handler != null)
                {
                    handler(this, (byte[])buffer.Clone());
                }
            }
        }
    }
}
