/*
 * Feeds the inherited date-range report with interface log rows. GetReport hands its From and To
 * bounds straight to br.GetInterfaceLog and returns that table unchanged.
 */
using System;
using System.Data;

namespace AutoScale.Forms
{
    /// <summary>
    /// MES 接口记录(菜单 M044, 表 t_MFG_InterfaceLog)
    /// </summary>
    public class frm_MFG_InterfaceLog : frm_Rpt_DateRange
    {
        public frm_MFG_InterfaceLog()
        {
            Name = "frm_MFG_InterfaceLog";
            Text = "MES接口记录";
        }

        protected override DataTable GetReport(DateTime From, DateTime To)
        {
            return br.GetInterfaceLog(From, To);
        }
    }
}
