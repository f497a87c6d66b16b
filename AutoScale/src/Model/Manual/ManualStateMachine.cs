namespace AutoScale.Model.Manual
{
    /// <summary>
    /// 手自动秤站状态
    /// </summary>
    public enum ManualStateMachine
    {
        IDLE,
        Error,
        RUNNING
    }

    /// <summary>
    /// 工单状态(写入工单表; 与手工磅的工单状态同值: 2 计量中, 3 计量完成)
    /// </summary>
    public enum E_OrderState
    {
        计量中 = 2,
        计量完成 = 3
    }
}
