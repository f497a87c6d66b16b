/*
 * Sends one formula download to the PLC in two passes over the Formula group's devices, grouped by
 * Title. The first pass rebuilds listSetFormula with one pending-confirmation entry per Title.
 * Then the DountdownFormula countdown starts, and the second pass scales each parameter, pairs the
 * values with point addresses and writes each kind through its own protocol instance.
 * InitLoadOPCFormula must run first, because it sets FormulaGroupModel, listSetFormula,
 * DountdownFormula and every protocol field used here. Write results arrive later through the
 * WriteMixedDataComplete handler that all those instances share, not through this method's return.
 */
using Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using ElmeRen.MicroScale.Business.CustomModel;
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;
using DeviceService;
using DeviceService.Device;
using static Common.Log;
using System.Threading;


namespace ElmeRen.MicroScale.Business.CustomScale
{
    internal partial class Scale
    {
        /// <summary>
        /// listFormulas holds one detail per bucket, while InFlag and ManualMeasuringFlag are
        /// single values for single points. Call N the product ScaleNum*EachScaleBucketNum. For
        /// example, ScaleNum 2 and EachScaleBucketNum 4 give N = 8, so each per-bucket parameter
        /// covers 8 points and 8 formula entries. The method returns nothing and sends errors only
        /// to the log, so a caller cannot tell from the call whether any write was issued.
        /// </summary>
        public void MFormulaWrite(List<FormulaDetailModel> listFormulas, int InFlag, int ManualMeasuringFlag)
        {
            // One try covers both passes. If FormulaGroupModel is null, reading its listDevices
            // throws before any entry is added or the countdown starts. A later exception, such as
            // int.Parse overflowing on one parameter, skips every group after it. By then the
            // countdown is already running, and listSetFormula already holds entries for groups
            // that were never written.
            try
            {
                // The pending-confirmation list is rebuilt from scratch on every download, so
                // confirmations left over from an earlier download never count toward this one.
                listSetFormula.Clear();
                // Device points are grouped by Title. Each group is one parameter kind, with one
                // point per bucket, except the single-point flags InFlag and BucketNo.
                var listDeivceName = FormulaGroupModel.listDevices.GroupBy(x => x.Title);
                // GroupBy is deferred, so each ToList runs the grouping again over listDevices as
                // it stands at that moment. Groups come out in the order in which each Title first
                // appears in listDevices, and this also sets the order of writes in the second
                // pass.
                foreach (var item in listDeivceName.ToList())
                {
                    // GroupBy has already merged duplicate Titles, so each case runs at most once
                    // per call and listSetFormula gets at most one entry per Title.
                    switch (item.Key)
                    {
                        case "BucketNo":
                            #region BucketNo

                            // The BucketNo point is tracked and written only for a positive
                            // ManualMeasuringFlag. With zero or a negative value nothing is sent,
                            // and the countdown does not wait for it.
                            if (ManualMeasuringFlag > 0)
                            {
                                // FirstOrDefault on a group cannot return null, because GroupBy
                                // never yields an empty group. Any further devices with the same
                                // Title are ignored, both here and in the InFlag branch.
                                listSetFormula.Add(new FormulaSetCompleteModel()
                                {
                                    IO_Address = item.FirstOrDefault().IO_Address,
                                    Title = "BucketNo",
                                    isSetComplete = false
                                });
                            }

                            #endregion
                            break;
                        // InFlag gets an entry on every call whenever the group has an InFlag
                        // device, whatever its value. Zero and negative flags are still tracked
                        // and written.
                        case "InFlag":
                            #region InFlag

                            // The InFlag entry stores the raw decimal text of InFlag as
                            // DeviceValue, while the PLC receives the converted 4-digit form.
                            listSetFormula.Add(new FormulaSetCompleteModel()
                            {
                                IO_Address = item.FirstOrDefault().IO_Address,
                                Title = "InFlag",
                                DeviceValue = InFlag.ToString(),
                                isSetComplete = false
                            });

                            #endregion
                            break;
                        // InchOn and InchOff share this branch, but each still gets its own entry,
                        // because Title comes from item.Key.
                        case "InchOn":
                        case "InchOff":
                            #region InchOn,InchOff

                            // The slow-add window points exist only in smart mode. This check must
                            // stay the same as the SmartMode checks in the write pass.
                            if (systemSetting.SmartMode)
                            {
                                // The entry's IO_Address joins the selected addresses with no
                                // separator. For example, with N = 3 and sorted addresses A, B and
                                // C, it holds "ABC". The first N devices are taken in listDevices
                                // order before sorting, so a device past position N is dropped
                                // even if its ClientHandle is lower.
                                listSetFormula.Add(new FormulaSetCompleteModel()
                                {
                                    IO_Address = string.Join("", item.ToList().Where((itemAddr, index) => index < (systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)).OrderBy(itemAddress => itemAddress.ClientHandle).Select(itemAddress => itemAddress.IO_Address).ToArray()),
                                    Title = item.Key,
                                    isSetComplete = false
                                });
                            }

                            #endregion
                            break;
                        // Any other Title also gets a pending entry, including titles the write
                        // pass ignores. Such an entry is never written by this method.
                        default:
                            #region 其他

                            // Builds the joined address the same way as the InchOn and InchOff
                            // branch. If the group has fewer than N devices, all of them are used.
                            listSetFormula.Add(new FormulaSetCompleteModel()
                            {
                                IO_Address = string.Join("", item.ToList().Where((itemAddr, index) => index < (systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)).OrderBy(itemAddress => itemAddress.ClientHandle).Select(itemAddress => itemAddress.IO_Address).ToArray()),
                                Title = item.Key,
                                isSetComplete = false
                            });
                            #endregion
                            break;
                    }
                }
                //开始倒数计时
                DountdownFormula.Start(new object[] { listFormulas, InFlag, ManualMeasuringFlag });

                // The second pass writes to the PLC. Its conditions must match the first pass. A
                // setting written without a listSetFormula entry is never tracked, and an entry
                // that is never written leaves its confirmation pending.
                foreach (var item in listDeivceName.ToList())
                {
                    // Writing begins only after the countdown has started, so the 50 ms pauses in
                    // this pass count against its limit. The countdown was handed listFormulas,
                    // InFlag and ManualMeasuringFlag unchanged.
                    switch (item.Key)
                    {
                        #region InFlag

                        // InFlag goes out through FpDownLoadFlag. Each parameter kind has its own
                        // protocol instance, created in InitLoadOPCFormula.
                        case "InFlag":
                            // A one-row table: column 0 holds the point address and column 1 the
                            // encoded value.
                            string[,] setInFlag = new string[1, 2];
                            setInFlag[0, 0] = item.FirstOrDefault().IO_Address;
                            // The flag is sent as a 4-digit field with no scaling, so InFlag 3
                            // goes out as the conversion of 3.
                            setInFlag[0, 1] = Function.GetIns().Convert10To16(InFlag, 4);

                            ((FatekProtocolYH)FpDownLoadFlag).WriteMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.WriteM, setInFlag);
                            // arrLog is a field and is replaced before each write's log. Each
                            // block of lines covers only that write.
                            arrLog = new ArrayList();
                            // The log is written after WriteMixedData returns, so it records only
                            // that the write was issued. Whether the PLC accepted it is reported
                            // only through WriteMixedDataComplete.
                            arrLog.Add($"=======================================");
                            arrLog.Add($"设定值，点位{item.FirstOrDefault().IO_Address}");
                            arrLog.Add($"参数值，  值{InFlag}");
                            Log.GetIns().WriteReadmeLog(arrLog, LogType.Debug, TypeHelper.GetIns().GetDescription(LogTypeEnum.FormulaDownload));
                            // A 50 ms pause follows each write, so commands reach the PLC one
                            // after another rather than back to back.
                            Thread.Sleep(50);
                            // At most ten cases write per call, so the pauses can hold the calling
                            // thread for up to 500 ms when every kind is present.
                            break;


                        #endregion

                        #region BucketNo

                        case "BucketNo":           
                            // When ManualMeasuringFlag is 0, there is neither an entry nor a
                            // write, and this method leaves the BucketNo point as it is on the
                            // PLC.
                            if (ManualMeasuringFlag > 0)
                            {
                                string[,] setBucketNo = new string[1, 2];
                                setBucketNo[0, 0] = item.FirstOrDefault().IO_Address;
                                // ManualMeasuringFlag is sent unscaled in a 4-digit field, like
                                // InFlag.
                                setBucketNo[0, 1] = Function.GetIns().Convert10To16(ManualMeasuringFlag, 4);


                                ((FatekProtocolYH)FpDownLoadBucketNO).WriteMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.WriteM, setBucketNo);
                                arrLog = new ArrayList();
                                arrLog.Add($"=======================================");
                                arrLog.Add($"设定值，点位{item.FirstOrDefault().IO_Address}");
                                arrLog.Add($"参数值，  值{ManualMeasuringFlag}");
                                Log.GetIns().WriteReadmeLog(arrLog, LogType.Debug, TypeHelper.GetIns().GetDescription(LogTypeEnum.FormulaDownload));
                                Thread.Sleep(50);
                            }                                                        
                            break;
                        #endregion

                        #region SetValue

                        // Every per-bucket case repeats this selection and sort. As a result, all
                        // six 10^4 parameters and both smart-mode ones use one bucket order. If
                        // listFormulas has fewer than N entries, formula ends up shorter than
                        // clientHandle.
                        case "SetValue":
                            // Each value is multiplied by 10^4, floored and sent as an 8-digit
                            // field. For example, 12.34567 becomes 123456. Values above about
                            // 214748.3647 overflow int.Parse and throw. A negative value stays
                            // negative after Floor, because Floor rounds toward minus infinity.
                            string[] formula = listFormulas.Where((itemDetail, index) => index < (systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)).OrderBy(itemFormula => itemFormula.ConduitSerialNo).Select(itemFormula => Function.GetIns().Convert10To16(int.Parse(Math.Floor(itemFormula.SetValue * (decimal)Math.Pow(10, 4)).ToString()), 8)).ToArray();                     
                            // Formulas are ordered by ConduitSerialNo and addresses by
                            // ClientHandle, and FinishingFormulaAddress pairs them by position.
                            // Both sequences must list buckets in the same order. Both are cut to
                            // ScaleNum*EachScaleBucketNum in source order before sorting.
                            string[] clientHandle = item.ToList().Where((itemAddr,index) => index < (systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)).OrderBy(itemAddress => itemAddress.ClientHandle).Select(itemAddress => itemAddress.IO_Address).ToArray();
                            // _setValue holds the pairing that FinishingFormulaAddress builds from
                            // the two arrays. The whole SetValue group goes out in one
                            // WriteMixedData call rather than one call per bucket.
                            string[,] _setValue = FinishingFormulaAddress(clientHandle, formula);

                            ((FatekProtocolYH)FpDownLoadSetValue).WriteMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.WriteM, _setValue);
                            arrLog = new ArrayList();
                            arrLog.Add($"=======================================");
                            // The log lists addresses and encoded values in the same order as they
                            // were paired for the write.
                            arrLog.Add($"设定值，点位{string.Join(",",clientHandle)}");
                            arrLog.Add($"参数值，  值{string.Join(",", formula)}");
                            Log.GetIns().WriteReadmeLog(arrLog, LogType.Debug, TypeHelper.GetIns().GetDescription(LogTypeEnum.FormulaDownload));
                            Thread.Sleep(50);
                            break;
                        #endregion

                        #region Speed2

                        // Speed2, Speed3, Inch and Drop are read from the formula field of the
                        // same name. Only Overproof takes its value from a field with a different
                        // name.
                        case "Speed2":                         
                            // Same 10^4, 8-digit encoding as SetValue, taken from Speed2.
                            formula = listFormulas.Where((itemDetail, index) => index < (systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)).OrderBy(itemFormula => itemFormula.ConduitSerialNo).Select(itemFormula => Function.GetIns().Convert10To16(int.Parse(Math.Floor(itemFormula.Speed2 * (decimal)Math.Pow(10, 4)).ToString()), 8)).ToArray();                        
                            // formula and clientHandle are reused across cases. Each case assigns
                            // both before using them, so nothing carries over from an earlier
                            // group.
                            clientHandle = item.ToList().Where((itemAddr, index) => index < (systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)).OrderBy(itemAddress => itemAddress.ClientHandle).Select(itemAddress => itemAddress.IO_Address).ToArray();
                            string[,] speed2 = FinishingFormulaAddress(clientHandle, formula);

                            ((FatekProtocolYH)FpDownLoadSpeed2).WriteMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.WriteM, speed2);
                            arrLog = new ArrayList();
                            arrLog.Add($"=======================================");
                            arrLog.Add($"Speed2，点位{string.Join(",", clientHandle)}");
                            arrLog.Add($"参数值，  值{string.Join(",", formula)}");
                            Log.GetIns().WriteReadmeLog(arrLog, LogType.Debug, TypeHelper.GetIns().GetDescription(LogTypeEnum.FormulaDownload));
                            Thread.Sleep(50);
                            break;
                        #endregion

