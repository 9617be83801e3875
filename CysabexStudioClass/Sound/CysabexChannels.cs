using System;

namespace CysabexStudioClass.Sound
{
    /// <summary>
    /// 声道数
    /// </summary>
    public enum CysabexChannels
    {
        Mono = 1
    }
}
