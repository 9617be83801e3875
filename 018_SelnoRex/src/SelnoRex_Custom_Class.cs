namespace SelnoRex_Custom_Class
{
    /// <summary>
    /// 定制版本标识：ClientCustomClass 以此客户编号查找定制信息；通用版本不对应任何定制客户
    /// </summary>
    public static class SelnoRex_Custom_Class
    {
        public static readonly string ID = "";
    }
}
