namespace SelnoRex
{
    /// <summary>
    /// 树节点对象类型
    /// </summary>
    public enum ObjectTypeID
    {
        User = 1
    }
}
