/*
 * Date-range report of material use per material, fetched by B_Reports.GetMaterialConsumption for
 * the base form's day range.
 */
using System;
using System.Data;

namespace AutoScale.Forms
{
    /// <summary>
    /// 物料消耗查询(菜单 M019): 每物料用量合计(kg), 取自 t_WeighingRecord
    /// </summary>
    public class frm_Rpt_MaterialConsumption : frm_Rpt_DateRange
    {
        public frm_Rpt_MaterialConsumption()
        {
            Name = "frm_Rpt_MaterialConsumption";
            Text = "物料消耗查询";
        }

        protected override DataTable GetReport(DateTime From, DateTime To)
        {
            return br.GetMaterialConsumption(From, To);
        }
    }
}
