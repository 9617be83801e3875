using System;
using Stubs;

namespace CysabexStudioClass.Sound
{
    /// <summary>
    /// 音量（混音器）
    /// </summary>
    public static class CysabexSoundClass
    {
        /// <summary>
        /// 设置主音量
        /// </summary>
        public static void SetVolume(uint volume)
        {
            SoundCard.Volume = volume;
        }

        /// <summary>
        /// 设置波形音量
        /// </summary>
        public static void SetWaveVolume(uint volume)
        {
            SoundCard.WaveVolume = volume;
        }
    }
}
