/*
 * Feeds a 24-channel weighing station with live point flags and work-order recipes, keeping shared
 * state in SystemClass.RealTimeValue_2412MS, listWorkCommandModels and qScaleSchedulingModels.
 * Point reads keyed by strings such as M0981 become the NO_Metering_1 to NO_Metering_24 flags. In
 * automatic mode SystemRun drives start-up in this order: GetFormulaDetail rebuilds
 * listWorkCommandModels from the work-order data set, with one channel entry per element of
 * strChannelNo. InitScaleQueue_ChannelNO then runs, UpdateEndQueue copies the first work command
 * into the last entry of qScaleSchedulingModels, and StartupRun and the Ready state follow.
 * UpdateFormulaDetail refreshes Drop, Inch, Overproof and speed values of the first work command,
 * and UpdateEndEmptyQueue resets the last scheduling entry to an idle state. Errors are logged to
 * the weighing log and returned as false or 1, not thrown.
 */
using AutoScale.Business.Common;
using AutoScale.Business.PropertyUI;
using AutoScale.Model;
using AutoScale.Model.ManualPC;
using Common;
using System;
using SystemClass = AutoScale.Business.Common.SystemClass;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using AutoScale.BLL;
using AutoScale.BLL.Forms;
using Melvirix;

namespace AutoScale.Business.StationUI.OnLineManual
{
    /// <summary>
    /// MicroScale_2412PCMS.xaml 的交互逻辑
    /// </summary>
    public partial class MicroScale_2412PCMS : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// 更新实时称量值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpRealTimeMeasurement_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // Any exception, including one from a null dictionary, is caught and logged here and
            // not rethrown; flags already set earlier in the loop keep their new values.
            try
            {
                // Each key is handled on its own, so a read that holds only some of the points
                // updates only those flags and leaves the others as they were.
                foreach (var item in pointValue.Keys)
                {
                    switch (item)
                    {
                        // Keys M0981 through M1000 map in order to flags 1 through 20, for example
                        // M0985 sets NO_Metering_5.
                        case "M0981":
                            // Only the exact string "1" gives true; "0", "", " 1" or "true" all
                            // give false. A null value throws on ToString and lands in the catch.
                            SystemClass.RealTimeValue_2412MS.RealTimeWeighing.NO_Metering_1 = pointValue[item].ToString() == "1" ? true : false;
                            break;
                        case "M0982":
                            SystemClass.RealTimeValue_2412MS.RealTimeWeighing.NO_Metering_2 = pointValue[item].ToString() == "1" ? true : false;
                            break;
                        case "M0983":
                            SystemClass.RealTimeValue_2412MS.RealTimeWeighing.NO_Metering_3 = pointValue[item].ToString() == "1" ? true : false;
                            break;
                        case "M0984":
                            SystemClass.RealTimeValue_2412MS.RealTimeWeighing.NO_Metering_4 = pointValue[item].ToString() == "1" ? true : false;
                            break;
                        case "M0985":
                            SystemClass.RealTimeValue_2412MS.RealTimeWeighing.NO_Metering_5 = pointValue[item].ToString() == "1" ? true : false;
                            break;
                        case "M0986":
                            SystemClass.RealTimeValue_2412MS.RealTimeWeighing.NO_Metering_6 = pointValue[item].ToString() == "1" ? true : false;
                            break;
                        case "M0987":
                            SystemClass.RealTimeValue_2412MS.RealTimeWeighing.NO_Metering_7 = pointValue[item].ToString() == "1" ? true : false;
                            break;
                        case "M0988":
                            SystemClass.RealTimeValue_2412MS.RealTimeWeighing.NO_Metering_8 = pointValue[item].ToString() == "1" ? true : false;
                            break;
                        case "M0989":
                            SystemClass.RealTimeValue_2412MS.RealTimeWeighing.NO_Metering_9 = pointValue[item].ToString() == "1" ? true : false;
                            break;
                        case "M0990":
                            SystemClass.RealTimeValue_2412MS.RealTimeWeighing.NO_Metering_10 = pointValue[item].ToString() == "1" ? true : false;
                            break;
                        case "M0991":
                            SystemClass.RealTimeValue_2412MS.RealTimeWeighing.NO_Metering_11 = pointValue[item].ToString() == "1" ? true : false;
                            break;
                        case "M0992":
                            SystemClass.RealTimeValue_2412MS.RealTimeWeighing.NO_Metering_12 = pointValue[item].ToString() == "1" ? true : false;
                            break;
                        case "M0993":
                            SystemClass.RealTimeValue_2412MS.RealTimeWeighing.NO_Metering_13 = pointValue[item].ToString() == "1" ? true : false;
                            break;
                        case "M0994":
                            SystemClass.RealTimeValue_2412MS.RealTimeWeighing.NO_Metering_14 = pointValue[item].ToString() == "1" ? true : false;
                            break;
                        case "M0995":
                            SystemClass.RealTimeValue_2412MS.RealTimeWeighing.NO_Metering_15 = pointValue[item].ToString() == "1" ? true : false;
                            break;
                        case "M0996":
                            SystemClass.RealTimeValue_2412MS.RealTimeWeighing.NO_Metering_16 = pointValue[item].ToString() == "1" ? true : false;
                            break;
                        case "M0997":
                            SystemClass.RealTimeValue_2412MS.RealTimeWeighing.NO_Metering_17 = pointValue[item].ToString() == "1" ? true : false;
                            break;
                        case "M0998":
                            SystemClass.RealTimeValue_2412MS.RealTimeWeighing.NO_Metering_18 = pointValue[item].ToString() == "1" ? true : false;
                            break;
                        case "M0999":
                            SystemClass.RealTimeValue_2412MS.RealTimeWeighing.NO_Metering_19 = pointValue[item].ToString() == "1" ? true : false;
                            break;
                        case "M1000":
                            SystemClass.RealTimeValue_2412MS.RealTimeWeighing.NO_Metering_20 = pointValue[item].ToString() == "1" ? true : false;
                            break;
                        // Flags 21 through 24 come from M1021 through M1024, so the key numbering
                        // jumps after M1000 while the flag numbering does not.
                        case "M1021":
                            SystemClass.RealTimeValue_2412MS.RealTimeWeighing.NO_Metering_21 = pointValue[item].ToString() == "1" ? true : false;
                            break;
                        case "M1022":
                            SystemClass.RealTimeValue_2412MS.RealTimeWeighing.NO_Metering_22 = pointValue[item].ToString() == "1" ? true : false;
                            break;
                        case "M1023":
                            SystemClass.RealTimeValue_2412MS.RealTimeWeighing.NO_Metering_23 = pointValue[item].ToString() == "1" ? true : false;
                            break;
                        case "M1024":
                            SystemClass.RealTimeValue_2412MS.RealTimeWeighing.NO_Metering_24 = pointValue[item].ToString() == "1" ? true : false;
                            break;
                        // Any other key, including M1001 to M1020, is ignored without logging.
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.WeighingOneLogTxt);
            }
        }
        /// <summary>
        /// 获取配方数据
        /// </summary>
        /// <returns></returns>
        private bool GetFormulaDetail()
        {
            try
            {
                // The list is cleared before the query, so each call rebuilds it from scratch; if
                // a later step throws, the list stays empty or holds only the commands built
                // before the failure, and false is returned.
                listWorkCommandModels.Clear();
                DataSet dsWorkOrder = b_WorkOrder.GetWorkOrder();
                // A null data set or one without tables skips all building, leaving the list empty
                // so the method returns false.
                if (dsWorkOrder != null && dsWorkOrder.Tables.Count > 0)
                {
                    //配方信息为创建画面所使用的配方信息
                    List<FormulaModel> ListFormulaModel = chFormulaModel.ConvertToList(dsWorkOrder.Tables[0]);
                    // WorkOrderNo, ProductNo, FormulaName, Batch, OrderState, IsJump, Sort, DenseRank, CurrentBatch  
                    List<IGrouping<FormulaGroupKey<string, string, string, int, short, bool, long, long, int>, FormulaModel>> groupingsFormulaByPerfectProduct = ListFormulaModel.GroupBy(w => new FormulaGroupKey<string, string, string, int, short, bool, long, long, int>(w.WorkOrderNo, w.ProductNo, w.FormulaName, w.Batch, w.OrderState, w.IsJump, w.Sort, w.DenseRank, w.CurrentBatch)).ToList();
                    // One work command is built per group, and rows whose nine-field keys compare
                    // equal under FormulaGroupKey share a group; GroupBy keeps groups in the order
                    // their first row appears in the table.
                    foreach (IGrouping<FormulaGroupKey<string, string, string, int, short, bool, long, long, int>, FormulaModel> itemGroupFormulaByPP in groupingsFormulaByPerfectProduct)
                    {
                        WorkCommandModel itemWorkCommandModel = new WorkCommandModel();
                        itemWorkCommandModel.listFormulaModels = new List<FormulaModel>();
                        itemWorkCommandModel.listOutsideFormulaModels = new List<FormulaModel>();
                        itemWorkCommandModel.WorkOrderNo = itemGroupFormulaByPP.Key.WorkOrderNo;
                        itemWorkCommandModel.Batch = itemGroupFormulaByPP.Key.Batch;
                        itemWorkCommandModel.ProductNo = itemGroupFormulaByPP.Key.ProductNo;
                        itemWorkCommandModel.FormulaName = itemGroupFormulaByPP.Key.FormulaName;
                        itemWorkCommandModel.OrderState = itemGroupFormulaByPP.Key.OrderState;
                        itemWorkCommandModel.IsJump = itemGroupFormulaByPP.Key.IsJump;
                        itemWorkCommandModel.DenseRank = itemGroupFormulaByPP.Key.DenseRank;
                        // Every new command starts with isComplete true and UpdateFormula false;
                        // UpdateEndQueue later copies isComplete into the scheduling entry.
                        itemWorkCommandModel.isComplete = true;
                        itemWorkCommandModel.CurrentBatch = itemGroupFormulaByPP.Key.CurrentBatch;
                        itemWorkCommandModel.UpdateFormula = false;
                        //物料信息集合
                        List<FormulaModel> ListMaterialInfor = itemGroupFormulaByPP.ToList();
                        //排序
                        for (int iData = 0; iData < strChannelNo.Length; iData++)
                        {
                            // Exactly one entry is made per element of strChannelNo, in that
                            // array's order, so listFormulaModels always has strChannelNo.Length
                            // entries.
                            FormulaModel itemFormulaModelInfor = new FormulaModel();
                            itemFormulaModelInfor.ChannelNo = strChannelNo[iData];
                            // The sort position counts from 1: the third element of strChannelNo
                            // gets ChannelNo_Sort 3.
                            itemFormulaModelInfor.ChannelNo_Sort = iData + 1;
                            //通道配方明细
                            foreach (var itemMaterialInfor in ListMaterialInfor)
                            {
                                FormulaModel itemFormularMaterialInfor = itemMaterialInfor;
                                // If no row of this group matches the channel, the entry keeps
                                // only ChannelNo and ChannelNo_Sort with other fields at their
                                // defaults; rows whose channel is not in strChannelNo never reach
                                // this list.
                                if (strChannelNo[iData] == itemFormularMaterialInfor.ChannelNo)
                                {
                                    itemFormulaModelInfor.WorkOrderNo = itemFormularMaterialInfor.WorkOrderNo;
                                    itemFormulaModelInfor.Batch = itemFormularMaterialInfor.Batch;
                                    itemFormulaModelInfor.ChannelNo = itemFormularMaterialInfor.ChannelNo;
                                    itemFormulaModelInfor.MaterialNo = itemFormularMaterialInfor.MaterialNo;
                                    itemFormulaModelInfor.MaterialName = itemFormularMaterialInfor.MaterialName;
                                    itemFormulaModelInfor.DenseRank = itemFormularMaterialInfor.DenseRank;
                                    itemFormulaModelInfor.Drop = itemFormularMaterialInfor.Drop;
                                    itemFormulaModelInfor.Flag = itemFormularMaterialInfor.Flag;
                                    itemFormulaModelInfor.Inch = itemFormularMaterialInfor.Inch;
                                    itemFormulaModelInfor.OrderState = itemFormularMaterialInfor.OrderState;
                                    itemFormulaModelInfor.Overproof = itemFormularMaterialInfor.Overproof;
                                    itemFormulaModelInfor.ProductNo = itemFormularMaterialInfor.ProductNo;
                                    itemFormulaModelInfor.SetValue = itemFormularMaterialInfor.SetValue;
                                    itemFormulaModelInfor.Sort = itemFormularMaterialInfor.Sort;
                                    itemFormulaModelInfor.Speed2 = itemFormularMaterialInfor.Speed2;
                                    itemFormulaModelInfor.Speed3 = itemFormularMaterialInfor.Speed3;
                                    // Only the first matching row is copied; later rows with the
                                    // same channel in this group are skipped.
                                    break;
                                }
                            }
                            // Unlike the rows added to listOutsideFormulaModels below, these
                            // channel entries get no OverproofUp, OverproofDown or
                            // MaterialMeteringState.
                            itemWorkCommandModel.listFormulaModels.Add(itemFormulaModelInfor);
                        }
                        //临时添加领料表中的数据
                        foreach (var item in ListMaterialInfor.Where(cn => cn.ChannelNo == "" || cn.ChannelNo == null))
                        {
                            // Rows with an empty or null ChannelNo are tied to no channel and go
                            // into listOutsideFormulaModels instead, one new entry per row in
                            // group order.
                            FormulaModel itemFormularMaterialInfor = item;
                            FormulaModel itemFormulaModelInfor = new FormulaModel();
                            itemFormulaModelInfor.WorkOrderNo = itemFormularMaterialInfor.WorkOrderNo;
                            itemFormulaModelInfor.Batch = itemFormularMaterialInfor.Batch;
                            itemFormulaModelInfor.ChannelNo = itemFormularMaterialInfor.ChannelNo;
                            itemFormulaModelInfor.MaterialNo = itemFormularMaterialInfor.MaterialNo;
                            itemFormulaModelInfor.MaterialName = itemFormularMaterialInfor.MaterialName;
                            itemFormulaModelInfor.DenseRank = itemFormularMaterialInfor.DenseRank;
                            itemFormulaModelInfor.Drop = itemFormularMaterialInfor.Drop;
                            itemFormulaModelInfor.Flag = itemFormularMaterialInfor.Flag;
                            itemFormulaModelInfor.Inch = itemFormularMaterialInfor.Inch;
                            itemFormulaModelInfor.OrderState = itemFormularMaterialInfor.OrderState;
                            itemFormulaModelInfor.Overproof = itemFormularMaterialInfor.Overproof;
                            itemFormulaModelInfor.ProductNo = itemFormularMaterialInfor.ProductNo;
                            itemFormulaModelInfor.SetValue = itemFormularMaterialInfor.SetValue;
                            itemFormulaModelInfor.Sort = itemFormularMaterialInfor.Sort;
                            itemFormulaModelInfor.Speed2 = itemFormularMaterialInfor.Speed2;
                            itemFormulaModelInfor.Speed3 = itemFormularMaterialInfor.Speed3;
                            itemFormulaModelInfor.OverproofUp = itemFormularMaterialInfor.Overproof;
                            // The lower limit mirrors Overproof around SetValue: with SetValue 100
                            // and Overproof 105, OverproofDown is 100 - (105 - 100) = 95 while
                            // OverproofUp stays 105.
                            itemFormulaModelInfor.OverproofDown = itemFormularMaterialInfor.SetValue - (itemFormularMaterialInfor.Overproof - itemFormularMaterialInfor.SetValue);
                            // Each such row starts in the Waiting metering state.
                            itemFormulaModelInfor.MaterialMeteringState = MaterialMeteringStateEnum.Waiting;
                            itemWorkCommandModel.listOutsideFormulaModels.Add(itemFormulaModelInfor);
                        }
                        // A command is added even when none of its rows matched a channel, so its
                        // listFormulaModels still holds one default entry per channel.
                        listWorkCommandModels.Add(itemWorkCommandModel);
                    }
                }
                //判断工单信息是否存在
                return listWorkCommandModels.Count > 0 ? true : false;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.WeighingOneLogTxt);
                return false;
            }
        }
        /// <summary>
        /// 更新配方数据
        /// </summary>
        /// <returns></returns>
        private bool UpdateFormulaDetail(string strWorkOrderNO)
        {
            try
            {
                // Only Drop, Inch, Overproof, Speed2 and Speed3 are refreshed from this query;
                // SetValue and the material fields keep the values loaded by GetFormulaDetail.
                DataSet dsWorkOrder = b_WorkOrder.GetWorkOrderUpdateParameter(strWorkOrderNO);
                // The result only reports whether listWorkCommandModels is non-empty, so it is
                // true even when this data set is null or no channel matches.
                if (dsWorkOrder != null && dsWorkOrder.Tables.Count > 0)
                {
                    // Only the first work command is updated, and its channel entries are matched
                    // to rows by ChannelNo.
                    if (listWorkCommandModels.Count > 0 && listWorkCommandModels[0].listFormulaModels.Count > 0)
                    {
                        foreach (FormulaModel item in listWorkCommandModels[0].listFormulaModels)
                        {
                            foreach (DataRow item1 in dsWorkOrder.Tables[0].Rows)
                            {
                                // Every row is checked for each entry, so when two rows share a
                                // channel the later row's values win.
                                if (item.ChannelNo == item1["ChannelNo"].ToString())
                                {
                                    // A DBNull cell turns into an empty string and makes
                                    // decimal.Parse throw, which the catch turns into false;
                                    // fields and entries already written before the failing cell
                                    // stay changed. Parsing uses the current culture's number
                                    // format.
                                    item.Drop = decimal.Parse(item1["Drop"].ToString());
                                    item.Inch = decimal.Parse(item1["Inch"].ToString());
                                    item.Overproof = decimal.Parse(item1["Overproof"].ToString());
                                    item.Speed2 = decimal.Parse(item1["Speed2"].ToString());
                                    item.Speed3 = decimal.Parse(item1["Speed3"].ToString());
                                }
                            }
                        }
                    }
                }
                //判断工单信息是否存在
                return listWorkCommandModels.Count > 0 ? true : false;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.WeighingOneLogTxt);
                return false;
            }
        }
        /// <summary>
        /// 完成最后一项的初始化
        /// </summary>
        /// <returns></returns>
        private bool UpdateEndQueue()
        {
            try
            {
                // All writes target the last element of qScaleSchedulingModels, reached through
                // ElementAt(Count - 1); an empty collection returns false with nothing touched.
                if (qScaleSchedulingModels.Count > 0)
                {
                    // Both lists are replaced with new empty ones before any copying, so entries
                    // from an earlier run are dropped, even when no work command is available.
                    qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).listFormulaModels = new List<FormulaModel>();
                    qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).listOutsideFormulaModels = new List<FormulaModel>();
                    if (listWorkCommandModels.Count > 0)
                    {
                        // Only the first work command is used, and its batch and work order number
                        // also become the shared current values in
                        // SystemClass.RealTimeValue_2412MS.
                        SystemClass.RealTimeValue_2412MS.CurrentBatch = listWorkCommandModels[0].CurrentBatch;
                        SystemClass.RealTimeValue_2412MS.CurrentWorkOrderNo = listWorkCommandModels[0].WorkOrderNo;
                        qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).WorkOrderNo = listWorkCommandModels[0].WorkOrderNo;
                        qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).CurrentBatch = listWorkCommandModels[0].CurrentBatch;
                        qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).ProductNo = listWorkCommandModels[0].ProductNo;
                        qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).Batch = listWorkCommandModels[0].Batch;
                        // The entry is marked as weighing, while isComplete comes from the work
                        // command, which GetFormulaDetail creates with true.
                        qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).isWeighing = true;
                        qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).isComplete = listWorkCommandModels[0].isComplete;
                        if (listWorkCommandModels[0].listOutsideFormulaModels != null)
                        {
                            foreach (var itemFormulaModel in listWorkCommandModels[0].listOutsideFormulaModels)
                            {
                                // Each material is copied into a new FormulaModel, so the
                                // scheduling entry does not share objects with
                                // listWorkCommandModels and later edits made through
                                // UpdateFormulaDetail do not reach it.
                                FormulaModel itemFM = itemFormulaModel;
                                FormulaModel itemFormulaModelInfor = new FormulaModel();
                                itemFormulaModelInfor.WorkOrderNo = itemFM.WorkOrderNo;
                                itemFormulaModelInfor.SetValue = itemFM.SetValue;
                                itemFormulaModelInfor.Speed2 = itemFM.Speed2;
                                itemFormulaModelInfor.Speed3 = itemFM.Speed3;
                                itemFormulaModelInfor.ChannelNo = itemFM.ChannelNo;
                                itemFormulaModelInfor.MaterialNo = itemFM.MaterialNo;
                                itemFormulaModelInfor.MaterialName = itemFM.MaterialName;
                                itemFormulaModelInfor.ChannelNo_Sort = itemFM.ChannelNo_Sort;
                                itemFormulaModelInfor.Inch = itemFM.Inch;
                                itemFormulaModelInfor.Overproof = itemFM.Overproof;
                                itemFormulaModelInfor.OverproofUp = itemFormulaModelInfor.Overproof;
                                // Recomputed with the same mirror rule as in GetFormulaDetail:
                                // SetValue 50 and Overproof 52 give OverproofDown 50 - (52 - 50) =
                                // 48.
                                itemFormulaModelInfor.OverproofDown = itemFormulaModelInfor.SetValue-(itemFormulaModelInfor.Overproof - itemFormulaModelInfor.SetValue);
                                itemFormulaModelInfor.Drop = itemFM.Drop;
                                qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).listOutsideFormulaModels.Add(itemFormulaModelInfor);
                            }
                        }
                        if (listWorkCommandModels[0].listFormulaModels != null)
                        {
                            foreach (var itemFormulaModel in listWorkCommandModels[0].listFormulaModels)
                            {
                                // Unlike the outside copies, these get no OverproofUp or
                                // OverproofDown; neither kind of copy carries Batch, ProductNo,
                                // Flag, Sort or DenseRank.
                                FormulaModel itemFM = itemFormulaModel;
                                FormulaModel itemFormulaModelInfor = new FormulaModel();
                                itemFormulaModelInfor.WorkOrderNo = itemFM.WorkOrderNo;
                                itemFormulaModelInfor.SetValue = itemFM.SetValue;
                                itemFormulaModelInfor.Speed2 = itemFM.Speed2;
                                itemFormulaModelInfor.Speed3 = itemFM.Speed3;
                                itemFormulaModelInfor.ChannelNo = itemFM.ChannelNo;
                                itemFormulaModelInfor.MaterialNo = itemFM.MaterialNo;
                                itemFormulaModelInfor.MaterialName = itemFM.MaterialName;
                                itemFormulaModelInfor.ChannelNo_Sort = itemFM.ChannelNo_Sort;
                                itemFormulaModelInfor.Inch = itemFM.Inch;
                                itemFormulaModelInfor.Overproof = itemFM.Overproof;
                                itemFormulaModelInfor.Drop = itemFM.Drop;
                                qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).listFormulaModels.Add(itemFormulaModelInfor);
                            }
                            // True is returned only here: the collection has an entry, a work
                            // command exists and its channel list is not null.
                            return true;
                        }
                        // Reached when the channel list is null, after the header fields and
                        // outside materials were already written to the entry.
                        return false;
                    }
                    // With no work command the last entry keeps its earlier header values but now
                    // has empty lists.
                    return false;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.WeighingOneLogTxt);
                return false;
            }
        }
        /// <summary>
        /// 完成最后一项的初始化
        /// </summary>
        /// <returns></returns>
        private bool UpdateEndEmptyQueue()
        {
            try
            {
                // The last scheduling entry is reset to an idle state with no work order;
                // CurrentBatch, ProductNo and isComplete are not touched and keep earlier values.
                if (qScaleSchedulingModels.Count > 0)
                {
                    qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).listFormulaModels = new List<FormulaModel>();
                    qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).listOutsideFormulaModels = new List<FormulaModel>();
                    qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).WorkOrderNo = "";
                    qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).Batch = 0;
                    qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).isWeighing = false;
                    // One placeholder is added per element of strChannelNo, so the entry has as
                    // many channel items as a loaded one; a null strChannelNo leaves the list
                    // empty.
                    if (strChannelNo != null)
                    {
                        foreach (var itemFormulaModel in strChannelNo)
                        {
                            FormulaModel itemFormulaModelInfor = new FormulaModel();
                            // Each placeholder gets only the channel string, stored in its
                            // WorkOrderNo field; all other fields stay at their defaults.
                            itemFormulaModelInfor.WorkOrderNo = itemFormulaModel;
                            qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).listFormulaModels.Add(itemFormulaModelInfor);
                        }
                    }
                }
                // True is also returned when the collection is empty and nothing was reset; only
                // an exception gives false.
                return true;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.WeighingOneLogTxt);
                return false;
            }
        }
        /// <summary>
        /// 系统初始化
        /// </summary>
        ///  0：操作成功
        ///  1：操作失败
        /// <returns></returns>
        public int SystemRun()
        {
            try
            {
                //不是自动状态，忽略本项
                if (runningType == RunningType.Manual)
                {
                    // In manual mode nothing is loaded and 0 is returned at once, the same code as
                    // a completed start-up.
                    return 0;
                }
                else
                {
                    #region 获取配方数据
                    // This must succeed first, because it rebuilds listWorkCommandModels, which
                    // UpdateEndQueue reads next.
                    bool IsGetFormulaDetail = GetFormulaDetail();
                    //获取配方数据成功
                    if (IsGetFormulaDetail)
                    {
                        //初始化物料设置值
                        bool IsInitScaleSetting = InitScaleQueue_ChannelNO();
                        //完成最后一项的初始化
                        bool IsUpdateEndQueue = UpdateEndQueue();
                        // InitScaleQueue_ChannelNO has run just before UpdateEndQueue, which
                        // writes only when qScaleSchedulingModels already has an entry;
                        // AddMSScaleSchedulingModelsIn is called only when that last entry was
                        // filled.
                        if (IsUpdateEndQueue)
                        {
                            ScaleSchedulingNotify itemMSScaleSchedulingModel = new ScaleSchedulingNotify();
                            itemMSScaleSchedulingModel.isWeighing = false;
                            AddMSScaleSchedulingModelsIn();
                        }
                        //系统设定值初始化完成
                        if (IsInitScaleSetting)
                        {
                            // The result depends only on IsInitScaleSetting, so a false
                            // UpdateEndQueue does not stop start-up; the barcode and error
                            // notifications from the previous run are cleared after StartupRun.
                            StartupRun();
                            SystemClass.RealTimeValue_2412MS.RealTimeWeighing.CorrectBarcode = "";
                            SystemClass.RealTimeValue_2412MS.listWeighingErrorNotifys.Clear();
                            // MState is set through btnStart's Dispatcher so the change runs on
                            // the thread that owns the control; Invoke waits for it, so 0 is
                            // returned only after the state is Ready.
                            btnStart.Dispatcher.Invoke(new Action(delegate
                            {
                                 MState = StateMachine.Ready;
                            }));
                            return 0;
                        }
                        else
                        {
                            // Work orders were loaded but InitScaleQueue_ChannelNO failed;
                            // listWorkCommandModels and the last queue entry are already updated
                            // when 1 is returned.
                            return 1;
                        }
                    }
                    else
                    {
                        // No work order was found or loading failed; listWorkCommandModels is left
                        // empty or partly built.
                        return 1;
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Any exception from the steps above is logged and reported as 1; steps that had
                // already run are not undone.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.WeighingOneLogTxt);
                //操作失败
                return 1;
            }
        }

        /// <summary>
        /// 写入系统就绪
        /// </summary>
        /// <param name="strValue"></param>
        private void WriteSysteReady(string strValue)
        {
            // The value is passed unchanged to PCReady, with no check or conversion here.
            PCReady(strValue);
        }
    }
}
