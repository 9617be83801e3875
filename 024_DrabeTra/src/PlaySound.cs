using CysabexStudioClass.Sound;

namespace DrabeTra
{
    /// <summary>
    /// 播放提示音（wav文件）
    /// </summary>
    public class PlaySound
    {
        public static void Play(string fileName)
        {
            new CysabexSoundPlay().playMusic(fileName);
        }
    }
}
