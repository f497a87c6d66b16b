using AutoScale.Business.StationUI;
using AutoScale.Model;
using Common;
using DeviceService;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using FormulaModel = AutoScale.Business.StationUI.FormulaModel;


namespace AutoScale.Business.PropertyUI
{
    /// <summary>
    /// 实时重量信息
    /// </summary>
    public class RealTimeWeighingNotify : INotifyPropertyChanged
    {
        #region  字段属性

        /// <summary>
        /// 通讯
        /// </summary>
        private FatekProtocol FpWeighing_1;
        /// <summary>
        /// Channels 2 to 20 each get their own instance in the same way as FpWeighing_1. Every
        /// NO_Metering_n stop edge calls the FpWeighing_n with the same n, and all of these fields
        /// stay null when the constructor finds no device service.
        /// </summary>
        private FatekProtocol FpWeighing_2;
        private FatekProtocol FpWeighing_3;
        private FatekProtocol FpWeighing_4;
        private FatekProtocol FpWeighing_5;
        private FatekProtocol FpWeighing_6;
        private FatekProtocol FpWeighing_7;
        private FatekProtocol FpWeighing_8;
        private FatekProtocol FpWeighing_9;
        private FatekProtocol FpWeighing_10;
        private FatekProtocol FpWeighing_11;
        private FatekProtocol FpWeighing_12;
        private FatekProtocol FpWeighing_13;
        private FatekProtocol FpWeighing_14;
        private FatekProtocol FpWeighing_15;
        private FatekProtocol FpWeighing_16;
        private FatekProtocol FpWeighing_17;
        private FatekProtocol FpWeighing_18;
        private FatekProtocol FpWeighing_19;
        /// <summary>
        /// FpWeighing_n and NO_Metering_n share their number n, from 1 to 20. Adding a channel
        /// means a new field here, a new subscription in the constructor, a new metering setter and
        /// a new register key in the reply handler, and all four must agree on the number.
        /// </summary>
        private FatekProtocol FpWeighing_20;

        /// <summary>
        /// Extra protocol instance that is created here and hooked to the shared completion handler
        /// in the constructor. Any result it returns goes through the same register-key routing as
        /// the per-channel objects.
        /// </summary>
        private FatekProtocol FpWeighing = new FatekProtocol();

        /// <summary>
        /// 部属画面中微机称站 A 名称
        /// </summary>
        public string StationName = "MMicroScale01";
        /// <summary>
        /// 部属画面中微机称站对象 A 
        /// </summary>
        private Business.Common.SystemClass.DeviceService deviceService = null;

        /// <summary>
        /// Business object that stores each completed weighing against its work order and batch.
        /// </summary>
        private AutoScale.BLL.Forms.B_WeighingRecord bWeighingRecord;

        #endregion

        #region  属性变更通知

