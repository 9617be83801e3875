using System;

namespace CysabexStudioClass.Sound
{
    /// <summary>
    /// 采样位数
    /// </summary>
    public enum CysabexBits
    {
        Bits16 = 16
    }
}
