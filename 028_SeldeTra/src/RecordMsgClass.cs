/*
 * Hands each message record to a thread-pool worker so the caller returns at once, and the worker
 * writes it to the database under a shared static lock so only one save runs at a time. Errors on
 * the worker are logged, and errors while queueing are dropped.
 */
using System;

using System.Threading;

using BelreRio;

namespace SeldeTra
{
    /// <summary>
    /// 服务端保存消息类
    /// </summary>
    public class RecordMsgClass
    {

        private struct TempData
        {
            public SelnoRex_Msg_Sturct sns;
            public byte[] bytes;
        }
        private static object msglock = new object();
        public static void AddTo(SelnoRex_Msg_Sturct sns, byte[] bytes)
        {
            try
            {
                ThreadPool.QueueUserWorkItem(RecordMsg, new TempData() { sns = sns, bytes = bytes });
            }
            catch { }
        }

        private static void RecordMsg(object obj)
        {
            try
            {
                TempData td = (TempData)obj;

                lock (msglock)
                {
                    // The record id is the 32-digit "N" form of a new Guid with its first 10
                    // characters cut off, which leaves 22 hex characters. The receiver is
                    // ToUserNo, the sender is UserNo, and the last argument is always 0.
                    IxvaVio.SeldeTra_DataBase_Class.ServerSaveWatchMsgToDatabase(Guid.NewGuid().ToString("N").Substring(10), td.sns.ToUserNo, td.sns.UserNo, td.bytes, 0);
                }

            }
            catch (Exception ex)
            {
                IxvaVio.IxvaVio.Write_LogFile("RecordMsg:" + ex.ToString());
            }
        }
    }
}
