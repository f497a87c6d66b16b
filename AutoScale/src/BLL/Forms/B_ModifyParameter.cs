/*
 * Loads and saves the per-channel weighing parameters of a work order, keyed by work order number
 * and channel number. Values are stored in kilograms: the read side multiplies them by 1000 so the
 * screen sees grams, while the write side stores whatever it is given.
 */
using System.Data;
using AutoScale.Model;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 工单各溜槽(料桶)的称量参数(表 t_WorkOrderParameter, 以 kg 存)
    /// </summary>
    public class B_ModifyParameter
    {
        /// <summary>
        /// 一工单一溜槽的参数, 以 g 显示: WorkOrderNo, ChannelNo, MaterialWeight, Speed2, Speed3, Inching, DropDiff, Tolerance
        /// </summary>
        public DataTable GetWorkOrderParameters(string WorkOrderNo, int ChannelNo)
        {
            DB db = new DB();
            // Each weight column is scaled from kg to g in SQL, e.g. a stored DropDiff of 0.015
            // becomes 15; the aliases keep the original column names, so binding by name still
            // works.
            return db.ExecuteDataTable("select [WorkOrderNo],[ChannelNo],[MaterialWeight]*1000 as [MaterialWeight],[Speed2]*1000 as [Speed2],[Speed3]*1000 as [Speed3],"
                + "[Inching]*1000 as [Inching],[DropDiff]*1000 as [DropDiff],[Tolerance]*1000 as [Tolerance] from [t_WorkOrderParameter] where [WorkOrderNo]=@WorkOrderNo and [ChannelNo]=@ChannelNo",
                db.CreateParameter("@WorkOrderNo", WorkOrderNo), db.CreateParameter("@ChannelNo", ChannelNo));
        }

        /// <summary>
        /// 保存一工单一溜槽的二段速、三段速、寸动、落差、超差(kg)
        /// </summary>
        public void UpdateParameters(string WorkOrderNo, int ChannelNo, FormulaEntryParamModel para)
        {
            DB db = new DB();
            // MaterialWeight is left untouched and values are written as given, in the kg the
            // table holds. If no row matches both keys, nothing is written and no row is created.
            db.ExecuteNonQuery("update [t_WorkOrderParameter] set [Speed2]=@Speed2,[Speed3]=@Speed3,[Inching]=@Inching,[DropDiff]=@DropDiff,[Tolerance]=@Tolerance where [WorkOrderNo]=@WorkOrderNo and [ChannelNo]=@ChannelNo",
                db.CreateParameter("@Speed2", para.Speed2), db.CreateParameter("@Speed3", para.Speed3), db.CreateParameter("@Inching", para.Inching),
                db.CreateParameter("@DropDiff", para.DropDiff), db.CreateParameter("@Tolerance", para.Tolerance),
                db.CreateParameter("@WorkOrderNo", WorkOrderNo), db.CreateParameter("@ChannelNo", ChannelNo));
        }
    }
}