        /// <summary>
        /// Listeners receive only the property name as text, so each setter's string literal must
        /// match its property exactly. A renamed property whose literal still carries the old name
        /// leaves every binding on the new name stale, with no compile error.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when at least one listener is attached. Every property
        /// setter below reports through this method.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            // With no subscriber the delegate is null, and invoking it directly would throw
            // NullReferenceException. This check is what lets an instance that nothing binds to
            // still have its properties set by the metering and reply code.
            if (PropertyChanged != null)
            {
                // The sender is always this instance, so a handler attached to several notifiers
                // can tell which one changed.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
        #region  实时称重值

        /// <summary>
        /// Live weight shown for channel 1. Like the other NO_n weights, it raises a change only
        /// when the new value differs.
        /// </summary>
        private decimal _NO_1 = 0;
        /// <summary>
        /// Decimal equality compares numeric value, so assigning 1.00 over a stored 1.0 counts as
        /// unchanged and raises nothing, while the stored value keeps its earlier scale of 1.0.
        /// </summary>
        public decimal NO_1
        {
            get { return _NO_1; }
            set
            {
                // Comparing before storing keeps repeated identical writes, such as a poll that
                // reports the same weight many times, from sending a notification for each one.
                if (_NO_1 != value)
                {
                    _NO_1 = value;
                    OnPropertyChanged("NO_1");
                }
            }
        }
        /// <summary>
        /// NO_2 to NO_10 follow NO_1 exactly: each starts at 0, compares by decimal value, and
        /// raises a change under its own name only when the value differs.
        /// </summary>
        private decimal _NO_2 = 0;
        public decimal NO_2
        {
            get { return _NO_2; }
            set
            {
                if (_NO_2 != value)
                {
                    _NO_2 = value;
                    OnPropertyChanged("NO_2");
                }
            }
        }
        private decimal _NO_3 = 0;
        public decimal NO_3
        {
            get { return _NO_3; }
            set
            {
                if (_NO_3 != value)
                {
                    _NO_3 = value;
                    OnPropertyChanged("NO_3");
                }
            }
        }
        private decimal _NO_4 = 0;
        public decimal NO_4
        {
            get { return _NO_4; }
            set
            {
                if (_NO_4 != value)
                {
                    _NO_4 = value;
                    OnPropertyChanged("NO_4");
                }
            }
        }
        private decimal _NO_5 = 0;
        public decimal NO_5
        {
            get { return _NO_5; }
            set
            {
                if (_NO_5 != value)
                {
                    _NO_5 = value;
                    OnPropertyChanged("NO_5");
                }
            }
        }
        private decimal _NO_6 = 0;
        public decimal NO_6
        {
            get { return _NO_6; }
            set
            {
                if (_NO_6 != value)
                {
                    _NO_6 = value;
                    OnPropertyChanged("NO_6");
                }
            }
        }
        private decimal _NO_7 = 0;
        public decimal NO_7
        {
            get { return _NO_7; }
            set
            {
                if (_NO_7 != value)
                {
                    _NO_7 = value;
                    OnPropertyChanged("NO_7");
                }
            }
        }
        private decimal _NO_8 = 0;
        public decimal NO_8
        {
            get { return _NO_8; }
            set
            {
                if (_NO_8 != value)
                {
                    _NO_8 = value;
                    OnPropertyChanged("NO_8");
                }
            }
        }
        private decimal _NO_9 = 0;
        public decimal NO_9
        {
            get { return _NO_9; }
            set
            {
                if (_NO_9 != value)
                {
                    _NO_9 = value;
                    OnPropertyChanged("NO_9");
                }
            }
        }
        /// <summary>
        /// There are ten live-weight properties, NO_1 to NO_10, while the metering, bucket-lock and
        /// bucket-count properties run to twenty. None of the setters in this class ties a live
        /// weight to a channel's metering flag.
        /// </summary>
        private decimal _NO_10 = 0;
        public decimal NO_10
        {
            get { return _NO_10; }
            set
            {
                if (_NO_10 != value)
                {
                    _NO_10 = value;
                    OnPropertyChanged("NO_10");
                }
            }
        }

        /// <summary>
        /// Metering flag for channel 1. A rising edge loads the channel's set point from
        /// scheduling. A falling edge asks the controller for the final weight. The work runs only
        /// when the value actually changes, so writing the same state twice neither re-reads nor
        /// re-requests.
        /// </summary>
        private Boolean _NO_Metering_1 = false;
        /// <summary>
        /// Each assignment that flips the flag runs its set-point lookup or its ReadSeriesData call
        /// inside the setter, on the caller's thread, before the assignment returns.
        /// </summary>
        public Boolean NO_Metering_1
        {
            get { return _NO_Metering_1; }
            set
            {
                // Starting from the initial false, a first write of false fails this check and
                // does nothing, so a stop edge only happens after a true has been written.
                if (_NO_Metering_1 != value)
                {
                    // The backing field changes before the edge work, so anything that reads
                    // NO_Metering_1 during that work already sees the new state. If the work
                    // throws, the field keeps the new value but no change is announced for it.
                    _NO_Metering_1 = value;
                    // true is the start edge and false the stop edge; the outer comparison
                    // guarantees that the flag really flipped before either branch runs.
                    if (value)
                    {
                        // With nothing in ScaleIndex there is no scheduling slot to read a set
                        // point from, so the shared set point is cleared instead.
                        if (MicroScale.ScaleIndex.Count() > 0)
                        {
                            // The slot read below is at position ScaleIndex.Count()-1, so the
                            // queue must hold at least ScaleIndex.Count() items. Otherwise
                            // ElementAt would throw. For example, with 3 indexes and only 2 queued
                            // models, the set point falls back to 0.
                            if (MicroScale.qScaleSchedulingModels.Count < MicroScale.ScaleIndex.Count())
                            {
                                // Example: 2 indexes with 1 queued model gives 1 < 2, so element 1
                                // is never requested and the pair's set point drops to 0.
                                NO_SetWeight_1 = 0;
                            }
                            else
                            {
                                // For channel pair 1 the slot is the last one counted by
                                // ScaleIndex. With 3 indexes this reads queue element 2. Only the
                                // first formula line whose ChannelNo equals "NO.01" is used.
                                var FormulaModel = MicroScale.qScaleSchedulingModels.ElementAt(MicroScale.ScaleIndex.Count() - 1).listFormulaModels
                                     .Where(w => w.ChannelNo == "NO.01").FirstOrDefault();
                                // A slot with no "NO.01" line yields null from FirstOrDefault, and
                                // the set point drops to 0 instead of keeping the value from an
                                // earlier job.
                                if (FormulaModel != null)
                                {
                                    // The set value is multiplied by 1000 before display. For
                                    // example, 1.25 becomes 1250. The round trip through double
                                    // and string turns the product back into a decimal for the
                                    // property.
                                    NO_SetWeight_1 = decimal.Parse(double.Parse((FormulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_1 = 0;
                                }
                            }
                        }
                        else
                        {
                            // No queue element is touched in this branch, so an empty ScaleIndex
                            // together with an empty queue also lands here without error.
                            NO_SetWeight_1 = 0;
                        }
                    }
                    else
                    {
                        // Metering stopped, so look up this channel's weight register. A missing
                        // station service, "GetWeighing" group or "01" device only skips the read.
                        var device = GetWeighingDevice("01");
                        // GetWeighingDevice returns null whenever deviceService is null, so the
                        // null FpWeighing_1 left behind by an early constructor return is never
                        // dereferenced here.
                        if (device != null)
                        {
                            // Reads one value from the device's address over the station's
                            // connection. The port text must parse as an int. The result arrives
                            // later through FpWeighing_ReadSeriesDataComplete, not here.
                            FpWeighing_1.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.a2_LSR, device.IO_Address, 1);
                        }
                        // Clears the shared set point as soon as metering stops, whether or not a
                        // read was sent. Channel 2 writes the same property, so the last edge of
                        // either channel decides what is shown.
                        NO_SetWeight_1 = 0;
                    }
                    // The change is announced after the set-point work, so a listener reacting to
                    // the metering flag already sees the updated set point.
                    OnPropertyChanged("NO_Metering_1");
                }
            }
        }
        /// <summary>
        /// Channel 2 shares NO_SetWeight_1 and the same scheduling slot with channel 1. Only the
        /// formula line "NO.02", the device title "02" and the protocol instance FpWeighing_2
        /// differ.
        /// </summary>
        private Boolean _NO_Metering_2 = false;
        /// <summary>
        /// Because channels 1 and 2 write the same set point, a start edge on channel 1 followed by
        /// a stop edge on channel 2 leaves NO_SetWeight_1 at 0, even while channel 1 is still
        /// metering.
        /// </summary>
        public Boolean NO_Metering_2
        {
            get { return _NO_Metering_2; }
            set
            {
                if (_NO_Metering_2 != value)
                {
                    _NO_Metering_2 = value;
                    if (value)
                    {
                        // Same rule as channel 1: no index means no slot, so the shared set point
                        // becomes 0.
                        if (MicroScale.ScaleIndex.Count() > 0)
                        {
                            // Example: 3 indexes with 2 queued models gives 2 < 3, so element 2 is
                            // not read and channel 2 shows 0 on the shared set point.
                            if (MicroScale.qScaleSchedulingModels.Count < MicroScale.ScaleIndex.Count())
                            {
                                NO_SetWeight_1 = 0;
                            }
                            else
                            {
                                // Same slot as channel 1 (ScaleIndex.Count()-1). Only the "NO.02"
                                // formula line is used.
                                var FormulaModel = MicroScale.qScaleSchedulingModels.ElementAt(MicroScale.ScaleIndex.Count() - 1).listFormulaModels
                                     .Where(w => w.ChannelNo == "NO.02").FirstOrDefault();
                                // If the slot lists only a "NO.01" line, channel 2 finds nothing
                                // here and clears the value that channel 1 may have loaded from
                                // the same slot.
                                if (FormulaModel != null)
                                {
                                    // Example: a SetValue of 0.5 becomes 500 on NO_SetWeight_1.
                                    NO_SetWeight_1 = decimal.Parse(double.Parse((FormulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_1 = 0;
                                }
                            }
                        }
                        else
                        {
                            NO_SetWeight_1 = 0;
                        }
                    }
                    else
                    {
                        // Metering stopped: request channel 2's weight from the "GetWeighing"
                        // device titled "02". The group must be configured for this lookup to
                        // succeed.
                        var device = GetWeighingDevice("02");
                        // Device title "02" is looked up fresh in the "GetWeighing" group on every
                        // stop edge. The device's IO_Address, not the channel number, decides
                        // which address the controller is asked to read.
                        if (device != null)
                        {
                            // int.Parse throws FormatException on port text that is not a whole
                            // number. The exception leaves the setter after the backing field has
                            // changed, so NO_SetWeight_1 is not cleared, no change is announced,
                            // and writing false again does not retry because the flag is already
                            // false.
                            FpWeighing_2.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.a2_LSR, device.IO_Address, 1);
                        }
                        NO_SetWeight_1 = 0;
                    }
                    OnPropertyChanged("NO_Metering_2");
                }
            }
        }

        /// <summary>
        /// Channel 3 starts pair 2. It writes NO_SetWeight_2 and reads the slot one before the last
        /// counted one.
        /// </summary>
        private Boolean _NO_Metering_3 = false;
        /// <summary>
        /// Channel 3 opens the second pair, so its guards sit one step higher than pair 1's: more
        /// than one index, and a queue of at least Count()-1 models.
        /// </summary>
        public Boolean NO_Metering_3
        {
            get { return _NO_Metering_3; }
            set
            {
                if (_NO_Metering_3 != value)
                {
                    _NO_Metering_3 = value;
                    if (value)
                    {
                        // At least two indexes are needed because the slot read is at
                        // ScaleIndex.Count()-2.
                        if (MicroScale.ScaleIndex.Count() > 1)
                        {
                            // Guard against reading past the queue. For example, with 4 indexes
                            // the queue must hold at least 3 models before element 2 is read.
                            if (MicroScale.qScaleSchedulingModels.Count < MicroScale.ScaleIndex.Count() - 1)
                            {
                                // Example: 4 indexes with 2 models gives 2 < 3, so element 2 is
                                // not read and NO_SetWeight_2 shows 0.
                                NO_SetWeight_2 = 0;
                            }
                            else
                            {
                                // With 4 indexes this reads queue element 2. Only the "NO.03"
                                // formula line supplies the set point.
                                var FormulaModel = MicroScale.qScaleSchedulingModels.ElementAt(MicroScale.ScaleIndex.Count() - 2).listFormulaModels
                                    .Where(w => w.ChannelNo == "NO.03").FirstOrDefault();
                                // A missing "NO.03" line in that slot clears pair 2's set point
                                // instead of keeping the previous value.
                                if (FormulaModel != null)
                                {
                                    // Only NO_SetWeight_2 changes here; NO_SetWeight_1 and channel
                                    // 1's state stay untouched by channel 3's edges.
                                    NO_SetWeight_2 = decimal.Parse(double.Parse((FormulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_2 = 0;
                                }
                            }
                        }
                        else
                        {
                            // With 0 or 1 index the slot Count()-2 would be below 0, so pair 2 is
                            // cleared without touching the queue.
                            NO_SetWeight_2 = 0;
                        }
                    }
                    else
                    {
                        // Metering stopped on channel 3: request its weight through FpWeighing_3.
                        // The reply lands in the shared handler under register DD02304.
                        var device = GetWeighingDevice("03");
                        // No "03" device, or no "GetWeighing" group at all, means no request and
                        // therefore no reply, yet NO_SetWeight_2 is still cleared below.
                        if (device != null)
                        {
                            // Sends through FpWeighing_3, so channel 3 never shares a protocol
                            // object with channel 4 or with the extra FpWeighing instance.
                            FpWeighing_3.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.a2_LSR, device.IO_Address, 1);
                        }
                        NO_SetWeight_2 = 0;
                    }
                    // Announced last, after NO_SetWeight_2 already carries its new value.
                    OnPropertyChanged("NO_Metering_3");
                }
            }
        }
        /// <summary>
        /// Channel 4 shares NO_SetWeight_2 and scheduling slot Count()-2 with channel 3.
        /// </summary>
        private Boolean _NO_Metering_4 = false;
        /// <summary>
        /// Channel 4 uses the same guards as channel 3, so both channels of pair 2 agree on whether
        /// a slot exists and which one it is; they differ only in the formula line they pick.
        /// </summary>
        public Boolean NO_Metering_4
        {
            get { return _NO_Metering_4; }
            set
            {
                if (_NO_Metering_4 != value)
                {
                    _NO_Metering_4 = value;
                    if (value)
                    {
                        if (MicroScale.ScaleIndex.Count() > 1)
                        {
                            // Example: 3 indexes with 2 models gives 2 < 2 as false, so element 1
                            // is read for the "NO.04" line.
                            if (MicroScale.qScaleSchedulingModels.Count < MicroScale.ScaleIndex.Count() - 1)
                            {
                                NO_SetWeight_2 = 0;
                            }
                            else
                            {
                                // Same slot as channel 3, Count()-2; only the "NO.04" line
                                // supplies this channel's value.
                                var FormulaModel = MicroScale.qScaleSchedulingModels.ElementAt(MicroScale.ScaleIndex.Count() - 2).listFormulaModels
                                   .Where(w => w.ChannelNo == "NO.04").FirstOrDefault();
                                if (FormulaModel != null)
                                {
                                    // Example: a SetValue of 2 becomes 2000 on NO_SetWeight_2.
                                    NO_SetWeight_2 = decimal.Parse(double.Parse((FormulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_2 = 0;
                                }
                            }
                        }
                        else
                        {
                            // Reached with at most one index; pair 2 then has no slot of its own,
                            // so its set point reads 0.
                            NO_SetWeight_2 = 0;
                        }
                    }
                    else
                    {
                        // Requests channel 4's final weight through FpWeighing_4. The set point of
                        // pair 2 is cleared afterwards whatever the lookup found.
                        var device = GetWeighingDevice("04");
                        if (device != null)
                        {
                            // The reply handler treats key DD02306 as channel 4 and files its
                            // weight under ScaleIndex[1], the same index as channel 3.
                            FpWeighing_4.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.a2_LSR, device.IO_Address, 1);
                        }
                        NO_SetWeight_2 = 0;
                    }
                    OnPropertyChanged("NO_Metering_4");
                }
            }
        }
        /// <summary>
        /// Channel 5 starts pair 3. It writes NO_SetWeight_3 and reads slot ScaleIndex.Count()-3.
        /// </summary>
        private Boolean _NO_Metering_5 = false;
        /// <summary>
        /// Pair 3 needs three indexes before any slot is counted for it; with exactly three it
        /// reads element 0.
        /// </summary>
        public Boolean NO_Metering_5
        {
            get { return _NO_Metering_5; }
            set
            {
                if (_NO_Metering_5 != value)
                {
                    _NO_Metering_5 = value;
                    if (value)
                    {
                        // Three indexes are needed before slot Count()-3 exists.
                        if (MicroScale.ScaleIndex.Count() > 2)
                        {
                            // The queue must hold at least Count()-2 models. For example, with 5
                            // indexes it needs 3, and element 2 is read.
                            if (MicroScale.qScaleSchedulingModels.Count < MicroScale.ScaleIndex.Count() - 2)
                            {
                                // Example: 5 indexes with 2 models gives 2 < 3, so the slot is
                                // skipped and pair 3 shows 0.
                                NO_SetWeight_3 = 0;
                            }
                            else
                            {
                                // With 3 indexes this reads element 0; with 7 indexes it reads
                                // element 4, provided the queue holds at least 5 models.
                                var FormulaModel = MicroScale.qScaleSchedulingModels.ElementAt(MicroScale.ScaleIndex.Count() - 3).listFormulaModels
                                   .Where(w => w.ChannelNo == "NO.05").FirstOrDefault();
                                if (FormulaModel != null)
                                {
                                    // Example: a SetValue of 0.125 becomes 125 on NO_SetWeight_3.
                                    NO_SetWeight_3 = decimal.Parse(double.Parse((FormulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_3 = 0;
                                }
                            }
                        }
                        else
                        {
                            // With 0, 1 or 2 indexes the slot Count()-3 would be negative, so the
                            // set point is cleared instead.
                            NO_SetWeight_3 = 0;
                        }
                    }
                    else
                    {
                        // Requests channel 5's final weight through FpWeighing_5. The reply routes
                        // by register DD02308.
                        var device = GetWeighingDevice("05");
                        if (device != null)
                        {
                            FpWeighing_5.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.a2_LSR, device.IO_Address, 1);
                        }
                        // Cleared even when no read was sent because the "05" device or its group
                        // was not found.
                        NO_SetWeight_3 = 0;
                    }
                    OnPropertyChanged("NO_Metering_5");
                }
            }
        }
        /// <summary>
        /// Channel 6 shares NO_SetWeight_3 and slot Count()-3 with channel 5.
        /// </summary>
        private Boolean _NO_Metering_6 = false;
        /// <summary>
        /// Channel 6 mirrors channel 5 apart from the "NO.06" line, the "06" device and
        /// FpWeighing_6, so changing the slot arithmetic for pair 3 means changing both setters in
        /// step.
        /// </summary>
        public Boolean NO_Metering_6
        {
            get { return _NO_Metering_6; }
            set
            {
                if (_NO_Metering_6 != value)
                {
                    _NO_Metering_6 = value;
                    if (value)
                    {
                        if (MicroScale.ScaleIndex.Count() > 2)
                        {
                            // Example: 6 indexes need at least 4 queued models before element 3 is
                            // read for the "NO.06" line.
                            if (MicroScale.qScaleSchedulingModels.Count < MicroScale.ScaleIndex.Count() - 2)
                            {
                                NO_SetWeight_3 = 0;
                            }
                            else
                            {
                                var FormulaModel = MicroScale.qScaleSchedulingModels.ElementAt(MicroScale.ScaleIndex.Count() - 3).listFormulaModels
                                   .Where(w => w.ChannelNo == "NO.06").FirstOrDefault();
                                if (FormulaModel != null)
                                {
                                    NO_SetWeight_3 = decimal.Parse(double.Parse((FormulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_3 = 0;
                                }
                            }
                        }
                        else
                        {
                            // Reached with fewer than three indexes.
                            NO_SetWeight_3 = 0;
                        }
                    }
                    else
                    {
                        // A missing "06" device is skipped without any log entry, so the only sign
                        // is a weight for channel 6 that never arrives.
                        var device = GetWeighingDevice("06");
                        if (device != null)
                        {
                            // The reply handler treats key DD02310 as channel 6 and files its
                            // weight under ScaleIndex[2].
                            FpWeighing_6.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.a2_LSR, device.IO_Address, 1);
                        }
                        NO_SetWeight_3 = 0;
                    }
                    OnPropertyChanged("NO_Metering_6");
                }
            }
        }
        /// <summary>
        /// Channel 7 starts pair 4. It writes NO_SetWeight_4 and reads slot ScaleIndex.Count()-4.
        /// </summary>
        private Boolean _NO_Metering_7 = false;
        /// <summary>
        /// Pair 4 needs more than three indexes; with exactly four it reads element 0.
        /// </summary>
        public Boolean NO_Metering_7
        {
            get { return _NO_Metering_7; }
            set
            {
                if (_NO_Metering_7 != value)
                {
                    _NO_Metering_7 = value;
                    if (value)
                    {
                        // Fewer than four indexes skip straight to clearing NO_SetWeight_4.
                        if (MicroScale.ScaleIndex.Count() > 3)
                        {
                            // The queue must reach Count()-3 models. For example, with 6 indexes
                            // at least 3 models are needed before element 2 is read.
                            if (MicroScale.qScaleSchedulingModels.Count < MicroScale.ScaleIndex.Count() - 3)
                            {
                                // Example: 6 indexes with 2 models gives 2 < 3, so pair 4 is
                                // cleared.
                                NO_SetWeight_4 = 0;
                            }
                            else
                            {
                                // With 4 indexes this reads element 0; with 9 indexes it reads
                                // element 5, provided at least 6 models are queued.
                                var FormulaModel = MicroScale.qScaleSchedulingModels.ElementAt(MicroScale.ScaleIndex.Count() - 4).listFormulaModels
                                  .Where(w => w.ChannelNo == "NO.07").FirstOrDefault();
                                if (FormulaModel != null)
                                {
                                    NO_SetWeight_4 = decimal.Parse(double.Parse((FormulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_4 = 0;
                                }
                            }
                        }
                        else
                        {
                            NO_SetWeight_4 = 0;
                        }
                    }
                    else
                    {
                        // Requests channel 7's final weight through FpWeighing_7.
                        var device = GetWeighingDevice("07");
                        // The "07" device is looked up each time the flag falls, so a device
                        // present in the group by then is found even if it was absent at
                        // construction.
                        if (device != null)
                        {
                            // The reply handler treats key DD02312 as channel 7 and files its
                            // weight under ScaleIndex[3].
                            FpWeighing_7.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.a2_LSR, device.IO_Address, 1);
                        }
                        NO_SetWeight_4 = 0;
                    }
                    OnPropertyChanged("NO_Metering_7");
                }
            }
        }
        /// <summary>
        /// Channel 8 shares NO_SetWeight_4 and slot Count()-4 with channel 7.
        /// </summary>
        private Boolean _NO_Metering_8 = false;
        /// <summary>
        /// Channel 8 mirrors channel 7, differing only in the "NO.08" line, the "08" device and
        /// FpWeighing_8.
        /// </summary>
        public Boolean NO_Metering_8
        {
            get { return _NO_Metering_8; }
            set
            {
                if (_NO_Metering_8 != value)
                {
                    _NO_Metering_8 = value;
                    if (value)
                    {
                        if (MicroScale.ScaleIndex.Count() > 3)
                        {
                            // Example: 4 indexes with 1 model gives 1 < 1 as false, so element 0
                            // is read.
                            if (MicroScale.qScaleSchedulingModels.Count < MicroScale.ScaleIndex.Count() - 3)
                            {
                                NO_SetWeight_4 = 0;
                            }
                            else
                            {
                                var FormulaModel = MicroScale.qScaleSchedulingModels.ElementAt(MicroScale.ScaleIndex.Count() - 4).listFormulaModels
                                 .Where(w => w.ChannelNo == "NO.08").FirstOrDefault();
                                if (FormulaModel != null)
                                {
                                    // Example: a SetValue of 1.5 becomes 1500 on NO_SetWeight_4.
                                    NO_SetWeight_4 = decimal.Parse(double.Parse((FormulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_4 = 0;
                                }
                            }
                        }
                        else
                        {
                            NO_SetWeight_4 = 0;
                        }
                    }
                    else
                    {
                        var device = GetWeighingDevice("08");
                        if (device != null)
                        {
                            // The reply handler treats key DD02314 as channel 8 and files its
                            // weight under ScaleIndex[3].
                            FpWeighing_8.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.a2_LSR, device.IO_Address, 1);
                        }
                        NO_SetWeight_4 = 0;
                    }
                    OnPropertyChanged("NO_Metering_8");
                }
            }
        }
        /// <summary>
        /// Channel 9 starts pair 5. It writes NO_SetWeight_5 and reads slot ScaleIndex.Count()-5.
        /// </summary>
        private Boolean _NO_Metering_9 = false;
        /// <summary>
        /// Pair 5 needs more than four indexes; with exactly five it reads element 0.
        /// </summary>
        public Boolean NO_Metering_9
        {
            get { return _NO_Metering_9; }
            set
            {
                if (_NO_Metering_9 != value)
                {
                    _NO_Metering_9 = value;
                    if (value)
                    {
                        if (MicroScale.ScaleIndex.Count() > 4)
                        {
                            // The queue must reach Count()-4 models before slot Count()-5 is read.
                            if (MicroScale.qScaleSchedulingModels.Count < MicroScale.ScaleIndex.Count() - 4)
                            {
                                // Example: 8 indexes with 3 models gives 3 < 4, so element 3 is
                                // not read and pair 5 shows 0.
                                NO_SetWeight_5 = 0;
                            }
                            else
                            {
                                // With 8 indexes and at least 4 models this reads element 3.
                                var FormulaModel = MicroScale.qScaleSchedulingModels.ElementAt(MicroScale.ScaleIndex.Count() - 5).listFormulaModels
                                   .Where(w => w.ChannelNo == "NO.09").FirstOrDefault();
                                if (FormulaModel != null)
                                {
                                    NO_SetWeight_5 = decimal.Parse(double.Parse((FormulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_5 = 0;
                                }
                            }
                        }
                        else
                        {
                            // Reached with four or fewer indexes.
                            NO_SetWeight_5 = 0;
                        }
                    }
                    else
                    {
                        var device = GetWeighingDevice("09");
                        if (device != null)
                        {
                            // The reply handler treats key DD02316 as channel 9 and files its
                            // weight under ScaleIndex[4].
                            FpWeighing_9.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.a2_LSR, device.IO_Address, 1);
                        }
                        NO_SetWeight_5 = 0;
                    }
                    OnPropertyChanged("NO_Metering_9");
                }
            }
        }
        /// <summary>
        /// Channel 10 shares NO_SetWeight_5 and slot Count()-5 with channel 9.
        /// </summary>
        private Boolean _NO_Metering_10 = false;
        /// <summary>
        /// Channel 10 mirrors channel 9 apart from the "NO.10" line, the "10" device and
        /// FpWeighing_10.
        /// </summary>
        public Boolean NO_Metering_10
        {
            get { return _NO_Metering_10; }
            set
            {
                if (_NO_Metering_10 != value)
                {
                    _NO_Metering_10 = value;
                    if (value)
                    {
                        if (MicroScale.ScaleIndex.Count() > 4)
                        {
                            // Example: 5 indexes with 1 model gives 1 < 1 as false, so element 0
                            // is read.
                            if (MicroScale.qScaleSchedulingModels.Count < MicroScale.ScaleIndex.Count() - 4)
                            {
                                NO_SetWeight_5 = 0;
                            }
                            else
                            {
                                var FormulaModel = MicroScale.qScaleSchedulingModels.ElementAt(MicroScale.ScaleIndex.Count() - 5).listFormulaModels
                                  .Where(w => w.ChannelNo == "NO.10").FirstOrDefault();
                                if (FormulaModel != null)
                                {
                                    // Example: a SetValue of 0.75 becomes 750 on NO_SetWeight_5.
                                    NO_SetWeight_5 = decimal.Parse(double.Parse((FormulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_5 = 0;
                                }
                            }
                        }
                        else
                        {
                            NO_SetWeight_5 = 0;
                        }
                    }
                    else
                    {
                        var device = GetWeighingDevice("10");
                        if (device != null)
                        {
                            // The reply handler treats key DD02318 as channel 10 and files its
                            // weight under ScaleIndex[4].
                            FpWeighing_10.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.a2_LSR, device.IO_Address, 1);
                        }
                        NO_SetWeight_5 = 0;
                    }
                    OnPropertyChanged("NO_Metering_10");
                }
            }
        }
        /// <summary>
        /// Channel 11 starts pair 6. It writes NO_SetWeight_6 and reads slot ScaleIndex.Count()-6.
        /// </summary>
        private Boolean _NO_Metering_11 = false;
        /// <summary>
        /// Pair 6 needs more than five indexes and a queue of at least Count()-5 models before its
        /// slot is read.
        /// </summary>
        public Boolean NO_Metering_11
        {
            get { return _NO_Metering_11; }
            set
            {
                if (_NO_Metering_11 != value)
                {
                    _NO_Metering_11 = value;
                    if (value)
                    {
                        if (MicroScale.ScaleIndex.Count() > 5)
                        {
                            // Example: 9 indexes with 3 models gives 3 < 4, so pair 6 is cleared.
                            if (MicroScale.qScaleSchedulingModels.Count < MicroScale.ScaleIndex.Count() - 5)
                            {
                                NO_SetWeight_6 = 0;
                            }
                            else
                            {
                                // With 6 indexes this reads element 0; with 9 indexes and at least
                                // 4 models, element 3.
                                var FormulaModel = MicroScale.qScaleSchedulingModels.ElementAt(MicroScale.ScaleIndex.Count() - 6).listFormulaModels
                                  .Where(w => w.ChannelNo == "NO.11").FirstOrDefault();
                                if (FormulaModel != null)
                                {
                                    NO_SetWeight_6 = decimal.Parse(double.Parse((FormulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_6 = 0;
                                }
                            }
                        }
                        else
                        {
                            // Reached with five or fewer indexes.
                            NO_SetWeight_6 = 0;
                        }
                    }
                    else
                    {
                        var device = GetWeighingDevice("11");
                        if (device != null)
                        {
                            // The reply handler treats key DD02320 as channel 11 and files its
                            // weight under ScaleIndex[5].
                            FpWeighing_11.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.a2_LSR, device.IO_Address, 1);
                        }
                        NO_SetWeight_6 = 0;
                    }
                    OnPropertyChanged("NO_Metering_11");
                }
            }
        }
        /// <summary>
        /// Channel 12 shares NO_SetWeight_6 and slot Count()-6 with channel 11.
        /// </summary>
        private Boolean _NO_Metering_12 = false;
        /// <summary>
        /// Channel 12 mirrors channel 11 apart from the "NO.12" line, the "12" device and
        /// FpWeighing_12.
        /// </summary>
        public Boolean NO_Metering_12
        {
            get { return _NO_Metering_12; }
            set
            {
                if (_NO_Metering_12 != value)
                {
                    _NO_Metering_12 = value;
                    if (value)
                    {
                        if (MicroScale.ScaleIndex.Count() > 5)
                        {
                            // Example: 7 indexes with 2 models gives 2 < 2 as false, so element 1
                            // is read.
                            if (MicroScale.qScaleSchedulingModels.Count < MicroScale.ScaleIndex.Count() - 5)
                            {
                                NO_SetWeight_6 = 0;
                            }
                            else
                            {
                                var FormulaModel = MicroScale.qScaleSchedulingModels.ElementAt(MicroScale.ScaleIndex.Count() - 6).listFormulaModels
                                .Where(w => w.ChannelNo == "NO.12").FirstOrDefault();
                                if (FormulaModel != null)
                                {
                                    // Example: a SetValue of 3 becomes 3000 on NO_SetWeight_6.
                                    NO_SetWeight_6 = decimal.Parse(double.Parse((FormulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_6 = 0;
                                }
                            }
                        }
                        else
                        {
                            NO_SetWeight_6 = 0;
                        }
                    }
                    else
                    {
                        var device = GetWeighingDevice("12");
                        if (device != null)
                        {
                            // The reply handler treats key DD02322 as channel 12 and files its
                            // weight under ScaleIndex[5].
                            FpWeighing_12.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.a2_LSR, device.IO_Address, 1);
                        }
                        NO_SetWeight_6 = 0;
                    }
                    OnPropertyChanged("NO_Metering_12");
                }
            }
        }
        /// <summary>
        /// Channel 13 starts pair 7. It writes NO_SetWeight_7 and reads slot ScaleIndex.Count()-7.
        /// </summary>
        private Boolean _NO_Metering_13 = false;
        /// <summary>
        /// Pair 7 needs more than six indexes and a queue of at least Count()-6 models.
        /// </summary>
        public Boolean NO_Metering_13
        {
            get { return _NO_Metering_13; }
            set
            {
                if (_NO_Metering_13 != value)
                {
                    _NO_Metering_13 = value;
                    if (value)
                    {
                        if (MicroScale.ScaleIndex.Count() > 6)
                        {
                            // Example: 10 indexes with 3 models gives 3 < 4, so pair 7 is cleared.
                            if (MicroScale.qScaleSchedulingModels.Count < MicroScale.ScaleIndex.Count() - 6)
                            {
                                NO_SetWeight_7 = 0;
                            }
                            else
                            {
                                // With 7 indexes this reads element 0; with 10 indexes and at
                                // least 4 models, element 3.
                                var FormulaModel = MicroScale.qScaleSchedulingModels.ElementAt(MicroScale.ScaleIndex.Count() - 7).listFormulaModels
                                  .Where(w => w.ChannelNo == "NO.13").FirstOrDefault();
                                if (FormulaModel != null)
                                {
                                    NO_SetWeight_7 = decimal.Parse(double.Parse((FormulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_7 = 0;
                                }
                            }
                        }
                        else
                        {
                            // Reached with six or fewer indexes.
                            NO_SetWeight_7 = 0;
                        }
                    }
                    else
                    {
                        var device = GetWeighingDevice("13");
                        if (device != null)
                        {
                            // The reply handler treats key DD02324 as channel 13 and files its
                            // weight under ScaleIndex[6].
                            FpWeighing_13.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.a2_LSR, device.IO_Address, 1);
                        }
                        NO_SetWeight_7 = 0;
                    }
                    OnPropertyChanged("NO_Metering_13");
                }
            }
        }
        /// <summary>
        /// Channel 14 shares NO_SetWeight_7 and slot Count()-7 with channel 13.
        /// </summary>
        private Boolean _NO_Metering_14 = false;
        /// <summary>
        /// Channel 14 mirrors channel 13 apart from the "NO.14" line, the "14" device and
        /// FpWeighing_14.
        /// </summary>
        public Boolean NO_Metering_14
        {
            get { return _NO_Metering_14; }
            set
            {
                if (_NO_Metering_14 != value)
                {
                    _NO_Metering_14 = value;
                    if (value)
                    {
                        if (MicroScale.ScaleIndex.Count() > 6)
                        {
                            // Example: 8 indexes with 2 models gives 2 < 2 as false, so element 1
                            // is read.
                            if (MicroScale.qScaleSchedulingModels.Count < MicroScale.ScaleIndex.Count() - 6)
                            {
                                NO_SetWeight_7 = 0;
                            }
                            else
                            {
                                var FormulaModel = MicroScale.qScaleSchedulingModels.ElementAt(MicroScale.ScaleIndex.Count() - 7).listFormulaModels
                                  .Where(w => w.ChannelNo == "NO.14").FirstOrDefault();
                                if (FormulaModel != null)
                                {
                                    // Example: a SetValue of 0.25 becomes 250 on NO_SetWeight_7.
                                    NO_SetWeight_7 = decimal.Parse(double.Parse((FormulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_7 = 0;
                                }
                            }
                        }
                        else
                        {
                            NO_SetWeight_7 = 0;
                        }
                    }
                    else
                    {
                        var device = GetWeighingDevice("14");
                        if (device != null)
                        {
                            // The reply handler treats key DD02326 as channel 14 and files its
                            // weight under ScaleIndex[6].
                            FpWeighing_14.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.a2_LSR, device.IO_Address, 1);
                        }
                        NO_SetWeight_7 = 0;
                    }
                    OnPropertyChanged("NO_Metering_14");
                }
            }
        }
        /// <summary>
        /// Channel 15 starts pair 8. It writes NO_SetWeight_8 and reads slot ScaleIndex.Count()-8.
        /// </summary>
        private Boolean _NO_Metering_15 = false;
        /// <summary>
        /// Pair 8 needs more than seven indexes and a queue of at least Count()-7 models.
        /// </summary>
        public Boolean NO_Metering_15
        {
            get { return _NO_Metering_15; }
            set
            {
                if (_NO_Metering_15 != value)
                {
                    _NO_Metering_15 = value;
                    if (value)
                    {
                        if (MicroScale.ScaleIndex.Count() > 7)
                        {
                            // Example: 11 indexes with 3 models gives 3 < 4, so pair 8 is cleared.
                            if (MicroScale.qScaleSchedulingModels.Count < MicroScale.ScaleIndex.Count() - 7)
                            {
                                NO_SetWeight_8 = 0;
                            }
                            else
                            {
                                // With 8 indexes this reads element 0; with 11 indexes and at
                                // least 4 models, element 3.
                                var FormulaModel = MicroScale.qScaleSchedulingModels.ElementAt(MicroScale.ScaleIndex.Count() - 8).listFormulaModels
                                  .Where(w => w.ChannelNo == "NO.15").FirstOrDefault();
                                if (FormulaModel != null)
                                {
                                    NO_SetWeight_8 = decimal.Parse(double.Parse((FormulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_8 = 0;
                                }
                            }
                        }
                        else
                        {
                            // Reached with seven or fewer indexes.
                            NO_SetWeight_8 = 0;
                        }
                    }
                    else
                    {
                        var device = GetWeighingDevice("15");
                        if (device != null)
                        {
                            // The reply handler treats key DD02328 as channel 15 and files its
                            // weight under ScaleIndex[7].
                            FpWeighing_15.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.a2_LSR, device.IO_Address, 1);
                        }
                        NO_SetWeight_8 = 0;
                    }
                    OnPropertyChanged("NO_Metering_15");
                }
            }
        }
        /// <summary>
        /// Channel 16 shares NO_SetWeight_8 and slot Count()-8 with channel 15.
        /// </summary>
        private Boolean _NO_Metering_16 = false;
        /// <summary>
        /// Channel 16 mirrors channel 15 apart from the "NO.16" line, the "16" device and
        /// FpWeighing_16.
        /// </summary>
        public Boolean NO_Metering_16
        {
            get { return _NO_Metering_16; }
            set
            {
                if (_NO_Metering_16 != value)
                {
                    _NO_Metering_16 = value;
                    if (value)
                    {
                        if (MicroScale.ScaleIndex.Count() > 7)
                        {
                            // Example: 9 indexes with 2 models gives 2 < 2 as false, so element 1
                            // is read.
                            if (MicroScale.qScaleSchedulingModels.Count < MicroScale.ScaleIndex.Count() - 7)
                            {
                                NO_SetWeight_8 = 0;
                            }
                            else
                            {
                                var FormulaModel = MicroScale.qScaleSchedulingModels.ElementAt(MicroScale.ScaleIndex.Count() - 8).listFormulaModels
                                .Where(w => w.ChannelNo == "NO.16").FirstOrDefault();
                                if (FormulaModel != null)
                                {
                                    // Example: a SetValue of 4 becomes 4000 on NO_SetWeight_8.
                                    NO_SetWeight_8 = decimal.Parse(double.Parse((FormulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_8 = 0;
                                }
                            }
                        }
                        else
                        {
                            NO_SetWeight_8 = 0;
                        }
                    }
                    else
                    {
                        var device = GetWeighingDevice("16");
                        if (device != null)
                        {
                            // The reply handler treats key DD02330 as channel 16 and files its
                            // weight under ScaleIndex[7].
                            FpWeighing_16.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.a2_LSR, device.IO_Address, 1);
                        }
                        NO_SetWeight_8 = 0;
                    }
                    OnPropertyChanged("NO_Metering_16");
                }
            }
        }

        /// <summary>
        /// Channel 17 starts pair 9. It writes NO_SetWeight_9 and reads slot ScaleIndex.Count()-9.
        /// </summary>
        private Boolean _NO_Metering_17 = false;
        /// <summary>
        /// Pair 9 needs more than eight indexes and a queue of at least Count()-8 models.
        /// </summary>
        public Boolean NO_Metering_17
        {
            get { return _NO_Metering_17; }
            set
            {
                if (_NO_Metering_17 != value)
                {
                    _NO_Metering_17 = value;
                    if (value)
                    {
                        if (MicroScale.ScaleIndex.Count() > 8)
                        {
                            // Example: 12 indexes with 3 models gives 3 < 4, so pair 9 is cleared.
                            if (MicroScale.qScaleSchedulingModels.Count < MicroScale.ScaleIndex.Count() - 8)
                            {
                                NO_SetWeight_9 = 0;
                            }
                            else
                            {
                                // With 9 indexes this reads element 0; with 12 indexes and at
                                // least 4 models, element 3.
                                var FormulaModel = MicroScale.qScaleSchedulingModels.ElementAt(MicroScale.ScaleIndex.Count() - 9).listFormulaModels
                                  .Where(w => w.ChannelNo == "NO.17").FirstOrDefault();
                                if (FormulaModel != null)
                                {
                                    NO_SetWeight_9 = decimal.Parse(double.Parse((FormulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_9 = 0;
                                }
                            }
                        }
                        else
                        {
                            // Reached with eight or fewer indexes.
                            NO_SetWeight_9 = 0;
                        }
                    }
                    else
                    {
                        var device = GetWeighingDevice("17");
                        if (device != null)
                        {
                            // The reply handler treats key DD02332 as channel 17 and files its
                            // weight under ScaleIndex[8].
                            FpWeighing_17.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.a2_LSR, device.IO_Address, 1);
                        }
                        NO_SetWeight_9 = 0;
                    }
                    OnPropertyChanged("NO_Metering_17");
                }
            }
        }
        /// <summary>
        /// Channel 18 shares NO_SetWeight_9 and slot Count()-9 with channel 17.
        /// </summary>
        private Boolean _NO_Metering_18 = false;
        /// <summary>
        /// Channel 18 mirrors channel 17 apart from the "NO.18" line, the "18" device and
        /// FpWeighing_18.
        /// </summary>
        public Boolean NO_Metering_18
        {
            get { return _NO_Metering_18; }
            set
            {
                if (_NO_Metering_18 != value)
                {
                    _NO_Metering_18 = value;
                    if (value)
                    {
                        if (MicroScale.ScaleIndex.Count() > 8)
                        {
                            // Example: 10 indexes with 2 models gives 2 < 2 as false, so element 1
                            // is read.
                            if (MicroScale.qScaleSchedulingModels.Count < MicroScale.ScaleIndex.Count() - 8)
                            {
                                NO_SetWeight_9 = 0;
                            }
                            else
                            {
                                var FormulaModel = MicroScale.qScaleSchedulingModels.ElementAt(MicroScale.ScaleIndex.Count() - 9).listFormulaModels
                                 .Where(w => w.ChannelNo == "NO.18").FirstOrDefault();
                                if (FormulaModel != null)
                                {
                                    // Example: a SetValue of 0.5 becomes 500 on NO_SetWeight_9.
                                    NO_SetWeight_9 = decimal.Parse(double.Parse((FormulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_9 = 0;
                                }
                            }
                        }
                        else
                        {
                            NO_SetWeight_9 = 0;
                        }
                    }
                    else
                    {
                        var device = GetWeighingDevice("18");
                        if (device != null)
                        {
                            // The reply handler treats key DD02334 as channel 18 and files its
                            // weight under ScaleIndex[8].
                            FpWeighing_18.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.a2_LSR, device.IO_Address, 1);
                        }
                        NO_SetWeight_9 = 0;
                    }
                    OnPropertyChanged("NO_Metering_18");
                }
            }
        }
        /// <summary>
        /// Channel 19 starts pair 10. It writes NO_SetWeight_10 and needs more than nine indexes.
        /// </summary>
        private Boolean _NO_Metering_19 = false;
        /// <summary>
        /// Pair 10 is the last pair. With 12 indexes it reads element 2 while pair 1 reads element
        /// 11, so the slots nearest the end of the counted range belong to the low-numbered pairs.
        /// </summary>
        public Boolean NO_Metering_19
        {
            get { return _NO_Metering_19; }
            set
            {
                if (_NO_Metering_19 != value)
                {
                    _NO_Metering_19 = value;
                    if (value)
                    {
                        // Nine or fewer indexes skip straight to clearing NO_SetWeight_10.
                        if (MicroScale.ScaleIndex.Count() > 9)
                        {
                            // The queue must reach Count()-9 models. For example, with 10 indexes
                            // at least 1 model is needed, and element 0 is read.
                            if (MicroScale.qScaleSchedulingModels.Count < MicroScale.ScaleIndex.Count() - 9)
                            {
                                NO_SetWeight_10 = 0;
                            }
                            else
                            {
                                var FormulaModel = MicroScale.qScaleSchedulingModels.ElementAt(MicroScale.ScaleIndex.Count() - 10).listFormulaModels
                                     .Where(w => w.ChannelNo == "NO.19").FirstOrDefault();
                                if (FormulaModel != null)
                                {
                                    // Example: a SetValue of 0.75 becomes 750 on NO_SetWeight_10.
                                    NO_SetWeight_10 = decimal.Parse(double.Parse((FormulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_10 = 0;
                                }
                            }
                        }
                        else
                        {
                            NO_SetWeight_10 = 0;
                        }
                    }
                    else
                    {
                        var device = GetWeighingDevice("19");
                        if (device != null)
                        {
                            // The reply handler treats key DD02336 as channel 19 and files its
                            // weight under ScaleIndex[9].
                            FpWeighing_19.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.a2_LSR, device.IO_Address, 1);
                        }
                        NO_SetWeight_10 = 0;
                    }
                    OnPropertyChanged("NO_Metering_19");
                }
            }
        }
        /// <summary>
        /// Channel 20 shares NO_SetWeight_10 and slot Count()-10 with channel 19.
        /// </summary>
        private Boolean _NO_Metering_20 = false;
        /// <summary>
        /// Channel 20 mirrors channel 19 apart from the "NO.20" line, the "20" device and
        /// FpWeighing_20.
        /// </summary>
        public Boolean NO_Metering_20
        {
            get { return _NO_Metering_20; }
            set
            {
                if (_NO_Metering_20 != value)
                {
                    _NO_Metering_20 = value;
                    if (value)
                    {
                        if (MicroScale.ScaleIndex.Count() > 9)
                        {
                            // Example: 12 indexes with 2 models gives 2 < 3, so element 2 is not
                            // read and pair 10 is cleared.
                            if (MicroScale.qScaleSchedulingModels.Count < MicroScale.ScaleIndex.Count() - 9)
                            {
                                NO_SetWeight_10 = 0;
                            }
                            else
                            {
                                var FormulaModel = MicroScale.qScaleSchedulingModels.ElementAt(MicroScale.ScaleIndex.Count() - 10).listFormulaModels
                                    .Where(w => w.ChannelNo == "NO.20").FirstOrDefault();
                                if (FormulaModel != null)
                                {
                                    NO_SetWeight_10 = decimal.Parse(double.Parse((FormulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_10 = 0;
                                }
                            }
                        }
                        else
                        {
                            NO_SetWeight_10 = 0;
                        }
                    }
                    else
                    {
                        var device = GetWeighingDevice("20");
                        if (device != null)
                        {
                            // The reply handler treats key DD02338 as channel 20 and files its
                            // weight under ScaleIndex[9].
                            FpWeighing_20.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.a2_LSR, device.IO_Address, 1);
                        }
                        NO_SetWeight_10 = 0;
                    }
                    // Last of the twenty metering flags; no channel above 20 has a flag, device
                    // title, protocol instance or register key in this class.
                    OnPropertyChanged("NO_Metering_20");
                }
            }
        }

        /// <summary>
        /// Bucket lock flags start true for all twenty channels, so every bucket shows as locked
        /// until something clears it.
        /// </summary>
        private Boolean _BucketLocking_NO1 = true; //斗锁定 true;
        /// <summary>
        /// Boolean comparison means writing true over true raises nothing, so listeners see only
        /// real lock and unlock transitions.
        /// </summary>
        public Boolean BucketLocking_NO1
        {
            get { return _BucketLocking_NO1; }
            set
            {
                if (_BucketLocking_NO1 != value)
                {
                    _BucketLocking_NO1 = value;
                    OnPropertyChanged("BucketLocking_NO1");
                }
            }
        }
        /// <summary>
        /// BucketLocking_NO2 to BucketLocking_NO20 repeat the same pattern; none of them is linked
        /// to a metering flag or a set point within this class.
        /// </summary>
        private Boolean _BucketLocking_NO2 = true; //斗锁定 true;
        public Boolean BucketLocking_NO2
        {
            get { return _BucketLocking_NO2; }
            set
            {
                if (_BucketLocking_NO2 != value)
                {
                    _BucketLocking_NO2 = value;
                    OnPropertyChanged("BucketLocking_NO2");
                }
            }
        }
        private Boolean _BucketLocking_NO3 = true; //斗锁定 true;
        public Boolean BucketLocking_NO3
        {
            get { return _BucketLocking_NO3; }
            set
            {
                if (_BucketLocking_NO3 != value)
                {
                    _BucketLocking_NO3 = value;
                    OnPropertyChanged("BucketLocking_NO3");
                }
            }
        }
        private Boolean _BucketLocking_NO4 = true; //斗锁定 true;
        public Boolean BucketLocking_NO4
        {
            get { return _BucketLocking_NO4; }
            set
            {
                if (_BucketLocking_NO4 != value)
                {
                    _BucketLocking_NO4 = value;
                    OnPropertyChanged("BucketLocking_NO4");
                }
            }
        }
        private Boolean _BucketLocking_NO5 = true; //斗锁定 true;
        public Boolean BucketLocking_NO5
        {
            get { return _BucketLocking_NO5; }
            set
            {
                if (_BucketLocking_NO5 != value)
                {
                    _BucketLocking_NO5 = value;
                    OnPropertyChanged("BucketLocking_NO5");
                }
            }
        }
        private Boolean _BucketLocking_NO6 = true; //斗锁定 true;
        public Boolean BucketLocking_NO6
        {
            get { return _BucketLocking_NO6; }
            set
            {
                if (_BucketLocking_NO6 != value)
                {
                    _BucketLocking_NO6 = value;
                    OnPropertyChanged("BucketLocking_NO6");
                }
            }
        }
        private Boolean _BucketLocking_NO7 = true; //斗锁定 true;
        public Boolean BucketLocking_NO7
        {
            get { return _BucketLocking_NO7; }
            set
            {
                if (_BucketLocking_NO7 != value)
                {
                    _BucketLocking_NO7 = value;
                    OnPropertyChanged("BucketLocking_NO7");
                }
            }
        }
        private Boolean _BucketLocking_NO8 = true; //斗锁定 true;
        public Boolean BucketLocking_NO8
        {
            get { return _BucketLocking_NO8; }
            set
            {
                if (_BucketLocking_NO8 != value)
                {
                    _BucketLocking_NO8 = value;
                    OnPropertyChanged("BucketLocking_NO8");
                }
            }
        }
        private Boolean _BucketLocking_NO9 = true; //斗锁定 true;
        public Boolean BucketLocking_NO9
        {
            get { return _BucketLocking_NO9; }
            set
            {
                if (_BucketLocking_NO9 != value)
                {
                    _BucketLocking_NO9 = value;
                    OnPropertyChanged("BucketLocking_NO9");
                }
            }
        }
        private Boolean _BucketLocking_NO10 = true; //斗锁定 true;
        public Boolean BucketLocking_NO10
        {
            get { return _BucketLocking_NO10; }
            set
            {
                if (_BucketLocking_NO10 != value)
                {
                    _BucketLocking_NO10 = value;
                    OnPropertyChanged("BucketLocking_NO10");
                }
            }
        }
        private Boolean _BucketLocking_NO11 = true; //斗锁定 true;
        public Boolean BucketLocking_NO11
        {
            get { return _BucketLocking_NO11; }
            set
            {
                if (_BucketLocking_NO11 != value)
                {
                    _BucketLocking_NO11 = value;
                    OnPropertyChanged("BucketLocking_NO11");
                }
            }
        }
        private Boolean _BucketLocking_NO12 = true; //斗锁定 true;
        public Boolean BucketLocking_NO12
        {
            get { return _BucketLocking_NO12; }
            set
            {
                if (_BucketLocking_NO12 != value)
                {
                    _BucketLocking_NO12 = value;
                    OnPropertyChanged("BucketLocking_NO12");
                }
            }
        }
        private Boolean _BucketLocking_NO13 = true; //斗锁定 true;
        public Boolean BucketLocking_NO13
        {
            get { return _BucketLocking_NO13; }
            set
            {
                if (_BucketLocking_NO13 != value)
                {
                    _BucketLocking_NO13 = value;
                    OnPropertyChanged("BucketLocking_NO13");
                }
            }
        }
        private Boolean _BucketLocking_NO14 = true; //斗锁定 true;
        public Boolean BucketLocking_NO14
        {
            get { return _BucketLocking_NO14; }
            set
            {
                if (_BucketLocking_NO14 != value)
                {
                    _BucketLocking_NO14 = value;
                    OnPropertyChanged("BucketLocking_NO14");
                }
            }
        }
        private Boolean _BucketLocking_NO15 = true; //斗锁定 true;
        public Boolean BucketLocking_NO15
        {
            get { return _BucketLocking_NO15; }
            set
            {
                if (_BucketLocking_NO15 != value)
                {
                    _BucketLocking_NO15 = value;
                    OnPropertyChanged("BucketLocking_NO15");
                }
            }
        }
        private Boolean _BucketLocking_NO16 = true; //斗锁定 true;
        public Boolean BucketLocking_NO16
        {
            get { return _BucketLocking_NO16; }
            set
            {
                if (_BucketLocking_NO16 != value)
                {
                    _BucketLocking_NO16 = value;
                    OnPropertyChanged("BucketLocking_NO16");
                }
            }
        }
        private Boolean _BucketLocking_NO17 = true; //斗锁定 true;
        public Boolean BucketLocking_NO17
        {
            get { return _BucketLocking_NO17; }
            set
            {
                if (_BucketLocking_NO17 != value)
                {
                    _BucketLocking_NO17 = value;
                    OnPropertyChanged("BucketLocking_NO17");
                }
            }
        }
        private Boolean _BucketLocking_NO18 = true; //斗锁定 true;
        public Boolean BucketLocking_NO18
        {
            get { return _BucketLocking_NO18; }
            set
            {
                if (_BucketLocking_NO18 != value)
                {
                    _BucketLocking_NO18 = value;
                    OnPropertyChanged("BucketLocking_NO18");
                }
            }
        }
        private Boolean _BucketLocking_NO19 = true; //斗锁定 true;
        public Boolean BucketLocking_NO19
        {
            get { return _BucketLocking_NO19; }
            set
            {
                if (_BucketLocking_NO19 != value)
                {
                    _BucketLocking_NO19 = value;
                    OnPropertyChanged("BucketLocking_NO19");
                }
            }
        }
        /// <summary>
        /// Starts locked like the other nineteen; the default is set field by field, so changing it
        /// means changing each one.
        /// </summary>
        private Boolean _BucketLocking_NO20 = true; //斗锁定 true;
        public Boolean BucketLocking_NO20
        {
            get { return _BucketLocking_NO20; }
            set
            {
                if (_BucketLocking_NO20 != value)
                {
                    _BucketLocking_NO20 = value;
                    OnPropertyChanged("BucketLocking_NO20");
                }
            }
        }

        /// <summary>
        /// Bucket counts are held as text and start at "0". The comparison is a string comparison,
        /// so "01" and "1" count as different values and both raise a change.
        /// </summary>
        private string _NO_BucketQty_1 = "0";
        /// <summary>
        /// Assigning null replaces "0" and raises a change, after which the getter returns null
        /// rather than a count.
        /// </summary>
        public string NO_BucketQty_1
        {
            get { return _NO_BucketQty_1; }
            set
            {
                if (_NO_BucketQty_1 != value)
                {
                    _NO_BucketQty_1 = value;
                    OnPropertyChanged("NO_BucketQty_1");
                }
            }
        }
        /// <summary>
        /// The count is never parsed here, so any text, numeric or not, is stored and announced
        /// exactly as given.
        /// </summary>
        private string _NO_BucketQty_2 = "0";
        public string NO_BucketQty_2
        {
            get { return _NO_BucketQty_2; }
            set
            {
                if (_NO_BucketQty_2 != value)
                {
                    _NO_BucketQty_2 = value;
                    OnPropertyChanged("NO_BucketQty_2");
                }
            }
        }
        private string _NO_BucketQty_3 = "0";
        public string NO_BucketQty_3
        {
            get { return _NO_BucketQty_3; }
            set
            {
                if (_NO_BucketQty_3 != value)
                {
                    _NO_BucketQty_3 = value;
                    OnPropertyChanged("NO_BucketQty_3");
                }
            }
        }
        private string _NO_BucketQty_4 = "0";
        public string NO_BucketQty_4
        {
            get { return _NO_BucketQty_4; }
            set
            {
                if (_NO_BucketQty_4 != value)
                {
                    _NO_BucketQty_4 = value;
                    OnPropertyChanged("NO_BucketQty_4");
                }
            }
        }
        private string _NO_BucketQty_5 = "0";
        public string NO_BucketQty_5
        {
            get { return _NO_BucketQty_5; }
            set
            {
                if (_NO_BucketQty_5 != value)
                {
                    _NO_BucketQty_5 = value;
                    OnPropertyChanged("NO_BucketQty_5");
                }
            }
        }
        private string _NO_BucketQty_6 = "0";
        public string NO_BucketQty_6
        {
            get { return _NO_BucketQty_6; }
            set
            {
                if (_NO_BucketQty_6 != value)
                {
                    _NO_BucketQty_6 = value;
                    OnPropertyChanged("NO_BucketQty_6");
                }
            }
        }
        private string _NO_BucketQty_7 = "0";
        public string NO_BucketQty_7
        {
            get { return _NO_BucketQty_7; }
            set
            {
                if (_NO_BucketQty_7 != value)
                {
                    _NO_BucketQty_7 = value;
                    OnPropertyChanged("NO_BucketQty_7");
                }
            }
        }
        private string _NO_BucketQty_8 = "0";
        public string NO_BucketQty_8
        {
            get { return _NO_BucketQty_8; }
            set
            {
                if (_NO_BucketQty_8 != value)
                {
                    _NO_BucketQty_8 = value;
                    OnPropertyChanged("NO_BucketQty_8");
                }
            }
        }
        private string _NO_BucketQty_9 = "0";
        public string NO_BucketQty_9
        {
            get { return _NO_BucketQty_9; }
            set
            {
                if (_NO_BucketQty_9 != value)
                {
                    _NO_BucketQty_9 = value;
                    OnPropertyChanged("NO_BucketQty_9");
                }
            }
        }
        private string _NO_BucketQty_10 = "0";
        public string NO_BucketQty_10
        {
            get { return _NO_BucketQty_10; }
            set
            {
                if (_NO_BucketQty_10 != value)
                {
                    _NO_BucketQty_10 = value;
                    OnPropertyChanged("NO_BucketQty_10");
                }
            }
        }
        private string _NO_BucketQty_11 = "0";
        public string NO_BucketQty_11
        {
            get { return _NO_BucketQty_11; }
            set
            {
                if (_NO_BucketQty_11 != value)
                {
                    _NO_BucketQty_11 = value;
                    OnPropertyChanged("NO_BucketQty_11");
                }
            }
        }
        private string _NO_BucketQty_12 = "0";
        public string NO_BucketQty_12
        {
            get { return _NO_BucketQty_12; }
            set
            {
                if (_NO_BucketQty_12 != value)
                {
                    _NO_BucketQty_12 = value;
                    OnPropertyChanged("NO_BucketQty_12");
                }
            }
        }
        private string _NO_BucketQty_13 = "0";
        public string NO_BucketQty_13
        {
            get { return _NO_BucketQty_13; }
            set
            {
                if (_NO_BucketQty_13 != value)
                {
                    _NO_BucketQty_13 = value;
                    OnPropertyChanged("NO_BucketQty_13");
                }
            }
        }
        private string _NO_BucketQty_14 = "0";
        public string NO_BucketQty_14
        {
            get { return _NO_BucketQty_14; }
            set
            {
                if (_NO_BucketQty_14 != value)
                {
                    _NO_BucketQty_14 = value;
                    OnPropertyChanged("NO_BucketQty_14");
                }
            }
        }
        private string _NO_BucketQty_15 = "0";
        public string NO_BucketQty_15
        {
            get { return _NO_BucketQty_15; }
            set
            {
                if (_NO_BucketQty_15 != value)
                {
                    _NO_BucketQty_15 = value;
                    OnPropertyChanged("NO_BucketQty_15");
                }
            }
        }
        private string _NO_BucketQty_16 = "0";
        public string NO_BucketQty_16
        {
            get { return _NO_BucketQty_16; }
            set
            {
                if (_NO_BucketQty_16 != value)
                {
                    _NO_BucketQty_16 = value;
                    OnPropertyChanged("NO_BucketQty_16");
                }
            }
        }
        private string _NO_BucketQty_17 = "0";
        public string NO_BucketQty_17
        {
            get { return _NO_BucketQty_17; }
            set
            {
                if (_NO_BucketQty_17 != value)
                {
                    _NO_BucketQty_17 = value;
                    OnPropertyChanged("NO_BucketQty_17");
                }
            }
        }
        private string _NO_BucketQty_18 = "0";
        public string NO_BucketQty_18
        {
            get { return _NO_BucketQty_18; }
            set
            {
                if (_NO_BucketQty_18 != value)
                {
                    _NO_BucketQty_18 = value;
                    OnPropertyChanged("NO_BucketQty_18");
                }
            }
        }
        private string _NO_BucketQty_19 = "0";
        public string NO_BucketQty_19
        {
            get { return _NO_BucketQty_19; }
            set
            {
                if (_NO_BucketQty_19 != value)
                {
                    _NO_BucketQty_19 = value;
                    OnPropertyChanged("NO_BucketQty_19");
                }
            }
        }
        private string _NO_BucketQty_20 = "0";
        public string NO_BucketQty_20
        {
            get { return _NO_BucketQty_20; }
            set
            {
                if (_NO_BucketQty_20 != value)
                {
                    _NO_BucketQty_20 = value;
                    OnPropertyChanged("NO_BucketQty_20");
                }
            }
        }


        /// <summary>
        /// Set point for channel pair 1 (channels 1 and 2), in the units produced by SetValue×1000.
        /// Either channel's metering edge overwrites it.
        /// </summary>
        private decimal _NO_SetWeight_1 = 0;
        /// <summary>
        /// Written only by NO_Metering_1 and NO_Metering_2. Decimal comparison means reloading the
        /// same value, such as 1250 after 1250, raises nothing.
        /// </summary>
        public decimal NO_SetWeight_1
        {
            get { return _NO_SetWeight_1; }
            set
            {
                if (_NO_SetWeight_1 != value)
                {
                    _NO_SetWeight_1 = value;
                    OnPropertyChanged("NO_SetWeight_1");
                }
            }
        }

        /// <summary>
        /// Set point for channels 3 and 4, loaded from slot ScaleIndex.Count()-2 on a start edge
        /// and cleared to 0 on either channel's stop edge.
        /// </summary>
        private decimal _NO_SetWeight_2 = 0;
        public decimal NO_SetWeight_2
        {
            get { return _NO_SetWeight_2; }
            set
            {
                if (_NO_SetWeight_2 != value)
                {
                    _NO_SetWeight_2 = value;
                    OnPropertyChanged("NO_SetWeight_2");
                }
            }
        }

        /// <summary>
        /// Set point for channels 5 and 6, loaded from slot Count()-3 and cleared on either
        /// channel's stop edge.
        /// </summary>
        private decimal _NO_SetWeight_3 = 0;
        public decimal NO_SetWeight_3
        {
            get { return _NO_SetWeight_3; }
            set
            {
                if (_NO_SetWeight_3 != value)
                {
                    _NO_SetWeight_3 = value;
                    OnPropertyChanged("NO_SetWeight_3");
                }
            }
        }

        /// <summary>
        /// Set point for channels 7 and 8, loaded from slot Count()-4 and cleared on either
        /// channel's stop edge.
        /// </summary>
        private decimal _NO_SetWeight_4 = 0;
        public decimal NO_SetWeight_4
        {
            get { return _NO_SetWeight_4; }
            set
            {
                if (_NO_SetWeight_4 != value)
                {
                    _NO_SetWeight_4 = value;
                    OnPropertyChanged("NO_SetWeight_4");
                }
            }
        }

        /// <summary>
        /// Set point for channels 9 and 10, loaded from slot Count()-5 and cleared on either
        /// channel's stop edge.
        /// </summary>
        private decimal _NO_SetWeight_5 = 0;
        public decimal NO_SetWeight_5
        {
            get { return _NO_SetWeight_5; }
            set
            {
                if (_NO_SetWeight_5 != value)
                {
                    _NO_SetWeight_5 = value;
                    OnPropertyChanged("NO_SetWeight_5");
                }
            }
        }

        /// <summary>
        /// Set point for channels 11 and 12, loaded from slot Count()-6 and cleared on either
        /// channel's stop edge.
        /// </summary>
        private decimal _NO_SetWeight_6 = 0;
        public decimal NO_SetWeight_6
        {
            get { return _NO_SetWeight_6; }
            set
            {
                if (_NO_SetWeight_6 != value)
                {
                    _NO_SetWeight_6 = value;
                    OnPropertyChanged("NO_SetWeight_6");
                }
            }
        }

        /// <summary>
        /// Set point for channels 13 and 14, loaded from slot Count()-7 and cleared on either
        /// channel's stop edge.
        /// </summary>
        private decimal _NO_SetWeight_7 = 0;
        public decimal NO_SetWeight_7
        {
            get { return _NO_SetWeight_7; }
            set
            {
                if (_NO_SetWeight_7 != value)
                {
                    _NO_SetWeight_7 = value;
                    OnPropertyChanged("NO_SetWeight_7");
                }
            }
        }

        /// <summary>
        /// Set point for channels 15 and 16, loaded from slot Count()-8 and cleared on either
        /// channel's stop edge.
        /// </summary>
        private decimal _NO_SetWeight_8 = 0;
        public decimal NO_SetWeight_8
        {
            get { return _NO_SetWeight_8; }
            set
            {
                if (_NO_SetWeight_8 != value)
                {
                    _NO_SetWeight_8 = value;
                    OnPropertyChanged("NO_SetWeight_8");
                }
            }
        }

        /// <summary>
        /// Set point for channels 17 and 18, loaded from slot Count()-9 and cleared on either
        /// channel's stop edge.
        /// </summary>
        private decimal _NO_SetWeight_9 = 0;
        public decimal NO_SetWeight_9
        {
            get { return _NO_SetWeight_9; }
            set
            {
                if (_NO_SetWeight_9 != value)
                {
                    _NO_SetWeight_9 = value;
                    OnPropertyChanged("NO_SetWeight_9");
                }
            }
        }

        /// <summary>
        /// Set point for channels 19 and 20, loaded from slot Count()-10 and cleared on either
        /// channel's stop edge.
        /// </summary>
        private decimal _NO_SetWeight_10 = 0;
        public decimal NO_SetWeight_10
        {
            get { return _NO_SetWeight_10; }
            set
            {
                if (_NO_SetWeight_10 != value)
                {
                    _NO_SetWeight_10 = value;
                    OnPropertyChanged("NO_SetWeight_10");
                }
            }
        }

        /// <summary>
        /// Unlike the other alarm flags, this setter raises PropertyChanged on every assignment,
        /// even when the value is unchanged.
        /// </summary>
        private Boolean _Alarm_NO_1 = false;
        public Boolean Alarm_NO_1
        {
            get { return _Alarm_NO_1; }
            set
            {
                // Stored without comparison, so writing false over false still reaches every
                // listener.
                _Alarm_NO_1 = value;
                OnPropertyChanged("Alarm_NO_1");
            }
        }
        private Boolean _Alarm_NO_2 = false;
        public Boolean Alarm_NO_2
        {
            get { return _Alarm_NO_2; }
            set
            {
                if (_Alarm_NO_2 != value)
                {
                    _Alarm_NO_2 = value;
                    OnPropertyChanged("Alarm_NO_2");
                }
            }
        }
        private Boolean _Alarm_NO_3 = false;
        public Boolean Alarm_NO_3
        {
            get { return _Alarm_NO_3; }
            set
            {
                if (_Alarm_NO_3 != value)
                {
                    _Alarm_NO_3 = value;
                    OnPropertyChanged("Alarm_NO_3");
                }
            }
        }
        private Boolean _Alarm_NO_4 = false;
        public Boolean Alarm_NO_4
        {
            get { return _Alarm_NO_4; }
            set
            {
                if (_Alarm_NO_4 != value)
                {
                    _Alarm_NO_4 = value;
                    OnPropertyChanged("Alarm_NO_4");
                }
            }
        }
        private Boolean _Alarm_NO_5 = false;
        public Boolean Alarm_NO_5
        {
            get { return _Alarm_NO_5; }
            set
            {
                if (_Alarm_NO_5 != value)
                {
                    _Alarm_NO_5 = value;
                    OnPropertyChanged("Alarm_NO_5");
                }
            }
        }
        private Boolean _Alarm_NO_6 = false;
        public Boolean Alarm_NO_6
        {
            get { return _Alarm_NO_6; }
            set
            {
                if (_Alarm_NO_6 != value)
                {
                    _Alarm_NO_6 = value;
                    OnPropertyChanged("Alarm_NO_6");
                }
            }
        }
        private Boolean _Alarm_NO_7 = false;
        public Boolean Alarm_NO_7
        {
            get { return _Alarm_NO_7; }
            set
            {
                if (_Alarm_NO_7 != value)
                {
                    _Alarm_NO_7 = value;
                    OnPropertyChanged("Alarm_NO_7");
                }
            }
        }
        private Boolean _Alarm_NO_8 = false;
        public Boolean Alarm_NO_8
        {
            get { return _Alarm_NO_8; }
            set
            {
                if (_Alarm_NO_8 != value)
                {
                    _Alarm_NO_8 = value;
                    OnPropertyChanged("Alarm_NO_8");
                }
            }
        }
        private Boolean _Alarm_NO_9 = false;
        public Boolean Alarm_NO_9
        {
            get { return _Alarm_NO_9; }
            set
            {
                if (_Alarm_NO_9 != value)
                {
                    _Alarm_NO_9 = value;
                    OnPropertyChanged("Alarm_NO_9");
                }
            }
        }
        private Boolean _Alarm_NO_10 = false;
        public Boolean Alarm_NO_10
        {
            get { return _Alarm_NO_10; }
            set
            {
                if (_Alarm_NO_10 != value)
                {
                    _Alarm_NO_10 = value;
                    OnPropertyChanged("Alarm_NO_10");
                }
            }
        }
        /// <summary>
        /// Like Alarm_NO_1, this count raises a change on every write. The other AlarmNum
        /// properties notify only on a real change.
        /// </summary>
        private int _AlarmNum_NO_1 = 0;
        public int AlarmNum_NO_1
        {
            get { return _AlarmNum_NO_1; }
            set
            {
                // Any int is accepted, including negative values; no range check keeps the count
                // at or above zero.
                _AlarmNum_NO_1 = value;
                OnPropertyChanged("AlarmNum_NO_1");
            }
        }
        private int _AlarmNum_NO_2 = 0;
        public int AlarmNum_NO_2
        {
            get { return _AlarmNum_NO_2; }
            set
            {
                if (_AlarmNum_NO_2 != value)
                {
                    _AlarmNum_NO_2 = value;
                    OnPropertyChanged("AlarmNum_NO_2");
                }
            }
        }
        private int _AlarmNum_NO_3 = 0;
        public int AlarmNum_NO_3
        {
            get { return _AlarmNum_NO_3; }
            set
            {
                if (_AlarmNum_NO_3 != value)
                {
                    _AlarmNum_NO_3 = value;
                    OnPropertyChanged("AlarmNum_NO_3");
                }
            }
        }
        private int _AlarmNum_NO_4 = 0;
        public int AlarmNum_NO_4
        {
            get { return _AlarmNum_NO_4; }
            set
            {
                if (_AlarmNum_NO_4 != value)
                {
                    _AlarmNum_NO_4 = value;
                    OnPropertyChanged("AlarmNum_NO_4");
                }
            }
        }
        private int _AlarmNum_NO_5 = 0;
        public int AlarmNum_NO_5
        {
            get { return _AlarmNum_NO_5; }
            set
            {
                if (_AlarmNum_NO_5 != value)
                {
                    _AlarmNum_NO_5 = value;
                    OnPropertyChanged("AlarmNum_NO_5");
                }
            }
        }
        private int _AlarmNum_NO_6 = 0;
        public int AlarmNum_NO_6
        {
            get { return _AlarmNum_NO_6; }
            set
            {
                if (_AlarmNum_NO_6 != value)
                {
                    _AlarmNum_NO_6 = value;
                    OnPropertyChanged("AlarmNum_NO_6");
                }
            }
        }
        private int _AlarmNum_NO_7 = 0;
        public int AlarmNum_NO_7
        {
            get { return _AlarmNum_NO_7; }
            set
            {
                if (_AlarmNum_NO_7 != value)
                {
                    _AlarmNum_NO_7 = value;
                    OnPropertyChanged("AlarmNum_NO_7");
                }
            }
        }
        private int _AlarmNum_NO_8 = 0;
        public int AlarmNum_NO_8
        {
            get { return _AlarmNum_NO_8; }
            set
            {
                if (_AlarmNum_NO_8 != value)
                {
                    _AlarmNum_NO_8 = value;
                    OnPropertyChanged("AlarmNum_NO_8");
                }
            }
        }
        private int _AlarmNum_NO_9 = 0;
        public int AlarmNum_NO_9
        {
            get { return _AlarmNum_NO_9; }
            set
            {
                if (_AlarmNum_NO_9 != value)
                {
                    _AlarmNum_NO_9 = value;
                    OnPropertyChanged("AlarmNum_NO_9");
                }
            }
        }
        private int _AlarmNum_NO_10 = 0;
        public int AlarmNum_NO_10
        {
            get { return _AlarmNum_NO_10; }
            set
            {
                if (_AlarmNum_NO_10 != value)
                {
                    _AlarmNum_NO_10 = value;
                    OnPropertyChanged("AlarmNum_NO_10");
                }
            }
        }

        #endregion

        /// <summary>
        /// 实时称量 构造
        /// </summary>
        public RealTimeWeighingNotify()
        {
            // Sets the station key again before the lookup, so the lookup always uses this value.
            StationName = "MMicroScale01";
            // Created before the device lookup, so it exists even after an early return. Without a
            // device service no protocol object is subscribed, so WeighingComplete is then not
            // reached through this instance.
            bWeighingRecord = new BLL.Forms.B_WeighingRecord();
            // Picks the first loaded device service whose Name matches. If none matches, the
            // constructor stops here and the per-channel protocol objects stay null, so metering
            // stop edges cannot send reads.
            deviceService = Business.Common.SystemClass.LoadDeviceXml.listDeviceServices.Where(N => N.Name == StationName).FirstOrDefault();
            // After this return every property keeps its initial value and the object still serves
            // as a binding source; only controller reads and their replies do not happen.
            if (deviceService == null) return;
            #region 20 个现场称重

            FpWeighing_1 = new FatekProtocol();
            // Each per-channel instance subscribes to the same handler. Routing happens on the
            // returned register key.
            FpWeighing_1.ReadSeriesDataComplete += FpWeighing_ReadSeriesDataComplete;

            // Each += adds the handler once per instance. A second RealTimeWeighingNotify creates
            // its own twenty instances, so two notifiers never share a protocol object or each
            // other's replies.
            FpWeighing_2 = new FatekProtocol();
            FpWeighing_2.ReadSeriesDataComplete += FpWeighing_ReadSeriesDataComplete;

            FpWeighing_3 = new FatekProtocol();
            FpWeighing_3.ReadSeriesDataComplete += FpWeighing_ReadSeriesDataComplete;

            FpWeighing_4 = new FatekProtocol();
            FpWeighing_4.ReadSeriesDataComplete += FpWeighing_ReadSeriesDataComplete;

            FpWeighing_5 = new FatekProtocol();
            FpWeighing_5.ReadSeriesDataComplete += FpWeighing_ReadSeriesDataComplete;

            FpWeighing_6 = new FatekProtocol();
            FpWeighing_6.ReadSeriesDataComplete += FpWeighing_ReadSeriesDataComplete;

            FpWeighing_7 = new FatekProtocol();
            FpWeighing_7.ReadSeriesDataComplete += FpWeighing_ReadSeriesDataComplete;

            FpWeighing_8 = new FatekProtocol();
            FpWeighing_8.ReadSeriesDataComplete += FpWeighing_ReadSeriesDataComplete;

            FpWeighing_9 = new FatekProtocol();
            FpWeighing_9.ReadSeriesDataComplete += FpWeighing_ReadSeriesDataComplete;

            FpWeighing_10 = new FatekProtocol();
            FpWeighing_10.ReadSeriesDataComplete += FpWeighing_ReadSeriesDataComplete;

            FpWeighing_11 = new FatekProtocol();
            FpWeighing_11.ReadSeriesDataComplete += FpWeighing_ReadSeriesDataComplete;

            FpWeighing_12 = new FatekProtocol();
            FpWeighing_12.ReadSeriesDataComplete += FpWeighing_ReadSeriesDataComplete;

            FpWeighing_13 = new FatekProtocol();
            FpWeighing_13.ReadSeriesDataComplete += FpWeighing_ReadSeriesDataComplete;

            FpWeighing_14 = new FatekProtocol();
            FpWeighing_14.ReadSeriesDataComplete += FpWeighing_ReadSeriesDataComplete;

            FpWeighing_15 = new FatekProtocol();
            FpWeighing_15.ReadSeriesDataComplete += FpWeighing_ReadSeriesDataComplete;

            FpWeighing_16 = new FatekProtocol();
            FpWeighing_16.ReadSeriesDataComplete += FpWeighing_ReadSeriesDataComplete;

            FpWeighing_17 = new FatekProtocol();
            FpWeighing_17.ReadSeriesDataComplete += FpWeighing_ReadSeriesDataComplete;

            FpWeighing_18 = new FatekProtocol();
            FpWeighing_18.ReadSeriesDataComplete += FpWeighing_ReadSeriesDataComplete;

            FpWeighing_19 = new FatekProtocol();
            FpWeighing_19.ReadSeriesDataComplete += FpWeighing_ReadSeriesDataComplete;

            FpWeighing_20 = new FatekProtocol();
            // The handler never consults its sender argument, so a reply from FpWeighing_20 is
            // recognised only by its key, DD02338, exactly as a reply from any other instance
            // would be.
            FpWeighing_20.ReadSeriesDataComplete += FpWeighing_ReadSeriesDataComplete;

            #endregion

            // The shared instance is hooked even when its use is not visible here. It is
            // subscribed only when a device service was found, because of the early return above.
            FpWeighing.ReadSeriesDataComplete += FpWeighing_ReadSeriesDataComplete;




        }

        /// <summary>
        /// Finds the device with the given title in the "GetWeighing" group, or null when the
        /// service or the group is missing.
        /// </summary>
        private Business.Common.SystemClass.Device GetWeighingDevice(string title)
        {
            // Guards the lookup when the constructor found no station; callers treat the null
            // result as a reason to skip the read.
            if (this.deviceService == null)
                return null;
            // Group names match exactly and case-sensitively; if several groups are named
            // "GetWeighing", only the first is searched.
            var group = this.deviceService.listGroups.Where(g => g.Name == "GetWeighing").FirstOrDefault();
            if (group == null)
                return null;
            // Titles match as text, so "01" finds channel 1's device but "1" would not; when two
            // devices share a title, the first one wins.
            return group.listDevices.Where(t => t.Title == title).FirstOrDefault();
        }

        /// <summary>
        /// 现场控制器返回 称重
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue">地址，返回值</param>
        private void FpWeighing_ReadSeriesDataComplete(object sender, Dictionary<String, String> pointValue)
        {
            // An exception while converting or parsing one key ends the loop, so keys after it in
            // the same reply are not handled. Exceptions inside WeighingComplete are caught there
            // and do not end the loop.
            try
            {
                // Results are dropped unless the station is in automatic mode, so a weight read in
                // manual mode is neither stored nor queued.
                if (!Business.Common.SystemClass.RealTimeValue.AutoManualNotify.AutoModel) return;
                // An empty dictionary does nothing; a null one throws here and is logged by the
                // outer catch.
                if (pointValue.Keys.Count > 0)
                {
                    // Reused for every key in the reply. Each case assigns it before use, so no
                    // value carries over between channels.
                    decimal Weighing = 0;
                    // Every matching key leads to its own WeighingComplete call, so a reply
                    // carrying three weight keys runs MicroScale.UpdateQueue three times, once per
                    // key, in enumeration order.
                    foreach (var _item in pointValue.Keys)
                    {
                        // Channel n maps to key DD02300 plus 2×(n−1): channel 7 is DD02312 and
                        // channel 20 is DD02338. A key between them with an odd ending, such as
                        // DD02301, falls to default and is ignored.
                        switch (_item)
                        {
                            // Channel 1's key. Dictionary keys are unique, so one reply can carry
                            // at most one reading for channel 1.
                            case "DD02300":
                                // The channel's pair must have a scheduling index. Without it,
                                // ScaleIndex[0] would throw, so the reading is silently skipped.
                                if (MicroScale.ScaleIndex.Count() > 0)
                                {
                                    // The reply text goes through Convert16To10, and its result is
                                    // turned into a string and parsed as decimal before the
                                    // division; text that does not parse throws and is logged by
                                    // the outer catch.
                                    var _Weighing_1 = global::Common.Function.GetIns().Convert16To10(pointValue[_item]);
                                    // One decimal place: the controller integer is divided by 10.
                                    Weighing = decimal.Parse(_Weighing_1.ToString()) / 10; // 除以10
                                    // Channels 1 and 2 both use ScaleIndex[0], the first index.
                                    // The metering set-point lookup counts its slot from the end
                                    // instead, so the two agree only when that arithmetic lands on
                                    // the same slot.
                                    WeighingComplete(1, MicroScale.ScaleIndex[0], "NO.01", Weighing);
                                }
                                break;
                            // Channel 2's key; it shares ScaleIndex[0] and the same guard with
                            // channel 1 but updates the "NO.02" line.
                            case "DD02302":
                                if (MicroScale.ScaleIndex.Count() > 0)
                                {
                                    var _Weighing_2 = global::Common.Function.GetIns().Convert16To10(pointValue[_item]);
                                    // Example: a converted value of 12345 becomes 1234.5.
                                    Weighing = decimal.Parse(_Weighing_2.ToString()) / 10; // 除以10
                                    WeighingComplete(2, MicroScale.ScaleIndex[0], "NO.02", Weighing);
                                }
                                break;
                            case "DD02304":
                                // Pair 2 (channels 3 and 4) requires a second index and uses
                                // ScaleIndex[1].
                                if (MicroScale.ScaleIndex.Count() > 1)
                                {
                                    var _Weighing_3 = global::Common.Function.GetIns().Convert16To10(pointValue[_item]);
                                    Weighing = decimal.Parse(_Weighing_3.ToString()) / 10; // 除以10
                                    // With exactly one index this case is skipped, so channel 3's
                                    // reading is dropped without a log entry.
                                    WeighingComplete(3, MicroScale.ScaleIndex[1], "NO.03", Weighing);
                                }
                                break;
                            // Channel 4 shares ScaleIndex[1] and the two-index guard with channel
                            // 3.
                            case "DD02306":
                                if (MicroScale.ScaleIndex.Count() > 1)
                                {
                                    var _Weighing_4 = global::Common.Function.GetIns().Convert16To10(pointValue[_item]);
                                    // Example: a converted value of 987 becomes 98.7.
                                    Weighing = decimal.Parse(_Weighing_4.ToString()) / 10; // 除以10
                                    WeighingComplete(4, MicroScale.ScaleIndex[1], "NO.04", Weighing);
                                }
                                break;
                            case "DD02308":
                                // Pair 3 uses ScaleIndex[2]. The pattern continues up to pair 10,
                                // which uses ScaleIndex[9].
                                if (MicroScale.ScaleIndex.Count() > 2)
                                {
                                    var _Weighing_5 = global::Common.Function.GetIns().Convert16To10(pointValue[_item]);
                                    Weighing = decimal.Parse(_Weighing_5.ToString()) / 10; // 除以10
                                    // The index is (n−1)/2 in integer division: channel 5 gives 2,
                                    // channel 6 gives 2 and channel 7 gives 3.
                                    WeighingComplete(5, MicroScale.ScaleIndex[2], "NO.05", Weighing);
                                }
                                break;
                            case "DD02310":
                                if (MicroScale.ScaleIndex.Count() > 2)
                                {
                                    var _Weighing_6 = global::Common.Function.GetIns().Convert16To10(pointValue[_item]);
                                    Weighing = decimal.Parse(_Weighing_6.ToString()) / 10; // 除以10
                                    WeighingComplete(6, MicroScale.ScaleIndex[2], "NO.06", Weighing);
                                }
                                break;
                            // Channels 7 and 8 need more than three indexes before ScaleIndex[3]
                            // is touched.
                            case "DD02312":
                                if (MicroScale.ScaleIndex.Count() > 3)
                                {
                                    var _Weighing_7 = global::Common.Function.GetIns().Convert16To10(pointValue[_item]);
                                    Weighing = decimal.Parse(_Weighing_7.ToString()) / 10; // 除以10
                                    WeighingComplete(7, MicroScale.ScaleIndex[3], "NO.07", Weighing);
                                }
                                break;
                            case "DD02314":
                                if (MicroScale.ScaleIndex.Count() > 3)
                                {
                                    var _Weighing_8 = global::Common.Function.GetIns().Convert16To10(pointValue[_item]);
                                    Weighing = decimal.Parse(_Weighing_8.ToString()) / 10; // 除以10
                                    WeighingComplete(8, MicroScale.ScaleIndex[3], "NO.08", Weighing);
                                }
                                break;
                            case "DD02316":
                                // Channels 9 and 10 need five indexes and use ScaleIndex[4].
                                if (MicroScale.ScaleIndex.Count() > 4)
                                {
                                    var _Weighing_9 = global::Common.Function.GetIns().Convert16To10(pointValue[_item]);
                                    Weighing = decimal.Parse(_Weighing_9.ToString()) / 10; // 除以10
                                    WeighingComplete(9, MicroScale.ScaleIndex[4], "NO.09", Weighing);
                                }
                                break;
                            case "DD02318":
                                if (MicroScale.ScaleIndex.Count() > 4)
                                {
                                    var _Weighing_10 = global::Common.Function.GetIns().Convert16To10(pointValue[_item]);
                                    Weighing = decimal.Parse(_Weighing_10.ToString()) / 10; // 除以10
                                    WeighingComplete(10, MicroScale.ScaleIndex[4], "NO.10", Weighing);
                                }
                                break;
                            case "DD02320":
                                // Channels 11 and 12 need six indexes and use ScaleIndex[5].
                                if (MicroScale.ScaleIndex.Count() > 5)
                                {
                                    var _Weighing_11 = global::Common.Function.GetIns().Convert16To10(pointValue[_item]);
                                    Weighing = decimal.Parse(_Weighing_11.ToString()) / 10; // 除以10
                                    WeighingComplete(11, MicroScale.ScaleIndex[5], "NO.11", Weighing);
                                }
                                break;
                            case "DD02322":
                                if (MicroScale.ScaleIndex.Count() > 5)
                                {
                                    var _Weighing_12 = global::Common.Function.GetIns().Convert16To10(pointValue[_item]);
                                    Weighing = decimal.Parse(_Weighing_12.ToString()) / 10; // 除以10
                                    WeighingComplete(12, MicroScale.ScaleIndex[5], "NO.12", Weighing);
                                }
                                break;
                            case "DD02324":
                                // Channels 13 and 14 need seven indexes and use ScaleIndex[6].
                                if (MicroScale.ScaleIndex.Count() > 6)
                                {
                                    var _Weighing_13 = global::Common.Function.GetIns().Convert16To10(pointValue[_item]);
                                    Weighing = decimal.Parse(_Weighing_13.ToString()) / 10; // 除以10
                                    WeighingComplete(13, MicroScale.ScaleIndex[6], "NO.13", Weighing);
                                }
                                break;
                            case "DD02326":
                                if (MicroScale.ScaleIndex.Count() > 6)
                                {
                                    var _Weighing_14 = global::Common.Function.GetIns().Convert16To10(pointValue[_item]);
                                    Weighing = decimal.Parse(_Weighing_14.ToString()) / 10; // 除以10
                                    WeighingComplete(14, MicroScale.ScaleIndex[6], "NO.14", Weighing);
                                }
                                break;
                            case "DD02328":
                                // Channels 15 and 16 need eight indexes and use ScaleIndex[7].
                                if (MicroScale.ScaleIndex.Count() > 7)
                                {
                                    var _Weighing_15 = global::Common.Function.GetIns().Convert16To10(pointValue[_item]);
                                    Weighing = decimal.Parse(_Weighing_15.ToString()) / 10; // 除以10
                                    WeighingComplete(15, MicroScale.ScaleIndex[7], "NO.15", Weighing);
                                }
                                break;
                            case "DD02330":
                                if (MicroScale.ScaleIndex.Count() > 7)
                                {
                                    var _Weighing_16 = global::Common.Function.GetIns().Convert16To10(pointValue[_item]);
                                    Weighing = decimal.Parse(_Weighing_16.ToString()) / 10; // 除以10
                                    WeighingComplete(16, MicroScale.ScaleIndex[7], "NO.16", Weighing);
                                }
                                break;
                            case "DD02332":
                                // Channels 17 and 18 need nine indexes and use ScaleIndex[8].
                                if (MicroScale.ScaleIndex.Count() > 8)
                                {
                                    var _Weighing_17 = global::Common.Function.GetIns().Convert16To10(pointValue[_item]);
                                    Weighing = decimal.Parse(_Weighing_17.ToString()) / 10; // 除以10
                                    WeighingComplete(17, MicroScale.ScaleIndex[8], "NO.17", Weighing);
                                }
                                break;
                            case "DD02334":
                                if (MicroScale.ScaleIndex.Count() > 8)
                                {
                                    var _Weighing_18 = global::Common.Function.GetIns().Convert16To10(pointValue[_item]);
                                    Weighing = decimal.Parse(_Weighing_18.ToString()) / 10; // 除以10
                                    WeighingComplete(18, MicroScale.ScaleIndex[8], "NO.18", Weighing);
                                }
                                break;
                            case "DD02336":
                                // Pair 10 (channels 19 and 20) needs ten indexes.
                                if (MicroScale.ScaleIndex.Count() > 9)
                                {
                                    var _Weighing_19 = global::Common.Function.GetIns().Convert16To10(pointValue[_item]);
                                    Weighing = decimal.Parse(_Weighing_19.ToString()) / 10; // 除以10
                                    WeighingComplete(19, MicroScale.ScaleIndex[9], "NO.19", Weighing);
                                }
                                break;
                            // Channel 20's key is the highest one handled; with exactly nine
                            // indexes, replies for both channel 19 and channel 20 are dropped.
                            case "DD02338":
                                if (MicroScale.ScaleIndex.Count() > 9)
                                {
                                    var _Weighing_20 = global::Common.Function.GetIns().Convert16To10(pointValue[_item]);
                                    Weighing = decimal.Parse(_Weighing_20.ToString()) / 10; // 除以10
                                    WeighingComplete(20, MicroScale.ScaleIndex[9], "NO.20", Weighing);
                                }
                                break;
                            // Keys outside the twenty weight registers are ignored.
                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged as a system error. The reply is discarded and nothing is retried.
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.系统);
            }
        }

        /// <summary>
        /// 称重完成
        /// 在本方法中更新称重值，并向数据库上传称重数据。
        /// </summary>
        /// <param name="ChannelNo_Sort">称重通道号</param>
        /// <param name="indexScale">调度第几个称重设备(下标)</param>
        /// <param name="strChannelNo">通道号</param>
        private void WeighingComplete(int ChannelNo_Sort, int indexScale, String strChannelNo, decimal WeighingValue)
        {
            // This try keeps the reply handler from seeing an exception, so a failure for one
            // channel does not stop the remaining keys of the same reply.
            try
            {

                // An index past the end of the queue skips the update, but UpdateQueue below still
                // runs.
                if (MicroScale.qScaleSchedulingModels.Count > indexScale)
                {
                    // A slot may arrive without a formula list. One is created so that the lookup
                    // and Add below cannot hit null.
                    if (MicroScale.qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels == null)
                        MicroScale.qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels = new List<FormulaModel>();

                    // Only the first line with a matching ChannelNo is treated as the channel's
                    // line.
                    var formulaModel = MicroScale.qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels
                      .Where(w => w.ChannelNo == strChannelNo)
                      .FirstOrDefault();

                    #region 数组List添加内容
                    // No formula line exists for this channel yet: add one holding only the
                    // channel number, its sort number and the weight. No material is known, so
                    // nothing is stored to the database in this branch.
                    if (formulaModel == null) //数组不存在
                    {
                        // Example: a reply for channel 4 carrying 52.3, on a slot lacking "NO.04",
                        // appends a line with ChannelNo "NO.04", ChannelNo_Sort 4 and
                        // WeighingValue 52.3. A later reply for the same channel then finds that
                        // line, takes the other branch and is stored.
                        MicroScale.qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels
                         .Add(new FormulaModel
                         {
                             ChannelNo = strChannelNo,
                             ChannelNo_Sort = ChannelNo_Sort,
                             WeighingValue = WeighingValue
                         });
                    }
                    else  //数组存在
                    {
                        // Every line with this ChannelNo gets the new weight, including any
                        // duplicates beyond the first.
                        MicroScale.qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels
                         .ForEach(wv =>
                         {
                             // Exact string comparison: "NO.4" and "NO.04" are different channels,
                             // so only lines written with the two-digit form are updated.
                             if (wv.ChannelNo == strChannelNo)
                                 wv.WeighingValue = WeighingValue;
                         });
                          #region 数据库中添加数据
                         // A storage failure is logged as a data error and caught here, so the
                         // queue refresh below still happens.
                         try
                         {
                             
                             // The work order and batch come from the same slot the weight was
                             // written to. If the slot's batch moves on before the reply arrives,
                             // the row takes the new batch.
                             var modle=new WeighingRecordModel();
                             //worderno 取出  调度列表里工单编号，迭代调度数组 取 workeNo
                             modle.WorkOrderNo = MicroScale.qScaleSchedulingModels.ElementAt(indexScale).WorkOrderNo;
                             //批次号
                             modle.Batch= MicroScale.qScaleSchedulingModels.ElementAt(indexScale).CurrentBatch; 
                             
                             // Equals strChannelNo, because the lookup above matched on it.
                             modle.ChannelNo=formulaModel.ChannelNo;
                             // The material comes from the first matching formula line.
                             modle.MaterialNo=formulaModel.MaterialNo;

                             // The stored value is divided by 1000, undoing the ×1000 applied to
                             // set points. For example, 1234.5 is stored as 1.2345.
                             modle.WeighingValue=WeighingValue/1000;
                             // One record per reading, even when several lines share the channel
                             // number; only the first line's material is stored.
                             bWeighingRecord.AddRealTimeWeighingRecord(modle);
                             
                         }
                         catch (Exception ex)
                         {
                            // Logged under the data category while the outer catch uses the system
                            // category, so storage errors can be told apart in the log.
                            global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.数据);
                         }
                          #endregion
                    }
                    #endregion
                }
                // Runs whenever the method body is reached, even when the index was out of range.
                // This keeps the scheduling queue refreshed after every handled reading.
                MicroScale.UpdateQueue();
            }
            catch (Exception ex)
            {
                // Logged as a system error and swallowed so the controller callback never throws.
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.系统);
            }
        }

        /// <summary>
        /// 条码校正
        /// </summary>
        private string _CorrectBarcode = "";
        /// <summary>
        /// Barcode text. It raises a change only when the new value differs; null and "" count as
        /// different values.
        /// </summary>
        public string CorrectBarcode
        {
            get { return _CorrectBarcode; }
            set
            {
                // Ordinal string comparison: "ABC" and "abc" differ, so switching between them
                // raises a change each time.
                if (_CorrectBarcode != value)
                {
                    _CorrectBarcode = value;
                    OnPropertyChanged("CorrectBarcode");
                }
            }
        }

    }
}
