using System;

namespace CysabexStudioClass.Sound
{
    /// <summary>
    /// 放音缓冲区填充：向 data 写入 size 字节
    /// </summary>
    public delegate void BufferFillEventHandler(IntPtr data, int size);
}
