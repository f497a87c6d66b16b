/*
 * Date-range report of stock adjustments; the base form runs the query, and this class only names
 * the form and picks the data.
 */
using System;
using System.Data;

namespace AutoScale.Forms
{
    /// <summary>
    /// 库存调整查询(菜单 M016, 表 t_BucketStockAdjust)
    /// </summary>
    public class frm_Rpt_BucketStockAdjust : frm_Rpt_DateRange
    {
        public frm_Rpt_BucketStockAdjust()
        {
            Name = "frm_Rpt_BucketStockAdjust";
            Text = "库存调整查询";
        }

        protected override DataTable GetReport(DateTime From, DateTime To)
        {
            return br.GetBucketStockAdjust(From, To);
        }
    }
}
