/*
 * Turns incoming alarm codes into flags on the Alarm object, and routes events from the weighing
 * screen and the configuration dialogs to whichever scale driver the system setting selects. Most
 * methods branch on systemSetting.CommType: 0 uses velrinixScale, 1 uses opcScale and 2 uses
 * subScale, and any other value or a null driver skips the driver call. A formula write expands
 * one detail into a row for each line-1 conduit before the list goes to the driver. The
 * show-config methods build a dialog, attach the save and tag handlers in this file, then call
 * ShowDialog, so edits made in the dialog come back through those handlers to the driver. Every
 * method catches its own exceptions and writes them to the error log instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using CustomScale.Business.Common;
using CustomScale.Business.Common.SystemManage;
using CustomScale.Business.Common.SystemManage.SystemClass;
using SystemEnum = CustomScale.Business.Common.SystemManage.SystemEnum;
using SystemSettingTypeEnum = CustomScale.Business.Common.SystemManage.SystemEnum.SystemSettingTypeEnum;
using CustomScale.Business.CustomModel;
using CustomScale.Business.PropertyUI;
using CustomScale.Business.SystemConfig;
using CustomScale.Business.CustomScale;

namespace CustomScale
{
    public partial class CustomTemplateCopy : Control
    {
        #region Event Handling
        /// <summary>
        /// Applies a batch of alarm code and state pairs to the Alarm object. For each code it
        /// finds the numbered BucketAlarm or ScaleAlarm property by reflection and sets one flag on
        /// it. Codes outside the listed blocks, such as 0, 25 or 213, match no case and change
        /// nothing. The try wraps the whole loop, so an exception on one key ends the batch. For
        /// example, a property holding an object of another type makes the cast fail. The exception
        /// is logged, and the keys not yet visited are not applied.
        /// </summary>
        protected virtual void OnAlarmRealTime(int LineNO, Dictionary<int, bool> dicValue)
        {
            try
            {
                // Takes the runtime type, so numbered properties declared on a type derived from
                // Alarm's declared type are still found. A null Alarm throws here, which is logged
                // and sets no flags.
                Type tp = Alarm.GetType();
                // Each key is handled once and its state is read back through the indexer. False
                // is written the same way as true, so a later batch can reset a flag an earlier
                // batch set.
                foreach (var item in dicValue.Keys)
                {

                    // Blocks: 1–24 metering timeout, 101–124 metering overproof, 201–212 weight
                    // checking overproof, 301–312 motor overload, 401–412 abnormal, 501–512 stable
                    // timeout. Within a block, the code less its hundreds is the bucket or scale
                    // whose flag is set, e.g. code 105 sets BucketAlarm_NO_05's overproof flag.
                    switch (item)
                    {
                        // Codes 1 to 24 are used as bucket numbers unchanged. The format {0:00}
                        // pads single digits to two, so code 7 gives BucketAlarm_NO_07 and code 24
                        // gives BucketAlarm_NO_24.
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 10:
                        case 11:
                        case 12:
                        case 13:
                        case 14:
                        case 15:
                        case 16:
                        case 17:
                        case 18:
                        case 19:
                        case 20:
                        case 21:
                        case 22:
                        case 23:
                        case 24:
                            {
                                // The property is looked up by the bucket's name, e.g.
                                // "BucketAlarm_NO_05" for code 5. If no property has that name, or
                                // its value is null, the key is skipped without logging.
                                PropertyInfo p = tp.GetProperties().FirstOrDefault(s => s.Name == string.Format("BucketAlarm_NO_{0:00}", item));
                                // GetProperties is called again for every key, scanning the type's
                                // public properties each time; the first property whose name
                                // matches exactly is used.
                                if (p != null)
                                {
                                    object tp1 = p.GetValue(Alarm, null);
                                    if (tp1 != null)
                                    {
                                        BucketAlarm pr = (BucketAlarm)tp1;
                                        // Only MeteringTimeout changes here. The bucket's other
                                        // flags keep their values, so an overproof code for the
                                        // same bucket sets its own flag on its own.
                                        pr.MeteringTimeout = dicValue[item];

                                    }
                                }
                            }
                            break;
                        // Metering overproof codes reuse the bucket numbering, shifted up by 100.
                        case 101:
                        case 102:
                        case 103:
                        case 104:
                        case 105:
                        case 106:
                        case 107:
                        case 108:
                        case 109:
                        case 110:
                        case 111:
                        case 112:
                        case 113:
                        case 114:
                        case 115:
                        case 116:
                        case 117:
                        case 118:
                        case 119:
                        case 120:
                        case 121:
                        case 122:
                        case 123:
                        case 124:
                            {
                                // Subtracting 100 gives back the bucket number. Code 124 gives
                                // BucketAlarm_NO_24, the same object that timeout code 24 updates.
                                PropertyInfo p = tp.GetProperties().FirstOrDefault(s => s.Name == string.Format("BucketAlarm_NO_{0:00}", item - 100));
                                if (p != null)
                                {
                                    object tp1 = p.GetValue(Alarm, null);
                                    if (tp1 != null)
                                    {
                                        BucketAlarm pr = (BucketAlarm)tp1;
                                        pr.MeteringOverproof = dicValue[item];

                                    }
                                }
                            }
                            break;
                        // Each scale block holds 12 codes, half the size of a bucket block, so
                        // scale numbers run from 01 to 12.
                        case 201:
                        case 202:
                        case 203:
                        case 204:
                        case 205:
                        case 206:
                        case 207:
                        case 208:
                        case 209:
                        case 210:
                        case 211:
                        case 212:
                            {
                                // Code 203 less 200 is 3, which gives ScaleAlarm_NO_03.
                                PropertyInfo p = tp.GetProperties().FirstOrDefault(s => s.Name == string.Format("ScaleAlarm_NO_{0:00}", item - 200));
                                if (p != null)
                                {
                                    object tp1 = p.GetValue(Alarm, null);
                                    if (tp1 != null)
                                    {
                                        ScaleAlarm pr = (ScaleAlarm)tp1;
                                        pr.WeightCheckingOverproof = dicValue[item];

                                    }
                                }
                            }
                            break;
                        // Motor overload updates the same ScaleAlarm objects as the 2xx block.
                        // Code 305 and code 205 both land on ScaleAlarm_NO_05 but set different
                        // flags.
                        case 301:
                        case 302:
                        case 303:
                        case 304:
                        case 305:
                        case 306:
                        case 307:
                        case 308:
                        case 309:
                        case 310:
                        case 311:
                        case 312:
                            {
                                PropertyInfo p = tp.GetProperties().FirstOrDefault(s => s.Name == string.Format("ScaleAlarm_NO_{0:00}", item - 300));
                                if (p != null)
                                {
                                    object tp1 = p.GetValue(Alarm, null);
                                    if (tp1 != null)
                                    {
                                        ScaleAlarm pr = (ScaleAlarm)tp1;
                                        pr.MotorOverload = dicValue[item];

                                    }
                                }
                            }
                            break;
                        // Abnormal codes use an offset of 400.
                        case 401:
                        case 402:
                        case 403:
                        case 404:
                        case 405:
                        case 406:
                        case 407:
                        case 408:
                        case 409:
                        case 410:
                        case 411:
                        case 412:
                            {
                                // Code 412 less 400 is 12, so it sets Abnormal on
                                // ScaleAlarm_NO_12.
                                PropertyInfo p = tp.GetProperties().FirstOrDefault(s => s.Name == string.Format("ScaleAlarm_NO_{0:00}", item - 400));
                                if (p != null)
                                {
                                    object tp1 = p.GetValue(Alarm, null);
                                    if (tp1 != null)
                                    {
                                        ScaleAlarm pr = (ScaleAlarm)tp1;
                                        pr.Abnormal = dicValue[item];

                                    }
                                }
                            }
                            break;
                        // The stable-timeout block follows the same pattern with an offset of 500,
                        // so code 501 targets ScaleAlarm_NO_01.
                        case 501:
                        case 502:
                        case 503:
                        case 504:
                        case 505:
                        case 506:
                        case 507:
                        case 508:
                        case 509:
                        case 510:
                        case 511:
                        case 512:
                            {
                                PropertyInfo p = tp.GetProperties().FirstOrDefault(s => s.Name == string.Format("ScaleAlarm_NO_{0:00}", item - 500));
                                if (p != null)
                                {
                                    object tp1 = p.GetValue(Alarm, null);
                                    if (tp1 != null)
                                    {
                                        ScaleAlarm pr = (ScaleAlarm)tp1;
                                        pr.StableTimeOut = dicValue[item];

                                    }
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so the caller is not told that some codes
                // in the batch were left unapplied.
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.Error);
            }
        }
        /// <summary>
        /// 配方写入事件
        /// </summary>
        /// <param name="FormulaDetailModel"></param>
        public virtual void ONFormulaWrite(FormulaDetailModel FormulaDetailModel)
        {
            // Expands the single detail into one row for each line-1 conduit and sends the whole
            // list to the active driver. The conduit whose ScaleConduitNo equals the detail's
            // ConduitNo gets converted values, and every other conduit gets a row of zeros, so the
            // driver receives a full set each time. While winManualMode is null nothing happens at
            // all, including the driver write.
            try
            {
                if (winManualMode != null)
                {
                    // The manual-mode window is updated before the list is built. Its button state
                    // and formula display change even if a later step throws and the driver is
                    // never written.
                    winManualMode.FormulaWriteButtonState(true);
                    winManualMode.ShowFormula(FormulaDetailModel);
                    List<FormulaDetailModel> listFormulaDetailModels = new List<FormulaDetailModel>();
                    FormulaDetailModel fde;
                    //获取磅机配置
                    foreach (ConduitModel cd in listConduitModels.Where(s => s.LineNO == 1))
                    {
                        // A new model is made for each conduit, so each list entry is a separate
                        // object.
                        fde = new FormulaDetailModel();
                        // Work order, formula and product numbers come from CurrentWorkOrder, not
                        // from the incoming detail. If CurrentWorkOrder is null and any line-1
                        // conduit exists, this throws, the error is logged and the driver is not
                        // written.
                        fde.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                        fde.FormulaNo = CurrentWorkOrder.FormulaNo;
                        fde.ProductNo = CurrentWorkOrder.ProductNo;
                        fde.ConduitNo = cd.ConduitNo;
                        fde.ConduitSerialNo = cd.ConduitSerialNo;
                        fde.LineNO = cd.LineNO;
                        fde.ScaleConduitNo = cd.ScaleConduitNo;
                        fde.ScaleConduitSerialNo = cd.ScaleConduitSerialNo;
                        // If several line-1 conduits share the matching ScaleConduitNo, each of
                        // them receives the same converted values.
                        if (cd.ScaleConduitNo == FormulaDetailModel.ConduitNo)
                        {
                            // Values are divided by 1000 on the way to the driver, so a SetValue
                            // of 5000 is sent as 5. Speed1 is scaled directly. Speed2, Speed3,
                            // Drop and Inch are sent as SetValue minus the entered value.
                            fde.SetValue = FormulaDetailModel.SetValue/1000;
                            fde.Speed1 = FormulaDetailModel.Speed1/1000;
                            // A difference at or below zero becomes 0. With SetValue 5000, a
                            // Speed2 of 1000 gives (5000 - 1000) / 1000 = 4, while a Speed2 of
                            // 6000 gives 0. Speed3, Drop and Inch follow the same rule.
                            fde.Speed2 = (FormulaDetailModel.SetValue - FormulaDetailModel.Speed2)>0 ? (FormulaDetailModel.SetValue - FormulaDetailModel.Speed2 )/1000: 0;
                            fde.Speed3 = (FormulaDetailModel.SetValue - FormulaDetailModel.Speed3)>0 ?(FormulaDetailModel.SetValue - FormulaDetailModel.Speed3)/1000 : 0;
                            fde.Drop = (FormulaDetailModel.SetValue - FormulaDetailModel.Drop)>0 ?(FormulaDetailModel.SetValue - FormulaDetailModel.Drop) / 1000 : 0;
                            fde.Inch = (FormulaDetailModel.SetValue - FormulaDetailModel.Inch) > 0 ? (FormulaDetailModel.SetValue - FormulaDetailModel.Inch) / 1000 : 0;
                             // Tolerance is copied unscaled, unlike every other numeric field in
                             // this row.
                             fde.Tolerance = FormulaDetailModel.Tolerance;
                             // UpperLimit is the set value plus the tolerance, then scaled:
                             // SetValue 5000 with Tolerance 1000 gives (5000 + 1000) / 1000 = 6.
                             fde.UpperLimit = (FormulaDetailModel.SetValue + FormulaDetailModel.Tolerance) / 1000;
                        }
                        else
                        {
                            // Conduits that do not match get every numeric field set to 0
                            // explicitly.
                            fde.SetValue = 0;
                            fde.Speed1 =  0;
                            fde.Speed2 =  0;
                            fde.Speed3 = 0;
                            fde.Drop = 0;
                            fde.Inch =  0;
                            fde.Tolerance =  0;
                            fde.UpperLimit =  0;
                        }
                        listFormulaDetailModels.Add(fde);
                    }
                    // The driver is chosen by CommType. For any value other than 0, 1 or 2, the
                    // list is built but never sent.
                    if (systemSetting.CommType == 0)
                    {
                        if (velrinixScale != null)
                        {
                            // The detail's ConduitSerialNo is passed along with the full line-1
                            // list, naming the conduit the incoming detail came from.
                            velrinixScale.FormulaWrite(listFormulaDetailModels, FormulaDetailModel.ConduitSerialNo);
                        }
                    }
                    else if (systemSetting.CommType == 1)
                    {
                        if (opcScale != null)
                        {
                            opcScale.FormulaWrite(listFormulaDetailModels, FormulaDetailModel.ConduitSerialNo);
                        }
                    }
                    else if (systemSetting.CommType == 2)
                    {
                        if (subScale != null)
                        {
                            subScale.FormulaWrite(listFormulaDetailModels, FormulaDetailModel.ConduitSerialNo);
                        }
                    }

                    
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.Error);
            }
        }

        /// <summary>
        /// 手动开始称量
        /// </summary>
        /// <param name="Value"></param>
        protected virtual void MeasurementStart(bool Value)
        {
            // Writes the StartTheManualMeasurement signal with the given value to the active
            // driver. StopWeighing and OnFormulaManualWriteComplete below use the same dispatch
            // and differ only in the signal they name.
            try
            {
                if (systemSetting.CommType == 0)
                {
                    if (velrinixScale != null)
                    {
                        // Value is passed through unchanged, so a caller passing false writes
                        // false to the same signal.
                        velrinixScale.ManualMeasuringSignalWrite(Value, SystemEnum.ManualMeasuringSignal.StartTheManualMeasurement);
                    }
                }
                else if (systemSetting.CommType == 1)
                {
                    if (opcScale != null)
                    {
                        opcScale.ManualMeasuringSignalWrite(Value, SystemEnum.ManualMeasuringSignal.StartTheManualMeasurement);
                    }
                }
                else if (systemSetting.CommType == 2)
                {
                    if (subScale != null)
                    {
                        subScale.ManualMeasuringSignalWrite(Value, SystemEnum.ManualMeasuringSignal.StartTheManualMeasurement);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.Error);
            }
        }

        /// <summary>
        /// 手动停止称量
        /// </summary>
        /// <param name="Value"></param>
        protected virtual void StopWeighing(bool Value)
        {
            // Uses the same CommType dispatch as MeasurementStart but names ManualStopWeighing. A
            // CommType outside 0 to 2, or a null driver, writes nothing.
            try
            {
                if (systemSetting.CommType == 0)
                {
                    if (velrinixScale != null)
                    {
                        // The caller's Value goes to the driver as it is, with no check of the
                        // current weighing state here.
                        velrinixScale.ManualMeasuringSignalWrite(Value, SystemEnum.ManualMeasuringSignal.ManualStopWeighing);
                    }
                }
                else if (systemSetting.CommType == 1)
                {
                    if (opcScale != null)
                    {
                        opcScale.ManualMeasuringSignalWrite(Value, SystemEnum.ManualMeasuringSignal.ManualStopWeighing);
                    }
                }
                else if (systemSetting.CommType == 2)
                {
                    if (subScale != null)
                    {
                        subScale.ManualMeasuringSignalWrite(Value, SystemEnum.ManualMeasuringSignal.ManualStopWeighing);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.Error);
            }
        }

        /// <summary>
        /// 配方下载完成
        /// </summary>
        /// <param name="Value"></param>
        protected virtual void OnFormulaManualWriteComplete(bool Value)
        {
            // Writes DownloadManualFormulaSignal to the active driver. It is separate from
            // ONFormulaWrite, so the values and this signal are written in two calls made in
            // whatever order the callers choose.
            try
            {
                if (systemSetting.CommType == 0)
                {
                    if (velrinixScale != null)
                    {
                        velrinixScale.ManualMeasuringSignalWrite(Value, SystemEnum.ManualMeasuringSignal.DownloadManualFormulaSignal);
                    }
                }
                else if (systemSetting.CommType == 1)
                {
                    if (opcScale != null)
                    {
                        opcScale.ManualMeasuringSignalWrite(Value, SystemEnum.ManualMeasuringSignal.DownloadManualFormulaSignal);
                    }
                }
                else if (systemSetting.CommType == 2)
                {
                    if (subScale != null)
                    {
                        subScale.ManualMeasuringSignalWrite(Value, SystemEnum.ManualMeasuringSignal.DownloadManualFormulaSignal);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.Error);
            }
        }

        #endregion
        #region Public Methods

        public virtual void OnShowFactoryConfig(string Lanaguage)
        {
            // A new dialog is built on each call and stored in factoryConfigBase. It receives the
            // setting groups, the language and the shared systemSetting.
            try
            {
                factoryConfigBase = new FactoryConfigBase(GetFactorySettingGroups(), Lanaguage,systemSetting);
                // The handlers are attached before ShowDialog, so saves and tag selections made
                // while the dialog is open reach the methods in this file.
                factoryConfigBase.SaveBoolenValue += new FactoryConfigBase.SaveBoolenValueEventArgs(factoryConfigBase_SaveBoolenValue);
                factoryConfigBase.SaveDoubleValue += new FactoryConfigBase.SaveDoubleValueEventArgs(factoryConfigBase_SaveDoubleValue);
                factoryConfigBase.TagSelected += new FactoryConfigBase.TagSelectedEventArgs(factoryConfigBase_TagSelected);
                factoryConfigBase.ShowDialog();
            }
            catch (Exception ex)
            {
                // A failure while building the setting groups or the dialog is logged, and no
                // dialog is shown.
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.Error);
            }
        }


        public virtual void OnShowSystemConfig(string Lanaguage)
        {
            try
            {

                // Mirrors OnShowFactoryConfig but uses the system setting groups and the
                // systemConfigBase field, with the system handlers below.
                systemConfigBase = new SystemConfigBase(GetSystemSettingGroups(), Lanaguage, systemSetting);
                systemConfigBase.SaveBoolenValue += new SystemConfigBase.SaveBoolenValueEventArgs(systemConfigBase_SaveBoolenValue);
                systemConfigBase.SaveDoubleValue += new SystemConfigBase.SaveDoubleValueEventArgs(systemConfigBase_SaveDoubleValue);
                systemConfigBase.TagSelected += new SystemConfigBase.TagSelectedEventArgs(systemConfigBase_TagSelected);
                systemConfigBase.ShowDialog();
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.Error);
            }
        }


        protected virtual void factoryConfigBase_SaveDoubleValue(int LineNo, SystemEnum.SystemSettingTypeEnum SystemSettingType, Dictionary<int, double> dicValue)
        {
            try
            {
 
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.Error);
            }


        }

        protected virtual void factoryConfigBase_SaveBoolenValue(int LineNo, SystemEnum.SystemSettingTypeEnum SystemSettingType, Dictionary<int, bool> dicValue)
        {
            // Forwards line-1 boolean settings of type MachineType, BucketType or EmptyMachine to
            // the active driver's SaveBoolenParameter. Other lines and other setting types are
            // ignored without logging.
            try
            {

                if (LineNo == 1)
                {

                    if (systemSetting.CommType == 0)
                    {
                        switch (SystemSettingType)
                        {
                            case SystemSettingTypeEnum.MachineType:

                                if (velrinixScale != null)
                                {
                                    // The dictionary is handed over as received, so the dialog
                                    // decides which keys and values it contains.
                                    velrinixScale.SaveBoolenParameter(SystemSettingTypeEnum.MachineType, dicValue);
                                }

                                break;
                            case SystemSettingTypeEnum.BucketType:

                                if (velrinixScale!=null)
                                {
                                    velrinixScale.SaveBoolenParameter(SystemSettingTypeEnum.BucketType, dicValue);
                                }

                                break;
                            case SystemSettingTypeEnum.EmptyMachine:

                                if (velrinixScale != null)
                                {
                                    velrinixScale.SaveBoolenParameter(SystemSettingTypeEnum.EmptyMachine, dicValue);
                                }

                                break;
                        }
                    }
                    else if (systemSetting.CommType == 1)
                    {
                        // The same three setting types are forwarded to opcScale.
                        switch (SystemSettingType)
                        {
                            case SystemSettingTypeEnum.MachineType:

                                if (opcScale != null)
                                {
                                    opcScale.SaveBoolenParameter(SystemSettingTypeEnum.MachineType, dicValue);
                                }

                                break;
                            case SystemSettingTypeEnum.BucketType:

                                if (opcScale != null)
                                {
                                    opcScale.SaveBoolenParameter(SystemSettingTypeEnum.BucketType, dicValue);
                                }

                                break;
                            case SystemSettingTypeEnum.EmptyMachine:

                                if (opcScale != null)
                                {
                                    opcScale.SaveBoolenParameter(SystemSettingTypeEnum.EmptyMachine, dicValue);
                                }

                                break;
                        }
                    }
                    else if (systemSetting.CommType == 2)
                    {

                        // The same three setting types are forwarded to subScale.
                        switch (SystemSettingType)
                        {
                            case SystemSettingTypeEnum.MachineType:

                                if (subScale != null)
                                {
                                    subScale.SaveBoolenParameter(SystemSettingTypeEnum.MachineType, dicValue);
                                }

                                break;
                            case SystemSettingTypeEnum.BucketType:

                                if (subScale != null)
                                {
                                    subScale.SaveBoolenParameter(SystemSettingTypeEnum.BucketType, dicValue);
                                }

                                break;
                            case SystemSettingTypeEnum.EmptyMachine:

                                if (subScale != null)
                                {
                                    subScale.SaveBoolenParameter(SystemSettingTypeEnum.EmptyMachine, dicValue);
                                }

                                break;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.Error);
            }
        }

        protected virtual void systemConfigBase_SaveDoubleValue(int LineNo, SystemEnum.SystemSettingTypeEnum SystemSettingType, Dictionary<int, double> dicValue)
        {
            // Forwards line-1 numeric settings for VibrationOpen, VibrationClose, MeasuringTimeout
            // and OtherSystemParameter to the active driver's SaveDoubleParameter. Any other line
            // or setting type is dropped without logging.
            try
            {
 
                // The line filter matches the boolean handler, so settings for other lines never
                // reach a driver.
                if (LineNo == 1)
                {

                    if (systemSetting.CommType == 0)
                    {
                        switch (SystemSettingType)
                        {
                            case SystemSettingTypeEnum.VibrationOpen:

                                if (velrinixScale != null)
                                {
                                    velrinixScale.SaveDoubleParameter(SystemSettingTypeEnum.VibrationOpen, dicValue);
                                }

                                break;
                            case SystemSettingTypeEnum.VibrationClose:

                                if (velrinixScale != null)
                                {
                                    velrinixScale.SaveDoubleParameter(SystemSettingTypeEnum.VibrationClose, dicValue);
                                }

                                break;
                            case SystemSettingTypeEnum.MeasuringTimeout:

                                if (velrinixScale != null)
                                {
                                    velrinixScale.SaveDoubleParameter(SystemSettingTypeEnum.MeasuringTimeout, dicValue);
                                }

                                break;
                            case SystemSettingTypeEnum.OtherSystemParameter:

                                if (velrinixScale != null)
                                {
                                    velrinixScale.SaveDoubleParameter(SystemSettingTypeEnum.OtherSystemParameter, dicValue);
                                }

                                break;
                        }
                    }
                    else if (systemSetting.CommType == 1)
                    {
                        // For opcScale the same four setting types are forwarded with the
                        // dictionary unchanged.
                        switch (SystemSettingType)
                        {
                            case SystemSettingTypeEnum.VibrationOpen:

                                if (opcScale != null)
                                {
                                    opcScale.SaveDoubleParameter(SystemSettingTypeEnum.VibrationOpen, dicValue);
                                }

                                break;
                            case SystemSettingTypeEnum.VibrationClose:

                                if (opcScale != null)
                                {
                                    opcScale.SaveDoubleParameter(SystemSettingTypeEnum.VibrationClose, dicValue);
                                }

                                break;
                            case SystemSettingTypeEnum.MeasuringTimeout:

                                if (opcScale != null)
                                {
                                    opcScale.SaveDoubleParameter(SystemSettingTypeEnum.MeasuringTimeout, dicValue);
                                }

                                break;
                            case SystemSettingTypeEnum.OtherSystemParameter:

                                if (opcScale != null)
                                {
                                    opcScale.SaveDoubleParameter(SystemSettingTypeEnum.OtherSystemParameter, dicValue);
                                }

                                break;
                        }
                    }
                    else if (systemSetting.CommType == 2)
                    {

                        switch (SystemSettingType)
                        {
                            case SystemSettingTypeEnum.VibrationOpen:

                                if (subScale != null)
                                {
                                    subScale.SaveDoubleParameter(SystemSettingTypeEnum.VibrationOpen, dicValue);
                                }

                                break;
                            case SystemSettingTypeEnum.VibrationClose:

                                if (subScale != null)
                                {
                                    subScale.SaveDoubleParameter(SystemSettingTypeEnum.VibrationClose, dicValue);
                                }

                                break;
                            case SystemSettingTypeEnum.MeasuringTimeout:

                                if (subScale != null)
                                {
                                    subScale.SaveDoubleParameter(SystemSettingTypeEnum.MeasuringTimeout, dicValue);
                                }

                                break;
                            case SystemSettingTypeEnum.OtherSystemParameter:

                                if (subScale != null)
                                {
                                    subScale.SaveDoubleParameter(SystemSettingTypeEnum.OtherSystemParameter, dicValue);
                                }

                                break;
                        }
                    }

                }
            }

            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.Error);
            }
        }

        protected virtual void systemConfigBase_SaveBoolenValue(int LineNo, SystemEnum.SystemSettingTypeEnum SystemSettingType, Dictionary<int, bool> dicValue)
        {
            try
            {
                if (systemSetting.CommType == 0)
                {
                }
                else if (systemSetting.CommType == 1)
                {
                }
                else if (systemSetting.CommType == 2)
                {
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.Error);
            }


        }


        protected virtual void factoryConfigBase_TagSelected(int LineNo, SystemEnum.SystemSettingTypeEnum SystemSettingType)
        {
            try
            {

                if (LineNo == 1)
                {

                    if (systemSetting.CommType == 0)
                    {
                        if (velrinixScale != null)
                        {
                            // The selected setting type is handed straight to the driver, and
                            // nothing is returned to the dialog from here.
                            velrinixScale.GetParameter(SystemSettingType);
                            
                        }

                    }
                    else if (systemSetting.CommType == 1)
                    {
                        if (opcScale != null)
                        {
                         
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.Error);
            }

        }


        protected virtual void systemConfigBase_TagSelected(int LineNo, SystemEnum.SystemSettingTypeEnum SystemSettingType)
        {

            try
            {

                if (LineNo == 1)
                {

                    if (systemSetting.CommType == 0)
                    {
                        if (velrinixScale != null)
                        {
                            // GetParameter receives whatever type the dialog reports, without
                            // filtering to the types the system save handlers accept.
                            velrinixScale.GetParameter(SystemSettingType);

                        }

                    }
                    else if (systemSetting.CommType == 1)
                    {

                        if (opcScale != null)
                        {

                        }
                    }

                }


            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.Error);
            }
        }

        #endregion
    }

}
