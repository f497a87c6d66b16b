/*
 * Records whether the line identified by LineNo has completed.
 */
namespace ElmeRen.MicroScale.Business.CustomModel
{
    public class ResetInitLoadCompleteModel
    {
        public int LineNo { get; set; }
        public bool IsComplete { get; set; }
    }
}
