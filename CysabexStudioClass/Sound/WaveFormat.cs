using System;
using System.Runtime.InteropServices;

namespace CysabexStudioClass.Sound
{
    /// <summary>
    /// 波形格式（WAVEFORMATEX）
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class WaveFormat
    {
        public short wFormatTag;
        public short nChannels;
        public int nSamplesPerSec;
        public int nAvgBytesPerSec;
        public short nBlockAlign;
        public short wBitsPerSample;
        public short cbSize;

        /// <summary>
        /// PCM 格式
        /// </summary>
        public WaveFormat(int rate, int bits, int channels)
        {
            wFormatTag = 1;
            nChannels = (short)channels;
            nSamplesPerSec = rate;
            wBitsPerSample = (short)bits;
            cbSize = 0;
            nBlockAlign = (short)(channels * (bits / 8));
            nAvgBytesPerSec = nSamplesPerSec * nBlockAlign;
        }
    }
}
