using System;

namespace CysabexStudioClass.Sound
{
    /// <summary>
    /// 采样率（每秒采样数）
    /// </summary>
    public enum CysabexSecond
    {
        SampleRate11025 = 11025
    }
}
