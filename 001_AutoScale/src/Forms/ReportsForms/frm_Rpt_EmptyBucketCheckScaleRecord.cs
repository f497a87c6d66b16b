using System;
using System.Data;

namespace AutoScale.Forms
{
    /// <summary>
    /// 空桶校秤记录(菜单 M054, 表 t_ScaleCheck)
    /// </summary>
    public class frm_Rpt_EmptyBucketCheckScaleRecord : frm_Rpt_DateRange
    {
        public frm_Rpt_EmptyBucketCheckScaleRecord()
        {
            Name = "frm_Rpt_EmptyBucketCheckScaleRecord";
            Text = "空桶校秤记录";
        }

        protected override DataTable GetReport(DateTime From, DateTime To)
        {
            return br.GetEmptyBucketCheckScale(From, To);
        }
    }
}
