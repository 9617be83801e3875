namespace CysabexStudioClass.Data
{
    /// <summary>
    /// SQL 文本工具
    /// </summary>
    public static class SQLTool
    {
        /// <summary>
        /// 转义放在 '...' 中的 SQL 字符串值（单引号变为两个单引号），引号由调用方添加
        /// </summary>
        public static string GetDataStr(string str)
        {
            if (str == null)
            {
                return "";
            }
            return str.Replace("'", "''");
        }
    }
}
