namespace RS4In4Out
{
    /// <summary>
    /// 输入点(离散输入地址)
    /// </summary>
    public enum StateID
    {
        X00, X01, X02, X03, X04, X05, X06, X07
    }

    /// <summary>
    /// 输出点(线圈地址): Y00 红灯, Y01 绿灯, Y02 3号灯, Y03 4号灯
    /// </summary>
    public enum OutputNo
    {
        Y00, Y01, Y02, Y03
    }

    /// <summary>
    /// 输出状态
    /// </summary>
    public enum WriteState
    {
        Off, On
    }
}