                        #region Speed3

                        // Speed3 follows the Speed2 case step for step. Only its source field, its
                        // protocol instance and its log label differ.
                        case "Speed3":
                          
                            // Same 10^4, 8-digit encoding as SetValue, taken from Speed3.
                            formula = listFormulas.Where((itemDetail, index) => index < (systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)).OrderBy(itemFormula => itemFormula.ConduitSerialNo).Select(itemFormula => Function.GetIns().Convert10To16(int.Parse(Math.Floor(itemFormula.Speed3 * (decimal)Math.Pow(10, 4)).ToString()), 8)).ToArray();                       
                            clientHandle = item.ToList().Where((itemAddr, index) => index < (systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)).OrderBy(itemAddress => itemAddress.ClientHandle).Select(itemAddress => itemAddress.IO_Address).ToArray();
                            string[,] speed3 = FinishingFormulaAddress(clientHandle, formula);


                            ((FatekProtocolYH)FpDownLoadSpeed3).WriteMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.WriteM, speed3);
                            arrLog = new ArrayList();
                            arrLog.Add($"=======================================");
                            arrLog.Add($"Speed3，点位{string.Join(",", clientHandle)}");
                            arrLog.Add($"参数值，  值{string.Join(",", formula)}");
                            Log.GetIns().WriteReadmeLog(arrLog, LogType.Debug, TypeHelper.GetIns().GetDescription(LogTypeEnum.FormulaDownload));
                            Thread.Sleep(50);
                            break;
                        #endregion

