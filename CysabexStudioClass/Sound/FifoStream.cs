using System;
using System.Collections.Generic;
using System.IO;

namespace CysabexStudioClass.Sound
{
    /// <summary>
    /// 先进先出的字节流：Write 追加到尾部，Read 从头部取出，Length 为未读字节数
    /// </summary>
    public class FifoStream : Stream
    {
        private readonly Queue<byte[]> _Blocks = new Queue<byte[]>();
        private int _HeadOffset;
        private long _Size;

        public override bool CanRead { get { return true; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return true; } }

        public override long Length
        {
            get
            {
                lock (_Blocks)
                {
                    return _Size;
                }
            }
        }

        public override long Position
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// 清空未读数据
        /// </summary>
        public override void Flush()
        {
            lock (_Blocks)
            {
                _Blocks.Clear();
                _HeadOffset = 0;
                _Size = 0;
            }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            lock (_Blocks)
            {
                int read = 0;
                while (read < count && _Blocks.Count > 0)
                {
                    byte[] head = _Blocks.Peek();
                    int n = Math.Min(count - read, head.Length - _HeadOffset);
                    Buffer.BlockCopy(head, _HeadOffset, buffer, offset + read, n);
                    read += n;
                    _HeadOffset += n;
                    if (_HeadOffset == head.Length)
                    {
                        _Blocks.Dequeue();
                        _HeadOffset = 0;
                    }
                }
                _Size -= read;
                return read;
            }
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            if (count <= 0)
            {
                return;
            }
            byte[] block = new byte[count];
            Buffer.BlockCopy(buffer, offset, block, 0, count);
            lock (_Blocks)
            {
                _Blocks.Enqueue(block);
                _Size += count;
            }
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        protected override void Dispose(bool disposing)
        {
            Flush();
            base.Dispose(disposing);
        }
    }
}
