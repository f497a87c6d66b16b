using System;
using System.Data;

namespace AutoScale.Forms
{
    /// <summary>
    /// 自动校秤记录(菜单 M058, 表 t_AutoCheckScaleRecord)
    /// </summary>
    public class frm_Rpt_AutoCheckScaleRecord : frm_Rpt_DateRange
    {
        public frm_Rpt_AutoCheckScaleRecord()
        {
            Name = "frm_Rpt_AutoCheckScaleRecord";
            Text = "自动校秤记录";
        }

        protected override DataTable GetReport(DateTime From, DateTime To)
        {
            return br.GetAutoCheckScale(From, To);
        }
    }
}
