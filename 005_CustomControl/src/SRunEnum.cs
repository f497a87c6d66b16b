namespace CustomControl
{
    /// <summary>
    /// Run state of ccSRun and the run commands the machine windows switch on. Manual to Continue are
    /// the states BoolMultiConvertEnum folds the six flags into (Continue: paused, a click resumes);
    /// the start windows name each state by what a click on the run button does in it, so their
    /// names stand for the same values: Run/Start = Ready (start the line), Reset = Auto (standby:
    /// restart), Pause = Running (pause), continues/BackZero = Continue (resume), Error = Manual
    /// (the manual screen). The rest are named by the windows.
    /// </summary>
    public enum SRunEnum
    {
        Manual,
        Auto,
        Ready,
        Running,
        Continue,
        Error = Manual,
        Run = Ready,
        Start = Ready,
        Reset = Auto,
        Pause = Running,
        continues = Continue,
        BackZero = Continue,
        Normal,
        Stop,
        BlueStart,
        BlueStop,
        BlueRestart,
        AutoManual,
        Pass,
        RedOrGreen,
        RunOrStop
    }
}
