/*
 * Stores and reads the per-batch weighing records in t_WeighingRecord. AddWeighingRecord takes the
 * work order, batch and barcode from the batch model, and each row's channel, material and weights
 * from its list items. AddRecords inserts each list, flagging outside rows with IsOutside 1.
 * GetWorkOrderWeighingRecord reads a whole work order back in batch order, with scale rows before
 * outside rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using AutoScale.Model;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 称量记录(表 t_WeighingRecord: 一工单一批次一通道一笔, 重量 kg; IsOutside 1 为桶外/手工磅的原料)
    /// </summary>
    public partial class B_WeighingRecord
    {
        /// <summary>
        /// 记下一批次的称量记录: 秤的记录, IsOutside 为 true 时连同手工磅(桶外)的记录; 工单号、批次、条码取自批次完成条码
        /// </summary>
        public bool AddWeighingRecord(WorkOrderCompletionBarcodeModel model, bool IsOutside = false)
        {
            DB db = new DB();
            // One timestamp for the whole batch, so scale and outside rows share WeighingTime.
            DateTime now = DateTime.Now;
            // Scale rows are written first with IsOutside 0.
            AddRecords(db, model, model.listWeighingRecordModels, 0, now);
            // The outside list is written only when asked. When IsOutside is false it is ignored
            // even if it is filled.
            if (IsOutside)
                AddRecords(db, model, model.listOutsideWeighingRecordModels, 1, now);
            // Always true; insert errors surface as exceptions, not as false.
            return true;
        }

        /// <summary>
        /// Writes one row per item. Header values come from model and row values from each item.
        /// outside is stored as given (0 or 1).
        /// </summary>
        static void AddRecords(DB db, WorkOrderCompletionBarcodeModel model, List<WeighingRecordModel> list, int outside, DateTime now)
        {
            // A null list writes nothing. An empty list also writes nothing.
            if (list == null)
                return;
            foreach (WeighingRecordModel m in list)
            {
                db.ExecuteNonQuery("insert into [t_WeighingRecord]([WorkOrderNo],[Batch],[ChannelNo],[ChannelNo_Sort],[MaterialNo],[MaterialName],[SetValue],[WeighingValue],[IsError],[IsOutside],[Barcode],[WeighingTime]) "
                    + "values(@WorkOrderNo,@Batch,@ChannelNo,@ChannelNo_Sort,@MaterialNo,@MaterialName,@SetValue,@WeighingValue,@IsError,@IsOutside,@Barcode,@WeighingTime)",
                    db.CreateParameter("@WorkOrderNo", model.WorkOrderNo), db.CreateParameter("@Batch", model.Batch), db.CreateParameter("@ChannelNo", m.ChannelNo),
                    db.CreateParameter("@ChannelNo_Sort", m.ChannelNo_Sort), db.CreateParameter("@MaterialNo", m.MaterialNo), db.CreateParameter("@MaterialName", m.MaterialName),
                    db.CreateParameter("@SetValue", m.SetValue), db.CreateParameter("@WeighingValue", m.WeighingValue), db.CreateParameter("@IsError", m.IsError),
                    db.CreateParameter("@IsOutside", outside), db.CreateParameter("@Barcode", model.Barcode), db.CreateParameter("@WeighingTime", now));
            }
        }

        /// <summary>
        /// 一工单的全部称量记录(完工明细导出用), 按批次与投料顺序
        /// </summary>
        public DataSet GetWorkOrderWeighingRecord(WorkOrderCompletionBarcodeModel model)
        {
            // Only WorkOrderNo is read from the model.
            DB db = new DB();
            DataSet ds = new DataSet();
            // Sorting by Batch, then IsOutside, then ChannelNo_Sort lists each batch's scale rows
            // in feed order, followed by its manual rows.
            ds.Tables.Add(db.ExecuteDataTable("select [WorkOrderNo],[Batch],[ChannelNo],[MaterialNo],[MaterialName],[SetValue],[WeighingValue],[IsError],[IsOutside],[Barcode],[WeighingTime] from [t_WeighingRecord] "
                + "where [WorkOrderNo]=@WorkOrderNo order by [Batch],[IsOutside],[ChannelNo_Sort]", db.CreateParameter("@WorkOrderNo", model.WorkOrderNo)));
            return ds;
        }
    }
}
