/*
 * Date-range report of weighings done by hand outside the buckets; the base form handles the
 * dates, the query and the column captions.
 */
using System;
using System.Data;

namespace AutoScale.Forms
{
    /// <summary>
    /// 手工称料查询(菜单 M020): 料桶外人工称量的记录(t_WeighingRecord.IsOutside 1)
    /// </summary>
    public class frm_Rpt_ManualWeighingInquiry : frm_Rpt_DateRange
    {
        public frm_Rpt_ManualWeighingInquiry()
        {
            Name = "frm_Rpt_ManualWeighingInquiry";
            Text = "手工称料查询";
        }

        protected override DataTable GetReport(DateTime From, DateTime To)
        {
            return br.GetManualWeighing(From, To);
        }
    }
}
