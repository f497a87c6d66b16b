/*
 * Date-range report of raw material barcodes put into buckets, read through
 * B_Reports.GetBucketStockIn for the days chosen on the base form.
 */
using System;
using System.Data;

namespace AutoScale.Forms
{
    /// <summary>
    /// 原料条码入桶查询(菜单 M018, 表 t_BucketBarcode)
    /// </summary>
    public class frm_Rpt_BucketStockInRecord : frm_Rpt_DateRange
    {
        public frm_Rpt_BucketStockInRecord()
        {
            Name = "frm_Rpt_BucketStockInRecord";
            Text = "原料条码入桶查询";
        }

        protected override DataTable GetReport(DateTime From, DateTime To)
        {
            return br.GetBucketStockIn(From, To);
        }
    }
}
