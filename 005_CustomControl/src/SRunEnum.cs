namespace CustomControl
{
    /// <summary>
    /// Run state of ccSRun and the run commands the machine windows switch on. Manual to Error are
    /// the states BoolMultiConvertEnum folds the six flags into; the rest are named by the windows.
    /// </summary>
    public enum SRunEnum
    {
        Manual,
        Auto,
        Ready,
        Running,
        Pause,
        Error,
        Run,
        Reset,
        continues,
        Normal,
        Start,
        Stop,
        Continue,
        BlueStart,
        BlueStop,
        BlueRestart,
        AutoManual,
        BackZero,
        Pass,
        RedOrGreen,
        RunOrStop
    }
}
