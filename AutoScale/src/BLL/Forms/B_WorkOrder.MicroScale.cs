using System;
using System.Data;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    public partial class B_WorkOrder
    {
        /// <summary>
        /// The order's feed parameters (as GetWorkOrderUpdateParameter(WorkOrderNo)) of one bin, or of all when
        /// ChannelNo is null (ElmeRen/Melvirix SwitchScale.UpdateFormulaDetail).
        /// </summary>
        public DataSet GetWorkOrderUpdateParameter(string WorkOrderNo, string ChannelNo)
        {
            DataSet ds = GetWorkOrderUpdateParameter(WorkOrderNo);
            if (ChannelNo != null)
            {
                foreach (DataRow r in ds.Tables[0].Select("ChannelNo<>'" + ChannelNo.Replace("'", "''") + "'")) r.Delete();
                ds.Tables[0].AcceptChanges();
            }
            return ds;
        }
    }
}
