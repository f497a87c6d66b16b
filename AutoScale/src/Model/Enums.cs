namespace AutoScale.Model
{
    /// <summary>
    /// PLC 点位群组名(DeviceSettings.xml 的 Group Name): 交握与配方各参数下载
    /// </summary>
    public enum GroupEnumModel
    {
        Interaction,
        Formula_SetValue,
        Formula_Speed2,
        Formula_Speed3,
        Formula_Inch,
        Formula_Drop,
        Formula_Overproof
    }

    /// <summary>
    /// 批次报警类型(AlarmInformationModel.AlarmType 的值): 2 关键超差(暂停), 3 抢先响应, 5 流程称量站异常
    /// </summary>
    public enum AlarmType
    {
        Hold = 2,
        PreemptiveResponse = 3,
        FlowWeightingStationError = 5
    }
}
