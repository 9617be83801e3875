namespace SelnoRex
{
    public class NetDataItemClass
    {
        public int head_RecvLength = 0;
        public byte[] head_byte = new byte[4];
        public byte[] detail_byte = null;
        public int detail_RecvLength = 0;
    }    
}
