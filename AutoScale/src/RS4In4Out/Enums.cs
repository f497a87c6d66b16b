namespace RS4In4Out
{
    /// <summary>
    /// 输入点(离散输入地址)
    /// </summary>
    public enum StateID
    {
        X00, X01, X02, X03, X04, X05, X06, X07,
        // the older manual scales' names for the same inputs (ManualScalePCBig_Old, ManualScalePCLittle_Old), in the order
        // they list them; Correct follows Switch8 there and no input of the 8 raises it
        ConfirmBT = X00, SafetyDoor1 = X01, SafetyDoor2 = X02, Porch1 = X03, Porch2 = X04, Exit1 = X05, Exit2 = X06, LightPower = X07,
        TestSwitch = X00, Switch2 = X01, Switch3 = X02, Switch4 = X03, Switch5 = X04, Switch6 = X05, Switch7 = X06, Switch8 = X07, Correct
    }

    /// <summary>
    /// 输出点(线圈地址): Y00 红灯, Y01 绿灯, Y02 3号灯, Y03 4号灯
    /// </summary>
    public enum OutputNo
    {
        Y00, Y01, Y02, Y03,
        // the older manual scales' names (lamps 1-4)
        No1 = Y00, No2 = Y01, No3 = Y02, No4 = Y03,
        Output1 = Y00, Output2 = Y01, Output3 = Y02, Output4 = Y03
    }

    /// <summary>
    /// 输出状态
    /// </summary>
    public enum WriteState
    {
        Off, On,
        // the older manual scales' names
        Close = Off, Open = On
    }
}
