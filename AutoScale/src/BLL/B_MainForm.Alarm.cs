using AutoScale.BLL.Forms;
using AutoScale.Model;

namespace AutoScale.BLL
{
    /// <summary>
    /// 主界面: 报警记录
    /// </summary>
    public partial class B_MainForm
    {
        /// <summary>
        /// 记一笔主界面(条码扫描等)的报警
        /// </summary>
        public void AddAlarmLog(AlarmModel m)
        {
            new B_Alarm().AddAlarm(m);
        }
    }
}
