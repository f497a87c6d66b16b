namespace Melvirix.MicroScale.Business.CustomModel
{
    /// <summary>
    /// CA级复位 初始化装载模型
    /// ResetInitLoadCompleteModel
    /// </summary>
    public class ResetInitLoadCompleteModel
    {
        /// <summary>
        /// 生产线号
        /// </summary>
        public int LineNo
        {
            // Plain get/set holder with no range check on the line number, so any int, including
            // zero or negative, is kept as given.
            get;
            set;
        }

        /// <summary>
        /// 复位标志
        /// </summary>
        public bool IsComplete
        {
            get;
            set;
        }
    }
}
