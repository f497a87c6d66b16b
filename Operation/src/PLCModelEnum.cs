/*
 * Lists the supported PLC models, numbered from 0 through 2.
 */
namespace Operation
{
    /// <summary>
    /// PLC型号
    /// </summary>
    public enum PLCModelEnum
    {
        Fatek = 0,
        Melvirix_Fx3u = 1,
        Melvirix_Q = 2
    }
}
