namespace SelnoRex
{
    /// <summary>
    /// 语音面板文字的语言编号。语言文件中没有这些文字（编号未定），取 -1 时 SetControlText 保留设计时的中文。
    /// </summary>
    public static class CysabexLanguage_Server
    {
        public static class Language_Value
        {
            public const int SelnoRex_VoiceControl_Lab2 = -1;
            public const int SelnoRex_VoiceControl_Btn1 = -1;
            public const int SelnoRex_VoiceControl_Btn4 = -1;
        }
    }

    public static class CysabexLanguage_Value
    {
        public static class CysabexLanguage_Client_Value
        {
            public const int SelnoRex_VoiceControl_Btn2 = -1;
            public const int SelnoRex_VoiceControl_Btn3 = -1;
            public const int SelnoRex_VoiceControl_Lab3 = -1;
            public const int SelnoRex_VoiceControl_Lab4 = -1;
            public const int SelnoRex_VoiceControl_Ck1 = -1;
        }
    }
}
