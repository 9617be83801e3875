namespace SelnoRex
{
    /// <summary>
    /// 界面语言（简体中文为 0）
    /// </summary>
    public enum CysabexLanguage
    {
        Chinese_CHS = 0,
        Chinese_CHT = 1,
        English = 2,
        Korea = 3,
        Other = 4
    }
}
