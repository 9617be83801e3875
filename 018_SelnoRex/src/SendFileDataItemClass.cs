using System.Windows.Forms;
using System.IO;

namespace SelnoRex
{
    public class SendFileDataItemClass
    {
        public long _SendedLength = 0;
        public long _FileLengthCount = 0;
        public FileStream _FileStream;
        public byte[] _SendByte;

        public bool Create(string filepath)
        {
            Close();
            try
            {

                _FileStream = new FileStream(filepath, FileMode.Create, FileAccess.Write);
                return true;
            }
            catch
            {
            }
            return false;
        }

        public bool Open(string filepath)
        {
            Close();
            try
            {

                _FileStream = new FileStream(filepath, FileMode.Open, FileAccess.Read);
                return true;
            }
            catch
            {
            }
            return false;
        }

        public void Close()
        {
            try
            {
                if (_FileStream != null)
                {
                    _FileStream.Close();
                    _FileStream.Dispose();
                }
            }
            catch
            {
            }
        }
    }
}
