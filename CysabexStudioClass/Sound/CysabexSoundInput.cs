using System;
using Stubs;

namespace CysabexStudioClass.Sound
{
    /// <summary>
    /// 放音（声卡输出）：Play 送出一段 PCM 数据
    /// </summary>
    public class CysabexSoundInput
    {
        private volatile bool _Stopped;

        public CysabexSoundInput(CysabexSecond second, CysabexBits bits, CysabexChannels channels, int bufferSize, int bufferCount)
        {
        }

        /// <summary>
        /// 播放一段 PCM 数据；停止后不再播放
        /// </summary>
        public void Play(byte[] data)
        {
            if (_Stopped || data == null)
            {
                return;
            }
            SoundCard.Play(data, data.Length);
        }

        /// <summary>
        /// 停止放音
        /// </summary>
        public void Stop()
        {
            _Stopped = true;
        }
    }
}
