namespace CustomControl
{
    /// <summary>
    /// Run state of ccSRun and the run commands the machine windows switch on. Manual to Error are
    /// the states BoolMultiConvertEnum folds the six flags into; the start windows name each state by
    /// what a click on the run button does in it, so their names stand for the same values:
    /// Run/Start = Auto (standby: the licence check, then the line starts), Pause = Running (pause),
    /// continues/BackZero = Continue (paused: resume), Manual (the manual screen). In Ready and Error
    /// a click does nothing. Reset, Stop, Normal and the rest take values of their own that the
    /// converter never gives, so no click reaches their cases.
    /// </summary>
    public enum SRunEnum
    {
        Manual,
        Auto,
        Ready,
        Running,
        Continue,
        Error,
        Reset,
        Normal,
        Stop,
        BlueStart,
        BlueStop,
        BlueRestart,
        AutoManual,
        Pass,
        RedOrGreen,
        RunOrStop,
        Run = Auto,
        Start = Auto,
        Pause = Running,
        continues = Continue,
        BackZero = Continue
    }
}
