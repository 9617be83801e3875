using System;

namespace CysabexStudioClass
{
    /// <summary>
    /// 界面语言
    /// </summary>
    public enum _CysabexLanguage
    {
        /// <summary>
        /// 简体中文
        /// </summary>
        _ChineseSimplified = 0
    }
}
