/*
 * Groups one work order's header, formula identity and batch progress with two lists of
 * FormulaModel rows. It also holds flags that choose whether the scale's formula follows the order
 * or the database, mark the order complete and mark a failed barrel.
 */
namespace AutoScale.Business.StationUI
{
    using System.Collections.Generic;

    public class WorkCommandModel
    {
        public string WorkOrderNo { get; set; }
        public int Batch { get; set; }
        public int CurrentBatch { get; set; }
        public string FormulaNo { get; set; }
        public string FormulaName { get; set; }
        public string ProductNo { get; set; }
        public string MaterialNo { get; set; }
        public short OrderState { get; set; }
        public bool IsJump { get; set; }
        public long Sort { get; set; }
        public long DenseRank { get; set; }
        public bool Flag { get; set; }
        /// <summary>
        /// Both lists are public fields created empty with each instance, so adding rows needs no
        /// null check unless a caller replaces them.
        /// </summary>
        public List<FormulaModel> listOutsideFormulaModels = new List<FormulaModel>();
        public List<FormulaModel> listFormulaModels = new List<FormulaModel>();

        #region //013-Y26沉降SCAda改造
        /// <summary>
        /// 更新配方秤上配方 true:以工单为主   false:以数据库为主
        /// </summary>
        public bool UpdateFormula { get; set; }
        //是否完成工单0未完成，1已完成
        public bool isComplete { get; set; }


        #region//066-Y26维度报警
        //是否是坏桶
        public bool ISFailureBarrel { get; set; }
        #endregion

        #endregion

    }
}
