using System.Windows.Forms;

namespace MiviLix
{
    public class MiviLixStaticClass
    {
        /// <summary>
        /// 切换到中文输入法(已安装时)
        /// </summary>
        public static void SetIMEInput(object obj)
        {
            foreach (InputLanguage il in InputLanguage.InstalledInputLanguages)
            {
                if (il.Culture.Name.StartsWith("zh"))
                {
                    InputLanguage.CurrentInputLanguage = il;
                    return;
                }
            }
        }
    }
}
