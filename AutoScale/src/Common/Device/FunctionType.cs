namespace Common.Device
{
    /// <summary>
    /// Values of Mtd.FunctionType (App.config "FunctionType") that the code names; 三合一 (three in one, with
    /// MachineType 99) is the machine whose reports show kg.
    /// </summary>
    public static class FunctionType
    {
        public const int 三合一 = 3;
    }
}
