/*
 * Feeds the inherited date-range report with barcode weighing rows. GetReport passes From and To
 * to br.GetWeighingBarcode and returns its table as is.
 */
using System;
using System.Data;

namespace AutoScale.Forms
{
    /// <summary>
    /// 称量条码查询(菜单 M014): 带条码的称量记录(t_WeighingRecord)
    /// </summary>
    public class frm_WeighingBarcode : frm_Rpt_DateRange
    {
        public frm_WeighingBarcode()
        {
            Name = "frm_WeighingBarcode";
            Text = "称量条码查询";
        }

        protected override DataTable GetReport(DateTime From, DateTime To)
        {
            return br.GetWeighingBarcode(From, To);
        }
    }
}