                        #region Inch

                        // For example, an Inch of 0.05 becomes 0.05 × 10000 = 500, which is
                        // floored to 500 and sent as an 8-digit field.
                        case "Inch":                      
                            // Same 10^4, 8-digit encoding as SetValue, taken from Inch.
                            formula = listFormulas.Where((itemDetail, index) => index < (systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)).OrderBy(itemFormula => itemFormula.ConduitSerialNo).Select(itemFormula => Function.GetIns().Convert10To16(int.Parse(Math.Floor(itemFormula.Inch * (decimal)Math.Pow(10, 4)).ToString()), 8)).ToArray();
                         
                            clientHandle = item.ToList().Where((itemAddr, index) => index < (systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)).OrderBy(itemAddress => itemAddress.ClientHandle).Select(itemAddress => itemAddress.IO_Address).ToArray();
                            string[,] inch = FinishingFormulaAddress(clientHandle, formula);


                            ((FatekProtocolYH)FpDownLoadInch).WriteMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.WriteM, inch);
                            arrLog = new ArrayList();
                            arrLog.Add($"=======================================");
                            arrLog.Add($"Inch  ，点位{string.Join(",", clientHandle)}");
                            arrLog.Add($"参数值，  值{string.Join(",", formula)}");
                            Log.GetIns().WriteReadmeLog(arrLog, LogType.Debug, TypeHelper.GetIns().GetDescription(LogTypeEnum.FormulaDownload));
                            Thread.Sleep(50);
                            break;
                        #endregion

                        #region Drop

                        // For example, a Drop of 1.23456 becomes 12345.6, which floors to 12345,
                        // so digits past the fourth decimal place are lost.
                        case "Drop":                           
                            // Same 10^4, 8-digit encoding as SetValue, taken from Drop.
                            formula = listFormulas.Where((itemDetail, index) => index < (systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)).OrderBy(itemFormula => itemFormula.ConduitSerialNo).Select(itemFormula => Function.GetIns().Convert10To16(int.Parse(Math.Floor(itemFormula.Drop * (decimal)Math.Pow(10, 4)).ToString()), 8)).ToArray();
                            
                            clientHandle = item.ToList().Where((itemAddr, index) => index < (systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)).OrderBy(itemAddress => itemAddress.ClientHandle).Select(itemAddress => itemAddress.IO_Address).ToArray();
                            string[,] drop = FinishingFormulaAddress(clientHandle, formula);

                            ((FatekProtocolYH)FpDownLoadDrop).WriteMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.WriteM, drop);
                            arrLog = new ArrayList();
                            arrLog.Add($"=======================================");
                            arrLog.Add($"Drop  ，点位{string.Join(",", clientHandle)}");
                            arrLog.Add($"参数值，  值{string.Join(",", formula)}");
                            Log.GetIns().WriteReadmeLog(arrLog, LogType.Debug, TypeHelper.GetIns().GetDescription(LogTypeEnum.FormulaDownload));
                            Thread.Sleep(50);
                            break;
                        #endregion

                        #region Overproof

                        // For example, an UpperLimit of 0.5 is sent as 5000 to the Overproof
                        // point.
                        case "Overproof":                           
                            // The Overproof point is written from UpperLimit with the 10^4,
                            // 8-digit encoding.
                            formula = listFormulas.Where((itemDetail, index) => index < (systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)).OrderBy(itemFormula => itemFormula.ConduitSerialNo).Select(itemFormula => Function.GetIns().Convert10To16(int.Parse(Math.Floor(itemFormula.UpperLimit * (decimal)Math.Pow(10, 4)).ToString()), 8)).ToArray();
                         
                            clientHandle = item.ToList().Where((itemAddr, index) => index < (systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)).OrderBy(itemAddress => itemAddress.ClientHandle).Select(itemAddress => itemAddress.IO_Address).ToArray();
                            string[,] upOffspeed = FinishingFormulaAddress(clientHandle, formula);

                            ((FatekProtocolYH)FpDownLoadOverproof).WriteMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.WriteM, upOffspeed);
                            arrLog = new ArrayList();
                            arrLog.Add($"=======================================");
                            arrLog.Add($"Overproof，点位{string.Join(",", clientHandle)}");
                            arrLog.Add($"   参数值，  值{string.Join(",", formula)}");
                            Log.GetIns().WriteReadmeLog(arrLog, LogType.Debug, TypeHelper.GetIns().GetDescription(LogTypeEnum.FormulaDownload));
                            Thread.Sleep(50);
                            break;
                        #endregion
                     
                        #region InchOn

                        case "InchOn":
                            
                            #region 慢加开始重量
                            // SmartMode is read again here instead of being kept from the first
                            // pass. Both reads must see the same setting for the entry and the
                            // write to match.
                            if (systemSetting.SmartMode)
                            {
                                // The slow-add start weight uses only one decimal place and a
                                // 4-digit field, unlike the 10^4, 8-digit parameters. For example,
                                // 2.37 becomes 23.
                                formula = listFormulas.Where((itemDetail, index) => index < (systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)).OrderBy(itemFormula => itemFormula.ConduitSerialNo).Select(itemFormula => Function.GetIns().Convert10To16(int.Parse(Math.Floor(itemFormula.InchOn * (decimal)Math.Pow(10, 1)).ToString()), 4)).ToArray();                           
                                // A negative InchOn floors toward minus infinity. For example,
                                // -0.25 × 10 = -2.5 becomes -3 rather than -2.
                                clientHandle = item.ToList().Where((itemAddr, index) => index < (systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)).OrderBy(itemAddress => itemAddress.ClientHandle).Select(itemAddress => itemAddress.IO_Address).ToArray();
                                string[,] middlespeedOn = FinishingFormulaAddress(clientHandle, formula);

                                ((FatekProtocolYH)FpDownLoadInchOn).WriteMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.WriteM, middlespeedOn);
                                arrLog = new ArrayList();
                                arrLog.Add($"=======================================");
                                arrLog.Add($"InchOn，点位{string.Join(",", clientHandle)}");
                                arrLog.Add($"   参数值，  值{string.Join(",", formula)}");
                                Log.GetIns().WriteReadmeLog(arrLog, LogType.Debug, TypeHelper.GetIns().GetDescription(LogTypeEnum.FormulaDownload));
                                Thread.Sleep(50);
                            }
                            #endregion
                            break;
                        #endregion

                        #region InchOff

                        case "InchOff":                          
                            #region 慢加结束重量
                            // This is the same gate as InchOn. With SmartMode off, both slow-add
                            // cases are skipped and neither point is touched.
                            if (systemSetting.SmartMode)
                            {
                                // Same one-decimal, 4-digit encoding as InchOn. For example, 5.06
                                // becomes 50.
                                formula = listFormulas.Where((itemDetail, index) => index < (systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)).OrderBy(itemFormula => itemFormula.ConduitSerialNo).Select(itemFormula => Function.GetIns().Convert10To16(int.Parse(Math.Floor(itemFormula.InchOff * (decimal)Math.Pow(10, 1)).ToString()), 4)).ToArray();                           
                                // Because only one decimal is kept, 5.09 and 5.00 both send 50.
                                clientHandle = item.ToList().Where((itemAddr, index) => index < (systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)).OrderBy(itemAddress => itemAddress.ClientHandle).Select(itemAddress => itemAddress.IO_Address).ToArray();
                                string[,] middlespeedOff = FinishingFormulaAddress(clientHandle, formula);

                                ((FatekProtocolYH)FpDownLoadInchOff).WriteMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.WriteM, middlespeedOff);
                                arrLog = new ArrayList();
                                arrLog.Add($"=======================================");
                                arrLog.Add($"InchOff，点位{string.Join(",", clientHandle)}");
                                arrLog.Add($"   参数值，  值{string.Join(",", formula)}");
                                Log.GetIns().WriteReadmeLog(arrLog, LogType.Debug, TypeHelper.GetIns().GetDescription(LogTypeEnum.FormulaDownload));
                                Thread.Sleep(50);
                            }
                            #endregion
                            break;
                        #endregion
                        // Titles without a case here are tracked in listSetFormula but not written
                        // by this method.
                        default:
                            // An unmatched Title reaches this point without a write or a 50 ms
                            // pause.
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // The error is logged and swallowed. The pending entries and the running countdown
                // stay as they were when the exception was thrown.
                Log.GetIns().WriteErrorLog(e, LogType.Error);
            }
        }
    }
}
