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
}
