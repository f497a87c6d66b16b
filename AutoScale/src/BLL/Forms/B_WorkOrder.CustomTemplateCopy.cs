/*
 * Inserts one weighing-label row, with its values supplied as a dictionary of named parameters.
 * Each entry becomes one DB parameter, and the fixed insert statement consumes them by name.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    public partial class B_WorkOrder
    {
        /// <summary>
        /// 记下一批次的称量标签记录(表 t_WeighingLabelRecord): 参数为 @列名 与其值, 由 CustomTemplateCopy
        /// 的 AddWeighingRecord / AddRealTimeWeighingRecord 给出(工单、批次、标签码与流水号、毛重净重、
        /// 桶号、作废与操作方式、机台、跳批与排序、完成时间); 枚举值按其整数记下
        /// </summary>
        public bool AddWeighingRecord(Dictionary<string, object> Value)
        {
            DB db = new DB();
            // Keys are passed straight through as parameter names, so they must carry the @ and
            // match the placeholders in the insert.
            List<DbParameter> ps = new List<DbParameter>();
            // Enum values are stored as their integer. Every other value is passed unchanged.
            foreach (KeyValuePair<string, object> kv in Value)
                ps.Add(db.CreateParameter(kv.Key, kv.Value is Enum ? (object)Convert.ToInt32(kv.Value) : kv.Value));
            // True when the insert wrote a row.
            return db.ExecuteNonQuery("insert into [t_WeighingLabelRecord]([WorkOrderNo],[FormulaNo],[Batch],[CurrentBatch],[BarcodeType],[MarkCode],[MarkCodePrintOK],"
                + "[UnitNo],[SerialNumber],[TypeSignCode],[ModifiedManualBarcode],[Gross],[Net],[BucketNo],[MarkCodeNullity],[BarcodeTypeOperate],[IsManualBarcode],"
                + "[IsManualWeigh],[IsManualOperate],[MachineNo],[IsArtificialCancel],[IsLock],[IsJump],[DenseRank],[BatchCompleteTime]) "
                + "values(@WorkOrderNo,@FormulaNo,@Batch,@CurrentBatch,@BarcodeType,@MarkCode,@MarkCodePrintOK,@UnitNo,@SerialNumber,@TypeSignCode,@ModifiedManualBarcode,"
                + "@Gross,@Net,@BucketNo,@MarkCodeNullity,@BarcodeTypeOperate,@IsManualBarcode,@IsManualWeigh,@IsManualOperate,@MachineNo,@IsArtificialCancel,"
                + "@IsLock,@IsJump,@DenseRank,@BatchCompleteTime)", ps.ToArray()) > 0;
        }
    }
}
