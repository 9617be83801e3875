using System;
using System.IO;
using Stubs;

namespace CysabexStudioClass.Sound
{
    /// <summary>
    /// 播放声音文件（mp3/wav）
    /// </summary>
    public class CysabexSoundPlay
    {
        /// <summary>
        /// 打开并播放文件，文件不存在时不做任何事
        /// </summary>
        public void playMusic(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return;
            }
            SoundCard.OpenFile(fileName);
        }

        /// <summary>
        /// 停止并关闭文件
        /// </summary>
        public void stopMusic(string fileName)
        {
            SoundCard.CloseFile(fileName);
        }
    }
}
