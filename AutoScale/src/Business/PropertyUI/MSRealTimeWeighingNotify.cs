/*
 * Keeps the live state of one weighing station for data binding. That state is twenty hoppers'
 * metering flags, lock, discharge-lock and bucket-quantity values, ten setpoint, weight, alarm and
 * alarm-count slots, and a correction text, all raising PropertyChanged through one helper.
 * Setting a hopper's metering flag to true copies a scaled setpoint out of the shared
 * OnLineManual.MicroScalePCMS schedule, and setting it to false sends a one-register read through
 * that hopper's own FatekProtocol reader. Every reader reports to one completion handler, which,
 * only in automatic mode, turns each reply key into a weight and passes it to WeighingComplete.
 * That method writes the weight into a schedule entry's formula rows, saves a weighing record and
 * then calls UpdateQueue. Reads depend on the constructor having found the device service named by
 * StationName.
 */
using AutoScale.Business.Common.SystemClass;
using AutoScale.Business.StationUI;
using AutoScale.Model;
using Common;
using DeviceService;
using System;
using FormulaModel = AutoScale.Business.StationUI.FormulaModel;
using OnLineManual = AutoScale.Business.StationUI.OnLineManual;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace AutoScale.Business.PropertyUI
{
    /// <summary>
    /// View model for one weighing station. It holds 20 hoppers' metering flags, lock and
    /// discharge-lock states and bucket quantities, plus 10 weights, setpoints and alarms. Each
    /// setpoint, weight and alarm slot serves a pair of hoppers. Schedule data is read from and
    /// written to the shared OnLineManual.MicroScalePCMS state.
    /// </summary>
    public class MSRealTimeWeighingNotify : INotifyPropertyChanged
    {
        #region 是否计量完成 FatekProtocol
        /// <summary>
        /// Wired to the same completion handler as the per-hopper readers, so any reply it delivers
        /// is stored the same way.
        /// </summary>
        FatekProtocol FpWeighing = new FatekProtocol();

        /// <summary>
        /// One reader per hopper, used only when that hopper's metering flag goes false. All of
        /// them feed one handler, which identifies the hopper from the reply keys.
        /// </summary>
        FatekProtocol FpWeighing_1;
        /// <summary>
        /// Reader for hopper 2. When the constructor finds no device service, this and the other
        /// per-hopper readers stay null. The metering setters still never reach them, because
        /// GetWeighingDevice returns null before any read is attempted.
        /// </summary>
        FatekProtocol FpWeighing_2;
        /// <summary>
        /// Reader for hopper 3, one of the pair whose setpoint slot is NO_SetWeight_2. The handler
        /// tells replies apart by their keys, not by which reader raised the event.
        /// </summary>
        FatekProtocol FpWeighing_3;
        FatekProtocol FpWeighing_4;
        /// <summary>
        /// Reader for hopper 5. Hoppers 5 and 6 share setpoint slot NO_SetWeight_3.
        /// </summary>
        FatekProtocol FpWeighing_5;
        FatekProtocol FpWeighing_6;
        /// <summary>
        /// Reader for hopper 7. Hoppers 7 and 8 share setpoint slot NO_SetWeight_4.
        /// </summary>
        FatekProtocol FpWeighing_7;
        FatekProtocol FpWeighing_8;
        /// <summary>
        /// Reader for hopper 9. Hoppers 9 and 10 share setpoint slot NO_SetWeight_5.
        /// </summary>
        FatekProtocol FpWeighing_9;
        FatekProtocol FpWeighing_10;
        /// <summary>
        /// Reader for hopper 11. Hoppers 11 and 12 share setpoint slot NO_SetWeight_6.
        /// </summary>
        FatekProtocol FpWeighing_11;
        FatekProtocol FpWeighing_12;
        /// <summary>
        /// Reader for hopper 13. Hoppers 13 and 14 share setpoint slot NO_SetWeight_7.
        /// </summary>
        FatekProtocol FpWeighing_13;
        FatekProtocol FpWeighing_14;
        /// <summary>
        /// Reader for hopper 15. Hoppers 15 and 16 share setpoint slot NO_SetWeight_8.
        /// </summary>
        FatekProtocol FpWeighing_15;
        FatekProtocol FpWeighing_16;
        /// <summary>
        /// Reader for hopper 17. Hoppers 17 and 18 share setpoint slot NO_SetWeight_9.
        /// </summary>
        FatekProtocol FpWeighing_17;
        FatekProtocol FpWeighing_18;
        /// <summary>
        /// Reader for hopper 19. Hoppers 19 and 20 form the last pair, and their replies are kept
        /// only once ScaleIndex holds ten entries.
        /// </summary>
        FatekProtocol FpWeighing_19;
        FatekProtocol FpWeighing_20;
        #endregion 

        /// <summary>
        /// Selects the device service by exact name match in the constructor.
        /// </summary>
        public string StationName = "MMicroScale01";
        /// <summary>
        /// Assigned only in the constructor. It supplies the IP, the Port string (parsed with
        /// int.Parse on every read), the StationNo and the "GetWeighing" device group. When it is
        /// null, no hopper ever sends a read.
        /// </summary>
        private Common.SystemClass.DeviceService deviceService;
        /// <summary>
        /// Receives one AddRealTimeWeighingRecord call for each reply that updates a formula row
        /// which already existed.
        /// </summary>
        private BLL.Forms.B_WeighingRecord bWeighingRecord;
        /// <summary>
        /// Builds the record writer first, so it exists even when no matching device service is
        /// found.
        /// </summary>
        public MSRealTimeWeighingNotify()
        {
            // Sets the same name the field initializer gives. The device lookup runs inside the
            // constructor, so assigning StationName afterwards, even through an object
            // initializer, does not change which device service is used.
            StationName = "MMicroScale01";

            bWeighingRecord = new BLL.Forms.B_WeighingRecord();

            // FirstOrDefault yields null when LoadDeviceXml lists no service with this name.
            deviceService = LoadDeviceXml.listDeviceServices.Where(N => N.Name == StationName).FirstOrDefault();
            // Without a matching service, construction stops here, so the per-hopper readers and
            // their event wiring are never set up.
            if (deviceService == null)
                return;

            // Each reader's ReadSeriesDataComplete is attached through the FatekProtocolYH type.
            // Every reader uses the same handler, FpWeighing_ReadSeriesDataComplete.
            FpWeighing_1 = new FatekProtocol();
            ((FatekProtocolYH)FpWeighing_1).ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            // Each hopper gets its own reader instance, and the setter for hopper k only ever
            // calls FpWeighing_k. No reader is shared between hoppers.
            FpWeighing_2 = new FatekProtocol();
            ((FatekProtocolYH)FpWeighing_2).ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            FpWeighing_3 = new FatekProtocol();
            ((FatekProtocolYH)FpWeighing_3).ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            FpWeighing_4 = new FatekProtocol();
            ((FatekProtocolYH)FpWeighing_4).ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            FpWeighing_5 = new FatekProtocol();
            ((FatekProtocolYH)FpWeighing_5).ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            FpWeighing_6 = new FatekProtocol();
            ((FatekProtocolYH)FpWeighing_6).ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            FpWeighing_7 = new FatekProtocol();
            ((FatekProtocolYH)FpWeighing_7).ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            FpWeighing_8 = new FatekProtocol();
            ((FatekProtocolYH)FpWeighing_8).ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            FpWeighing_9 = new FatekProtocol();
            ((FatekProtocolYH)FpWeighing_9).ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            FpWeighing_10 = new FatekProtocol();
            ((FatekProtocolYH)FpWeighing_10).ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);

            // Readers 11 to 20 serve hoppers whose setpoints need six to ten ScaleIndex entries
            // before any value other than 0 can load.
            FpWeighing_11 = new FatekProtocol();
            ((FatekProtocolYH)FpWeighing_11).ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            FpWeighing_12 = new FatekProtocol();
            ((FatekProtocolYH)FpWeighing_12).ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            FpWeighing_13 = new FatekProtocol();
            ((FatekProtocolYH)FpWeighing_13).ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            FpWeighing_14 = new FatekProtocol();
            ((FatekProtocolYH)FpWeighing_14).ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            FpWeighing_15 = new FatekProtocol();
            ((FatekProtocolYH)FpWeighing_15).ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            FpWeighing_16 = new FatekProtocol();
            ((FatekProtocolYH)FpWeighing_16).ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            FpWeighing_17 = new FatekProtocol();
            ((FatekProtocolYH)FpWeighing_17).ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            FpWeighing_18 = new FatekProtocol();
            ((FatekProtocolYH)FpWeighing_18).ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            FpWeighing_19 = new FatekProtocol();
            ((FatekProtocolYH)FpWeighing_19).ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            // Last per-hopper reader. After it, only the extra FpWeighing reader is wired. The
            // early return above skips that wiring too, so without a device service no reader has
            // a handler attached.
            FpWeighing_20 = new FatekProtocol();
            ((FatekProtocolYH)FpWeighing_20).ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);

            ((FatekProtocolYH)FpWeighing).ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);


        }

        /// <summary>
        /// Finds the device with the given title in the "GetWeighing" group, or null when the
        /// service or the group is missing.
        /// </summary>
        private Device GetWeighingDevice(string title)
        {
            // Without a device service there is no group to search. This is the path every
            // metering stop takes when the constructor found no service.
            if (this.deviceService == null)
                return null;
            // Group names are compared exactly and case-sensitively. Only the first group named
            // "GetWeighing" is searched, so a second group with that name is never consulted.
            var group = this.deviceService.listGroups.Where(g => g.Name == "GetWeighing").FirstOrDefault();
            // A service without this group returns null for every title. No hopper then sends a
            // read, but the setters still clear their setpoints.
            if (group == null)
                return null;
            // Titles are matched exactly, so the setters' two-digit strings "01" to "20" must
            // equal the configured titles. A title of "1" would not be found for hopper 1. When
            // titles repeat, the first match wins.
            return group.listDevices.Where(t => t.Title == title).FirstOrDefault();
        }
        #region Notify
        /// <summary>
        /// No dispatcher is involved, so subscribers run on whichever thread calls a setter.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when something is subscribed. Callers pass the property name
        /// as a literal, so renaming a property means changing its string too.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            // Every property in the class goes through here. A listener receives one event per
            // real change of a metering flag, plus a separate event for the setpoint slot that
            // change touched, if that slot's value changed.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        /// <summary>
        /// 料斗计量1
        /// </summary>
        private decimal _NO_1 = 0;
        /// <summary>
        /// Weight shown for slot 1. Like NO_2 to NO_10, it notifies only when the value actually
        /// changes.
        /// </summary>
        public decimal NO_1
        {
            get
            {
                return _NO_1;
            }
            set
            {
                // decimal equality ignores trailing zeros, so assigning 1.00 when the field holds
                // 1.0 counts as no change. Nothing is raised, and the field keeps its old scale.
                if (_NO_1 != value)
                {
                    _NO_1 = value;
                    OnPropertyChanged("NO_1");
                }
            }
        }
        /// <summary>
        /// 料斗计量2
        /// </summary>
        private decimal _NO_2 = 0;
        /// <summary>
        /// Nothing in this class assigns NO_1 to NO_10, including the reply handler, which writes
        /// weights into the schedule's formula rows instead. These slots change only when outside
        /// code sets them.
        /// </summary>
        public decimal NO_2
        {
            get
            {
                return _NO_2;
            }
            set
            {
                if (_NO_2 != value)
                {
                    _NO_2 = value;
                    OnPropertyChanged("NO_2");
                }
            }
        }
        /// <summary>
        /// 料斗计量3
        /// </summary>
        private decimal _NO_3 = 0;
        /// <summary>
        /// Slot 3 starts at 0 like the other weight slots, so a binding shows 0 before the first
        /// outside assignment.
        /// </summary>
        public decimal NO_3
        {
            get
            {
                return _NO_3;
            }
            set
            {
                if (_NO_3 != value)
                {
                    _NO_3 = value;
                    OnPropertyChanged("NO_3");
                }
            }
        }
        /// <summary>
        /// 料斗计量4
        /// </summary>
        private decimal _NO_4 = 0;
        public decimal NO_4
        {
            get
            {
                return _NO_4;
            }
            set
            {
                if (_NO_4 != value)
                {
                    _NO_4 = value;
                    OnPropertyChanged("NO_4");
                }
            }
        }
        /// <summary>
        /// 料斗计量5
        /// </summary>
        private decimal _NO_5 = 0;
        public decimal NO_5
        {
            get
            {
                return _NO_5;
            }
            set
            {
                if (_NO_5 != value)
                {
                    _NO_5 = value;
                    OnPropertyChanged("NO_5");
                }
            }
        }
        /// <summary>
        /// 料斗计量6
        /// </summary>
        private decimal _NO_6 = 0;
        public decimal NO_6
        {
            get
            {
                return _NO_6;
            }
            set
            {
                if (_NO_6 != value)
                {
                    _NO_6 = value;
                    OnPropertyChanged("NO_6");
                }
            }
        }
        /// <summary>
        /// 料斗计量7
        /// </summary>
        private decimal _NO_7 = 0;
        public decimal NO_7
        {
            get
            {
                return _NO_7;
            }
            set
            {
                if (_NO_7 != value)
                {
                    _NO_7 = value;
                    OnPropertyChanged("NO_7");
                }
            }
        }
        /// <summary>
        /// 料斗计量8
        /// </summary>
        private decimal _NO_8 = 0;
        public decimal NO_8
        {
            get
            {
                return _NO_8;
            }
            set
            {
                if (_NO_8 != value)
                {
                    _NO_8 = value;
                    OnPropertyChanged("NO_8");
                }
            }
        }
        /// <summary>
        /// 料斗计量9
        /// </summary>
        private decimal _NO_9 = 0;
        public decimal NO_9
        {
            get
            {
                return _NO_9;
            }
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
        /// 料斗计量10
        /// </summary>
        private decimal _NO_10 = 0;
        /// <summary>
        /// Last weight slot. There are ten weight slots for twenty hoppers, so the slots cannot
        /// hold a separate weight for every hopper.
        /// </summary>
        public decimal NO_10
        {
            get
            {
                return _NO_10;
            }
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
        /// （进料）料斗计量1
        /// </summary>
        private bool _NO_Metering_1 = false;
        /// <summary>
        /// Hopper 1. Going true loads the setpoint from the schedule. Going false asks the PLC for
        /// this hopper's final weight and clears the setpoint. Hoppers 1 and 2 share
        /// NO_SetWeight_1.
        /// </summary>
        public bool NO_Metering_1
        {
            get
            {
                return _NO_Metering_1;
            }
            set
            {
                // Side effects run only on a real change. Assigning true twice does not reload the
                // setpoint, and assigning false twice does not send a second read. To trigger
                // again, the value must first go the other way.
                if (_NO_Metering_1 != value)
                {
                    // The field is updated before the side effects, so code reacting to the
                    // setpoint change already sees the new metering state.
                    _NO_Metering_1 = value;
                    // A true value loads the setpoint once, at the moment of the change. Later
                    // edits to the schedule do not reach NO_SetWeight_1 until the flag goes false
                    // and then true again.
                    if (value)
                    {
                        //设置该料斗的设定值
                        if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 0)
                        {
                            // With n ScaleIndex entries, hopper 1 needs at least n schedule
                            // entries and takes entry n-1. For example, n = 3 needs 3 entries and
                            // uses element 2. The check keeps the index inside the queue.
                            if (OnLineManual.MicroScalePCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScalePCMS.ScaleIndex.Count())
                            {
                                // Only the first formula row named "NO.01" counts. Without one,
                                // the setpoint falls back to 0.
                                FormulaModel ModelChanel = OnLineManual.MicroScalePCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 1).listFormulaModels.Where(w => w.ChannelNo == "NO.01").FirstOrDefault();
                                // A row that exists but has SetValue 0 also gives 0, so a zero
                                // setpoint alone does not show whether the lookup succeeded.
                                if (ModelChanel != null)
                                {
                                    // Scales the schedule value by 1000 and passes it through
                                    // string and double. SetValue 1.25 gives 1250. Both ToString
                                    // and Parse use the current culture, and only about 15
                                    // significant digits survive the double step.
                                    NO_SetWeight_1 = decimal.Parse(double.Parse((ModelChanel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    // Without a "NO.01" row the slot is forced to 0, even if
                                    // hopper 2 has just loaded its own setpoint into it.
                                    NO_SetWeight_1 = 0;
                                }
                            }
                            else
                            {
                                // The schedule holds fewer entries than ScaleIndex, so no entry is
                                // read and the setpoint is 0.
                                NO_SetWeight_1 = 0;
                            }
                        }
                        else
                        {
                            // No ScaleIndex entries means no schedule entry applies, so the
                            // setpoint is 0.
                            NO_SetWeight_1 = 0;
                        }
                    }
                    else
                    {
                        //设置该料斗的设定值
                        Device deviceNo = GetWeighingDevice("01");
                        // The read is sent only when the "GetWeighing" group holds a device titled
                        // "01". It asks for one register at that device's IO_Address through
                        // FpWeighing_1. The reply comes back through
                        // FpWeighing_ReadSeriesDataComplete.
                        if (deviceNo != null)
                        {
                            ((FatekProtocolYH)FpWeighing_1).ReadSeriesData(this.deviceService.IP,
                                                     int.Parse(this.deviceService.Port),
                                                     this.deviceService.StationNo,
                                                     CommandCode.ReadRegister,
                                                     deviceNo.IO_Address,
                                                     1);
                        }

                        // The setpoint is cleared as soon as the read is sent, without waiting for
                        // the reply. A missing device still clears it.
                        NO_SetWeight_1 = 0;
                    }
                    // Raised after the setpoint change and the read request, so listeners see
                    // NO_SetWeight_1 change first.
                    OnPropertyChanged("NO_Metering_1");
                }
            }
        }
        /// <summary>
        /// （进料）料斗计量2
        /// </summary>
        private bool _NO_Metering_2 = false;
        /// <summary>
        /// Hopper 2. It shares schedule element n-1 and NO_SetWeight_1 with hopper 1, so whichever
        /// of the two changed last decides the shown setpoint.
        /// </summary>
        public bool NO_Metering_2
        {
            get
            {
                return _NO_Metering_2;
            }
            set
            {
                if (_NO_Metering_2 != value)
                {
                    // The new flag is stored before either branch runs. If a parse below throws,
                    // the flag already reads as changed, but no NO_Metering_2 event is raised and
                    // the exception leaves the setter.
                    _NO_Metering_2 = value;

                    if (value)
                    {
                        //设置该料斗的设定值
                        if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 0)
                        {
                            // Same bound as hopper 1: at least n schedule entries for n ScaleIndex
                            // entries.
                            if (OnLineManual.MicroScalePCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScalePCMS.ScaleIndex.Count())
                            {
                                // Looks for the "NO.02" row in the same schedule element hopper 1
                                // uses.
                                FormulaModel ModelChanel = OnLineManual.MicroScalePCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 1).listFormulaModels.Where(w => w.ChannelNo == "NO.02").FirstOrDefault();
                                // A null result means element n-1 has no row whose ChannelNo
                                // equals "NO.02" exactly. A row named "NO.2" or "no.02" would not
                                // match.
                                if (ModelChanel != null)
                                {
                                    // Same scaling: SetValue 0.5 gives 500.
                                    NO_SetWeight_1 = decimal.Parse(double.Parse((ModelChanel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    // Example: a formula list that holds only a "NO.01" row sends
                                    // hopper 2 here, and the slot becomes 0, replacing any value
                                    // hopper 1 loaded.
                                    NO_SetWeight_1 = 0;
                                }
                            }
                            else
                            {
                                // Reached when the queue is shorter than ScaleIndex. For example,
                                // n = 3 with two queued entries comes here, because 2 >= 3 is
                                // false.
                                NO_SetWeight_1 = 0;
                            }
                        }
                        else
                        {
                            // ScaleIndex is empty. This outer guard matters: with n = 0 the inner
                            // check 0 >= 0 would pass, and ElementAt(-1) would throw.
                            NO_SetWeight_1 = 0;
                        }
                    }
                    else
                    {
                        //设置该料斗的设定值
                        Device deviceNo = GetWeighingDevice("02");
                        // Reads one register for the device titled "02" through FpWeighing_2.
                        // Without that device, no read is sent.
                        if (deviceNo != null)
                        {
                            ((FatekProtocolYH)FpWeighing_2).ReadSeriesData(this.deviceService.IP,
                                                     int.Parse(this.deviceService.Port),
                                                     this.deviceService.StationNo,
                                                     CommandCode.ReadRegister,
                                                     deviceNo.IO_Address,
                                                     1);
                        }

                        // Clearing here also clears hopper 1's shown setpoint, because both write
                        // NO_SetWeight_1.
                        NO_SetWeight_1 = 0;
                    }


                    // Raised once per real change. If the stop cleared a slot that already held 0,
                    // this is the only event the change produces.
                    OnPropertyChanged("NO_Metering_2");
                }
            }
        }
        /// <summary>
        /// （进料）料斗计量3
        /// </summary>
        private bool _NO_Metering_3 = false;
        /// <summary>
        /// Hopper 3. It needs at least two ScaleIndex entries and takes schedule element n-2.
        /// Hoppers 3 and 4 share NO_SetWeight_2.
        /// </summary>
        public bool NO_Metering_3
        {
            get
            {
                return _NO_Metering_3;
            }
            set
            {
                if (_NO_Metering_3 != value)
                {
                    _NO_Metering_3 = value;

                    // Hopper 3 is the first hopper that needs more than one ScaleIndex entry. With
                    // n = 1 it gets 0 without reading the queue.
                    if (value)
                    {
                        //设置该料斗的设定值
                        if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 1)
                        {
                            // Requires at least n-1 schedule entries, which keeps element n-2 in
                            // range. For example, n = 4 needs 3 entries and uses element 2.
                            if (OnLineManual.MicroScalePCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 1)
                            {
                                // Matches the "NO.03" row of element n-2.
                                FormulaModel ModelChanel = OnLineManual.MicroScalePCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 2).listFormulaModels.Where(w => w.ChannelNo == "NO.03").FirstOrDefault();
                                // FirstOrDefault takes the first "NO.03" row. Further rows for the
                                // same channel in that element do not affect the setpoint,
                                // although WeighingComplete updates all of them.
                                if (ModelChanel != null)
                                {
                                    // The setpoint is the schedule value times 1000, written to
                                    // the pair's shared NO_SetWeight_2.
                                    NO_SetWeight_2 = decimal.Parse(double.Parse((ModelChanel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    // Element n-2 has no "NO.03" row, so the shared slot drops to
                                    // 0.
                                    NO_SetWeight_2 = 0;
                                }
                            }
                            else
                            {
                                // Example: n = 4 with two queued entries fails 2 >= 3 and ends
                                // here.
                                NO_SetWeight_2 = 0;
                            }
                        }
                        else
                        {
                            // n is 0 or 1. Without this guard, n = 1 would pass the inner check 0
                            // >= 0 on an empty queue, and ElementAt(-1) would throw.
                            NO_SetWeight_2 = 0;
                        }
                    }
                    else
                    {
                        //设置该料斗的设定值
                        Device deviceNo = GetWeighingDevice("03");
                        // Reads device "03" through FpWeighing_3 when it exists in the
                        // "GetWeighing" group.
                        if (deviceNo != null)
                        {
                            ((FatekProtocolYH)FpWeighing_3).ReadSeriesData(this.deviceService.IP,
                                                     int.Parse(this.deviceService.Port),
                                                     this.deviceService.StationNo,
                                                     CommandCode.ReadRegister,
                                                     deviceNo.IO_Address,
                                                     1);
                        }

                        // Clears the pair's shared setpoint right after the request.
                        NO_SetWeight_2 = 0;
                    }

                    // Listeners get any NO_SetWeight_2 event first and then this one, so a handler
                    // for this name can read the already updated slot.
                    OnPropertyChanged("NO_Metering_3");
                }
            }
        }
        /// <summary>
        /// （进料）料斗计量4
        /// </summary>
        private bool _NO_Metering_4 = false;
        /// <summary>
        /// Hopper 4. It shares schedule element n-2 and NO_SetWeight_2 with hopper 3.
        /// </summary>
        public bool NO_Metering_4
        {
            get
            {
                return _NO_Metering_4;
            }
            set
            {
                if (_NO_Metering_4 != value)
                {
                    _NO_Metering_4 = value;

                    if (value)
                    {
                        //设置该料斗的设定值
                        if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 1)
                        {
                            // Same bound as hopper 3: at least n-1 schedule entries.
                            if (OnLineManual.MicroScalePCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 1)
                            {
                                // Matches the "NO.04" row of element n-2.
                                FormulaModel ModelChanel = OnLineManual.MicroScalePCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 2).listFormulaModels.Where(w => w.ChannelNo == "NO.04").FirstOrDefault();
                                // Example: n = 2 with one queued entry passes 1 >= 1 and looks in
                                // element 0 for "NO.04".
                                if (ModelChanel != null)
                                {
                                    // Both hoppers 3 and 4 write here, so the later change wins.
                                    NO_SetWeight_2 = decimal.Parse(double.Parse((ModelChanel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    // No "NO.04" row in element n-2, so the slot shared with
                                    // hopper 3 becomes 0.
                                    NO_SetWeight_2 = 0;
                                }
                            }
                            else
                            {
                                // The queue holds fewer than n-1 entries. For n = 5, that means
                                // three or fewer.
                                NO_SetWeight_2 = 0;
                            }
                        }
                        else
                        {
                            // Fewer than two ScaleIndex entries, so element n-2 would not exist.
                            NO_SetWeight_2 = 0;
                        }
                    }
                    else
                    {
                        //设置该料斗的设定值
                        Device deviceNo = GetWeighingDevice("04");
                        // Reads device "04" through FpWeighing_4.
                        if (deviceNo != null)
                        {
                            ((FatekProtocolYH)FpWeighing_4).ReadSeriesData(this.deviceService.IP,
                                                     int.Parse(this.deviceService.Port),
                                                     this.deviceService.StationNo,
                                                     CommandCode.ReadRegister,
                                                     deviceNo.IO_Address,
                                                     1);
                        }

                        // Clearing also clears hopper 3's shown setpoint.
                        NO_SetWeight_2 = 0;
                    }

                    // Raised after NO_SetWeight_2 has settled, whichever branch ran.
                    OnPropertyChanged("NO_Metering_4");
                }
            }
        }
        /// <summary>
        /// （进料）料斗计量5
        /// </summary>
        private bool _NO_Metering_5 = false;
        /// <summary>
        /// Hopper 5. It needs at least three ScaleIndex entries and takes schedule element n-3.
        /// Hoppers 5 and 6 share NO_SetWeight_3.
        /// </summary>
        public bool NO_Metering_5
        {
            get
            {
                return _NO_Metering_5;
            }
            set
            {
                if (_NO_Metering_5 != value)
                {
                    _NO_Metering_5 = value;

                    if (value)
                    {
                        //设置该料斗的设定值
                        if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 2)
                        {
                            // Requires at least n-2 schedule entries. For example, n = 5 needs 3
                            // entries and uses element 2.
                            if (OnLineManual.MicroScalePCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 2)
                            {
                                // Matches the "NO.05" row of element n-3.
                                FormulaModel ModelChanel = OnLineManual.MicroScalePCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 3).listFormulaModels.Where(w => w.ChannelNo == "NO.05").FirstOrDefault();
                                // Example: n = 3 with one queued entry passes 1 >= 1 and reads
                                // element 0 for "NO.05".
                                if (ModelChanel != null)
                                {
                                    // The scaled schedule value goes to the pair's shared
                                    // NO_SetWeight_3.
                                    NO_SetWeight_3 = decimal.Parse(double.Parse((ModelChanel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    // Element n-3 has no "NO.05" row. The shared slot drops to 0
                                    // even if hopper 6 had filled it.
                                    NO_SetWeight_3 = 0;
                                }
                            }
                            else
                            {
                                // Fewer than n-2 queued entries. For n = 6, that is three or
                                // fewer.
                                NO_SetWeight_3 = 0;
                            }
                        }
                        else
                        {
                            // n is below 3. Without this guard, n = 2 would pass the inner check
                            // (Count >= 0), and ElementAt(-1) would throw.
                            NO_SetWeight_3 = 0;
                        }
                    }
                    else
                    {
                        //设置该料斗的设定值
                        Device deviceNo = GetWeighingDevice("05");
                        // Reads device "05" through FpWeighing_5.
                        if (deviceNo != null)
                        {
                            ((FatekProtocolYH)FpWeighing_5).ReadSeriesData(this.deviceService.IP,
                                                     int.Parse(this.deviceService.Port),
                                                     this.deviceService.StationNo,
                                                     CommandCode.ReadRegister,
                                                     deviceNo.IO_Address,
                                                     1);
                        }

                        // Clears NO_SetWeight_3 for both hoppers 5 and 6.
                        NO_SetWeight_3 = 0;
                    }

                    // Raised only for a real change of the hopper 5 flag. Repeated writes of the
                    // same value send neither a read nor an event.
                    OnPropertyChanged("NO_Metering_5");
                }
            }
        }
        /// <summary>
        /// （进料）料斗计量6
        /// </summary>
        private bool _NO_Metering_6 = false;
        /// <summary>
        /// Hopper 6. It shares schedule element n-3 and NO_SetWeight_3 with hopper 5.
        /// </summary>
        public bool NO_Metering_6
        {
            get
            {
                return _NO_Metering_6;
            }
            set
            {
                if (_NO_Metering_6 != value)
                {
                    _NO_Metering_6 = value;

                    if (value)
                    {
                        //设置该料斗的设定值
                        if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 2)
                        {
                            // Same bound as hopper 5.
                            if (OnLineManual.MicroScalePCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 2)
                            {
                                // Matches the "NO.06" row.
                                FormulaModel ModelChanel = OnLineManual.MicroScalePCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 3).listFormulaModels.Where(w => w.ChannelNo == "NO.06").FirstOrDefault();
                                // Example: n = 4 with two queued entries passes 2 >= 2 and reads
                                // element 1 for "NO.06".
                                if (ModelChanel != null)
                                {
                                    // This setter has no try block. If the scaled value is nonzero
                                    // but smaller than 0.0001, double.ToString writes it in
                                    // exponent form such as "1E-05". decimal.Parse rejects that
                                    // form, and the FormatException leaves the setter with the
                                    // flag already changed.
                                    NO_SetWeight_3 = decimal.Parse(double.Parse((ModelChanel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    // No "NO.06" row in element n-3.
                                    NO_SetWeight_3 = 0;
                                }
                            }
                            else
                            {
                                // Fewer than n-2 queued entries, so element n-3 is not read.
                                NO_SetWeight_3 = 0;
                            }
                        }
                        else
                        {
                            // Fewer than three ScaleIndex entries, so hoppers 5 and 6 stay at 0.
                            NO_SetWeight_3 = 0;
                        }
                    }
                    else
                    {
                        //设置该料斗的设定值
                        Device deviceNo = GetWeighingDevice("06");
                        // Reads device "06" through FpWeighing_6.
                        if (deviceNo != null)
                        {
                            ((FatekProtocolYH)FpWeighing_6).ReadSeriesData(this.deviceService.IP,
                                                     int.Parse(this.deviceService.Port),
                                                     this.deviceService.StationNo,
                                                     CommandCode.ReadRegister,
                                                     deviceNo.IO_Address,
                                                     1);
                        }

                        // Reached only if int.Parse(Port) and ReadSeriesData returned normally. A
                        // Port string that is not a whole number throws before this point. The
                        // metering field then already reads false, but the slot is not cleared and
                        // no NO_Metering_6 event is raised.
                        NO_SetWeight_3 = 0;
                    }

                    // Raised last, after the read request and the slot update.
                    OnPropertyChanged("NO_Metering_6");
                }
            }
        }
        /// <summary>
        /// （进料）料斗计量7
        /// </summary>
        private bool _NO_Metering_7 = false;
        /// <summary>
        /// Hopper 7. It needs at least four ScaleIndex entries and takes element n-4. Hoppers 7 and
        /// 8 share NO_SetWeight_4.
        /// </summary>
        public bool NO_Metering_7
        {
            get
            {
                return _NO_Metering_7;
            }
            set
            {
                if (_NO_Metering_7 != value)
                {
                    _NO_Metering_7 = value;

                    if (value)
                    {
                        //设置该料斗的设定值
                        if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 3)
                        {
                            // Requires at least n-3 schedule entries. For example, n = 4 needs 1
                            // entry and uses element 0.
                            if (OnLineManual.MicroScalePCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 3)
                            {
                                // Matches the "NO.07" row of element n-4.
                                FormulaModel ModelChanel = OnLineManual.MicroScalePCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 4).listFormulaModels.Where(w => w.ChannelNo == "NO.07").FirstOrDefault();
                                // Example: n = 6 with three queued entries passes 3 >= 3 and reads
                                // element 2 for "NO.07".
                                if (ModelChanel != null)
                                {
                                    // Same scaling as the other hoppers: SetValue 2 gives 2000,
                                    // and SetValue 0.0125 gives 12.5.
                                    NO_SetWeight_4 = decimal.Parse(double.Parse((ModelChanel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    // No "NO.07" row in element n-4.
                                    NO_SetWeight_4 = 0;
                                }
                            }
                            else
                            {
                                // Fewer than n-3 queued entries. For n = 7, that is three or
                                // fewer.
                                NO_SetWeight_4 = 0;
                            }
                        }
                        else
                        {
                            // Fewer than four ScaleIndex entries. Hoppers 7 and 8 stay at 0 until
                            // a fourth entry exists.
                            NO_SetWeight_4 = 0;
                        }

                    }
                    else
                    {
                        //设置该料斗的设定值
                        Device deviceNo = GetWeighingDevice("07");
                        // Reads device "07" through FpWeighing_7.
                        if (deviceNo != null)
                        {
                            ((FatekProtocolYH)FpWeighing_7).ReadSeriesData(this.deviceService.IP,
                                                     int.Parse(this.deviceService.Port),
                                                     this.deviceService.StationNo,
                                                     CommandCode.ReadRegister,
                                                     deviceNo.IO_Address,
                                                     1);
                        }

                        // The slot is cleared even when device "07" is absent from the
                        // "GetWeighing" group and no read was sent, so a stop always blanks the
                        // shown setpoint.
                        NO_SetWeight_4 = 0;
                    }

                    // One event per real change. Starting and stopping in quick succession gives
                    // two events and one read request.
                    OnPropertyChanged("NO_Metering_7");
                }
            }
        }
        /// <summary>
        /// （进料）料斗计量8
        /// </summary>
        private bool _NO_Metering_8 = false;
        /// <summary>
        /// Hopper 8. It shares schedule element n-4 and NO_SetWeight_4 with hopper 7.
        /// </summary>
        public bool NO_Metering_8
        {
            get
            {
                return _NO_Metering_8;
            }
            set
            {
                if (_NO_Metering_8 != value)
                {
                    _NO_Metering_8 = value;

                    if (value)
                    {
                        //设置该料斗的设定值
                        if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 3)
                        {
                            // Same bound as hopper 7.
                            if (OnLineManual.MicroScalePCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 3)
                            {
                                // Matches the "NO.08" row.
                                FormulaModel ModelChanel = OnLineManual.MicroScalePCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 4).listFormulaModels.Where(w => w.ChannelNo == "NO.08").FirstOrDefault();
                                // Example: n = 5 with two queued entries passes 2 >= 2 and reads
                                // element 1 for "NO.08".
                                if (ModelChanel != null)
                                {
                                    // Whatever hopper 7 loaded into NO_SetWeight_4 is replaced
                                    // here. SetValue 0.2 gives 200.
                                    NO_SetWeight_4 = decimal.Parse(double.Parse((ModelChanel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_4 = 0;
                                }
                            }
                            else
                            {
                                // The queue is too short for element n-4 under the n-3 bound.
                                NO_SetWeight_4 = 0;
                            }
                        }
                        else
                        {
                            // Fewer than four ScaleIndex entries, so no element is read.
                            NO_SetWeight_4 = 0;
                        }

                    }
                    else
                    {
                        //设置该料斗的设定值
                        Device deviceNo = GetWeighingDevice("08");
                        // Reads device "08" through FpWeighing_8.
                        if (deviceNo != null)
                        {
                            ((FatekProtocolYH)FpWeighing_8).ReadSeriesData(this.deviceService.IP,
                                                     int.Parse(this.deviceService.Port),
                                                     this.deviceService.StationNo,
                                                     CommandCode.ReadRegister,
                                                     deviceNo.IO_Address,
                                                     1);
                        }

                        // The request just sent asks for one register starting at the device's
                        // IO_Address. The weight for hopper 8 arrives later in the handler, under
                        // its own reply key.
                        NO_SetWeight_4 = 0;
                    }

                    // Raised after the slot update. If the slot already held 0, this is the only
                    // event.
                    OnPropertyChanged("NO_Metering_8");
                }
            }
        }
        /// <summary>
        /// （进料）料斗计量9
        /// </summary>
        private bool _NO_Metering_9 = false;
        /// <summary>
        /// Hopper 9. It needs at least five ScaleIndex entries and takes element n-5. Hoppers 9 and
        /// 10 share NO_SetWeight_5.
        /// </summary>
        public bool NO_Metering_9
        {
            get
            {
                return _NO_Metering_9;
            }
            set
            {
                if (_NO_Metering_9 != value)
                {
                    _NO_Metering_9 = value;

                    // Start of metering for hopper 9. With n = 5 and five queued entries, hoppers
                    // 9 and 10 read element 0, while hoppers 1 and 2 read element 4.
                    if (value)
                    {
                        //设置该料斗的设定值
                        if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 4)
                        {
                            // Requires at least n-4 schedule entries. For example, n = 7 needs 3
                            // entries and uses element 2.
                            if (OnLineManual.MicroScalePCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 4)
                            {
                                // Matches the "NO.09" row of element n-5.
                                FormulaModel ModelChanel = OnLineManual.MicroScalePCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 5).listFormulaModels.Where(w => w.ChannelNo == "NO.09").FirstOrDefault();
                                // A null result means element n-5 has no "NO.09" row.
                                if (ModelChanel != null)
                                {
                                    // SetValue 0.75 becomes 750 in NO_SetWeight_5.
                                    NO_SetWeight_5 = decimal.Parse(double.Parse((ModelChanel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_5 = 0;
                                }
                            }
                            else
                            {
                                NO_SetWeight_5 = 0;
                            }
                        }
                        else
                        {
                            // Fewer than five ScaleIndex entries, so the fifth slot stays at 0.
                            NO_SetWeight_5 = 0;
                        }
                    }
                    else
                    {
                        //设置该料斗的设定值
                        Device deviceNo = GetWeighingDevice("09");
                        // Reads device "09" through FpWeighing_9.
                        if (deviceNo != null)
                        {
                            ((FatekProtocolYH)FpWeighing_9).ReadSeriesData(this.deviceService.IP,
                                                     int.Parse(this.deviceService.Port),
                                                     this.deviceService.StationNo,
                                                     CommandCode.ReadRegister,
                                                     deviceNo.IO_Address,
                                                     1);
                        }

                        // Every reader is called with the same deviceService IP, Port and
                        // StationNo, so all twenty requests address one PLC station. Only
                        // IO_Address differs between hoppers.
                        NO_SetWeight_5 = 0;
                    }


                    // Raised for the real change only. Assigning false again does not repeat the
                    // read.
                    OnPropertyChanged("NO_Metering_9");
                }
            }
        }
        /// <summary>
        /// （进料）料斗计量10
        /// </summary>
        private bool _NO_Metering_10 = false;
        /// <summary>
        /// Hopper 10. It shares schedule element n-5 and NO_SetWeight_5 with hopper 9.
        /// </summary>
        public bool NO_Metering_10
        {
            get
            {
                return _NO_Metering_10;
            }
            set
            {
                if (_NO_Metering_10 != value)
                {
                    _NO_Metering_10 = value;

                    if (value)
                    {
                        //设置该料斗的设定值
                        if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 4)
                        {
                            // Same bound as hopper 9. With n = 5 it needs one queued entry and
                            // reads element 0. With an empty queue the slot becomes 0.
                            if (OnLineManual.MicroScalePCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 4)
                            {
                                // Matches the "NO.10" row.
                                FormulaModel ModelChanel = OnLineManual.MicroScalePCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 5).listFormulaModels.Where(w => w.ChannelNo == "NO.10").FirstOrDefault();
                                // "NO.10" must appear in element n-5, the same element hopper 9
                                // reads.
                                if (ModelChanel != null)
                                {
                                    // Whatever hopper 9 loaded is replaced here. SetValue 1.5
                                    // gives 1500.
                                    NO_SetWeight_5 = decimal.Parse(double.Parse((ModelChanel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_5 = 0;
                                }
                            }
                            else
                            {
                                NO_SetWeight_5 = 0;
                            }
                        }
                        else
                        {
                            // Fewer than five ScaleIndex entries leaves the fifth slot at 0.
                            NO_SetWeight_5 = 0;
                        }
                    }
                    else
                    {
                        //设置该料斗的设定值
                        Device deviceNo = GetWeighingDevice("10");
                        // Reads device "10" through FpWeighing_10.
                        if (deviceNo != null)
                        {
                            ((FatekProtocolYH)FpWeighing_10).ReadSeriesData(this.deviceService.IP,
                                                     int.Parse(this.deviceService.Port),
                                                     this.deviceService.StationNo,
                                                     CommandCode.ReadRegister,
                                                     deviceNo.IO_Address,
                                                     1);
                        }

                        // The read is sent regardless of mode. If the station is not in automatic
                        // mode when the reply arrives, the handler drops it and nothing is stored.
                        NO_SetWeight_5 = 0;
                    }

                    // Raised after the slot update and the read request.
                    OnPropertyChanged("NO_Metering_10");
                }
            }
        }
        /// <summary>
        /// （进料）料斗计量11
        /// </summary>
        private bool _NO_Metering_11 = false;
        /// <summary>
        /// Hopper 11. It needs at least six ScaleIndex entries and takes element n-6. Hoppers 11
        /// and 12 share NO_SetWeight_6.
        /// </summary>
        public bool NO_Metering_11
        {
            get
            {
                return _NO_Metering_11;
            }
            set
            {
                if (_NO_Metering_11 != value)
                {
                    _NO_Metering_11 = value;

                    // n = 6 is the smallest ScaleIndex count that lets hopper 11 load a value.
                    if (value)
                    {
                        //设置该料斗的设定值
                        if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 5)
                        {
                            // Requires at least n-5 schedule entries. For example, n = 6 needs 1
                            // entry and uses element 0.
                            if (OnLineManual.MicroScalePCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 5)
                            {
                                // Matches the "NO.11" row of element n-6.
                                FormulaModel ModelChanel = OnLineManual.MicroScalePCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 6).listFormulaModels.Where(w => w.ChannelNo == "NO.11").FirstOrDefault();
                                // Example: n = 8 with three queued entries passes 3 >= 3 and reads
                                // element 2 for "NO.11".
                                if (ModelChanel != null)
                                {
                                    // SetValue 0.04 becomes 40 in NO_SetWeight_6.
                                    NO_SetWeight_6 = decimal.Parse(double.Parse((ModelChanel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_6 = 0;
                                }
                            }
                            else
                            {
                                // Fewer than n-5 queued entries.
                                NO_SetWeight_6 = 0;
                            }
                        }
                        else
                        {
                            // Fewer than six ScaleIndex entries.
                            NO_SetWeight_6 = 0;
                        }
                    }
                    else
                    {
                        //设置该料斗的设定值
                        Device deviceNo = GetWeighingDevice("11");
                        // Reads device "11" through FpWeighing_11.
                        if (deviceNo != null)
                        {
                            ((FatekProtocolYH)FpWeighing_11).ReadSeriesData(this.deviceService.IP,
                                                     int.Parse(this.deviceService.Port),
                                                     this.deviceService.StationNo,
                                                     CommandCode.ReadRegister,
                                                     deviceNo.IO_Address,
                                                     1);
                        }

                        // The slot is cleared without waiting for the reply. If the flag goes true
                        // again before the reply arrives, the setpoint reloads anyway, and the
                        // reply is still handled when it comes.
                        NO_SetWeight_6 = 0;
                    }

                    // Raised for the real change of the hopper 11 flag.
                    OnPropertyChanged("NO_Metering_11");
                }
            }
        }
        /// <summary>
        /// （进料）料斗计量12
        /// </summary>
        private bool _NO_Metering_12 = false;
        /// <summary>
        /// Hopper 12. It shares schedule element n-6 and NO_SetWeight_6 with hopper 11.
        /// </summary>
        public bool NO_Metering_12
        {
            get
            {
                return _NO_Metering_12;
            }
            set
            {
                if (_NO_Metering_12 != value)
                {
                    _NO_Metering_12 = value;

                    if (value)
                    {
                        //设置该料斗的设定值
                        if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 5)
                        {
                            // Same bound as hopper 11. For example, n = 8 needs three queued
                            // entries and reads element 2.
                            if (OnLineManual.MicroScalePCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 5)
                            {
                                // Matches the "NO.12" row.
                                FormulaModel ModelChanel = OnLineManual.MicroScalePCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 6).listFormulaModels.Where(w => w.ChannelNo == "NO.12").FirstOrDefault();
                                // A null result means no "NO.12" row in element n-6.
                                if (ModelChanel != null)
                                {
                                    // The slot shared with hopper 11 takes this value. SetValue 3
                                    // gives 3000.
                                    NO_SetWeight_6 = decimal.Parse(double.Parse((ModelChanel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_6 = 0;
                                }
                            }
                            else
                            {
                                // The queue holds fewer than n-5 entries.
                                NO_SetWeight_6 = 0;
                            }
                        }
                        else
                        {
                            // Fewer than six ScaleIndex entries.
                            NO_SetWeight_6 = 0;
                        }
                    }
                    else
                    {
                        //设置该料斗的设定值
                        Device deviceNo = GetWeighingDevice("12");
                        // Reads device "12" through FpWeighing_12.
                        if (deviceNo != null)
                        {
                            ((FatekProtocolYH)FpWeighing_12).ReadSeriesData(this.deviceService.IP,
                                                     int.Parse(this.deviceService.Port),
                                                     this.deviceService.StationNo,
                                                     CommandCode.ReadRegister,
                                                     deviceNo.IO_Address,
                                                     1);
                        }

                        // The field starts false, so the first false assignment changes nothing
                        // and sends no read. A stop needs an earlier start.
                        NO_SetWeight_6 = 0;
                    }

                    // Raised last in the setter.
                    OnPropertyChanged("NO_Metering_12");
                }
            }
        }
        /// <summary>
        /// （进料）料斗计量13
        /// </summary>
        private bool _NO_Metering_13 = false;
        /// <summary>
        /// Hopper 13. It needs at least seven ScaleIndex entries and takes element n-7. Hoppers 13
        /// and 14 share NO_SetWeight_7.
        /// </summary>
        public bool NO_Metering_13
        {
            get
            {
                return _NO_Metering_13;
            }
            set
            {
                if (_NO_Metering_13 != value)
                {
                    _NO_Metering_13 = value;

                    // Start of metering for hopper 13, the first of the seventh pair, which reads
                    // element n-7.
                    if (value)
                    {
                        //设置该料斗的设定值
                        if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 6)
                        {
                            // Requires at least n-6 schedule entries, which keeps element n-7 in
                            // range.
                            if (OnLineManual.MicroScalePCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 6)
                            {
                                // Matches the "NO.13" row of element n-7.
                                FormulaModel ModelChanel = OnLineManual.MicroScalePCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 7).listFormulaModels.Where(w => w.ChannelNo == "NO.13").FirstOrDefault();
                                // Example: n = 9 with three queued entries passes 3 >= 3 and reads
                                // element 2 for "NO.13".
                                if (ModelChanel != null)
                                {
                                    // SetValue 0.1 becomes 100 in NO_SetWeight_7.
                                    NO_SetWeight_7 = decimal.Parse(double.Parse((ModelChanel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_7 = 0;
                                }
                            }
                            else
                            {
                                NO_SetWeight_7 = 0;
                            }
                        }
                        else
                        {
                            // Fewer than seven ScaleIndex entries, so the slot stays at 0.
                            NO_SetWeight_7 = 0;
                        }
                    }
                    else
                    {
                        //设置该料斗的设定值
                        Device deviceNo = GetWeighingDevice("13");
                        // Reads device "13" through FpWeighing_13.
                        if (deviceNo != null)
                        {
                            ((FatekProtocolYH)FpWeighing_13).ReadSeriesData(this.deviceService.IP,
                                                     int.Parse(this.deviceService.Port),
                                                     this.deviceService.StationNo,
                                                     CommandCode.ReadRegister,
                                                     deviceNo.IO_Address,
                                                     1);
                        }

                        // The reply for hopper 13 is stored at the position held in ScaleIndex[6].
                        // That is a separate lookup from the element n-7 used here for the
                        // setpoint.
                        NO_SetWeight_7 = 0;
                    }

                    // Raised after the slot update.
                    OnPropertyChanged("NO_Metering_13");
                }
            }
        }
        /// <summary>
        /// （进料）料斗计量14
        /// </summary>
        private bool _NO_Metering_14 = false;
        /// <summary>
        /// Hopper 14. It shares schedule element n-7 and NO_SetWeight_7 with hopper 13.
        /// </summary>
        public bool NO_Metering_14
        {
            get
            {
                return _NO_Metering_14;
            }
            set
            {
                if (_NO_Metering_14 != value)
                {
                    _NO_Metering_14 = value;

                    if (value)
                    {
                        //设置该料斗的设定值
                        if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 6)
                        {
                            // Same bound as hopper 13. For example, n = 7 needs one queued entry
                            // and reads element 0.
                            if (OnLineManual.MicroScalePCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 6)
                            {
                                // Matches the "NO.14" row.
                                FormulaModel ModelChanel = OnLineManual.MicroScalePCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 7).listFormulaModels.Where(w => w.ChannelNo == "NO.14").FirstOrDefault();
                                // A null result means element n-7 has no "NO.14" row.
                                if (ModelChanel != null)
                                {
                                    NO_SetWeight_7 = decimal.Parse(double.Parse((ModelChanel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_7 = 0;
                                }
                            }
                            else
                            {
                                // The queue holds fewer than n-6 entries.
                                NO_SetWeight_7 = 0;
                            }
                        }
                        else
                        {
                            // Fewer than seven ScaleIndex entries.
                            NO_SetWeight_7 = 0;
                        }
                    }
                    else
                    {
                        //设置该料斗的设定值
                        Device deviceNo = GetWeighingDevice("14");
                        // Reads device "14" through FpWeighing_14.
                        if (deviceNo != null)
                        {
                            ((FatekProtocolYH)FpWeighing_14).ReadSeriesData(this.deviceService.IP,
                                                     int.Parse(this.deviceService.Port),
                                                     this.deviceService.StationNo,
                                                     CommandCode.ReadRegister,
                                                     deviceNo.IO_Address,
                                                     1);
                        }

                        // Clearing here also blanks hopper 13's shown setpoint.
                        NO_SetWeight_7 = 0;
                    }
                    // Raised for the real change only.
                    OnPropertyChanged("NO_Metering_14");
                }
            }
        }
        /// <summary>
        /// （进料）料斗计量15
        /// </summary>
        private bool _NO_Metering_15 = false;
        /// <summary>
        /// Hopper 15. It needs at least eight ScaleIndex entries and takes element n-8. Hoppers 15
        /// and 16 share NO_SetWeight_8.
        /// </summary>
        public bool NO_Metering_15
        {
            get
            {
                return _NO_Metering_15;
            }
            set
            {
                if (_NO_Metering_15 != value)
                {
                    _NO_Metering_15 = value;

                    // Start of metering for hopper 15. n must be at least 8 for any lookup.
                    if (value)
                    {
                        //设置该料斗的设定值
                        if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 7)
                        {
                            // Requires at least n-7 schedule entries. For example, n = 9 needs 2
                            // entries and uses element 1.
                            if (OnLineManual.MicroScalePCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 7)
                            {
                                // Matches the "NO.15" row of element n-8.
                                FormulaModel ModelChanel = OnLineManual.MicroScalePCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 8).listFormulaModels.Where(w => w.ChannelNo == "NO.15").FirstOrDefault();
                                // Example: n = 10 with three queued entries passes 3 >= 3 and
                                // reads element 2 for "NO.15".
                                if (ModelChanel != null)
                                {
                                    // SetValue 0.333 becomes 333 in NO_SetWeight_8.
                                    NO_SetWeight_8 = decimal.Parse(double.Parse((ModelChanel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_8 = 0;
                                }
                            }
                            else
                            {
                                NO_SetWeight_8 = 0;
                            }
                        }
                        else
                        {
                            // Fewer than eight ScaleIndex entries.
                            NO_SetWeight_8 = 0;
                        }

                    }
                    else
                    {
                        //设置该料斗的设定值
                        Device deviceNo = GetWeighingDevice("15");
                        // Reads device "15" through FpWeighing_15.
                        if (deviceNo != null)
                        {
                            ((FatekProtocolYH)FpWeighing_15).ReadSeriesData(this.deviceService.IP,
                                                     int.Parse(this.deviceService.Port),
                                                     this.deviceService.StationNo,
                                                     CommandCode.ReadRegister,
                                                     deviceNo.IO_Address,
                                                     1);
                        }

                        // The slot is cleared whether or not device "15" was found.
                        NO_SetWeight_8 = 0;
                    }

                    // Raised after the read request and the slot update.
                    OnPropertyChanged("NO_Metering_15");
                }
            }
        }
        /// <summary>
        /// （进料）料斗计量16
        /// </summary>
        private bool _NO_Metering_16 = false;
        /// <summary>
        /// Hopper 16. It shares schedule element n-8 and NO_SetWeight_8 with hopper 15.
        /// </summary>
        public bool NO_Metering_16
        {
            get
            {
                return _NO_Metering_16;
            }
            set
            {
                if (_NO_Metering_16 != value)
                {
                    _NO_Metering_16 = value;

                    if (value)
                    {
                        //设置该料斗的设定值
                        if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 7)
                        {
                            // Same bound as hopper 15. For example, n = 8 needs one queued entry
                            // and reads element 0.
                            if (OnLineManual.MicroScalePCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 7)
                            {
                                // Matches the "NO.16" row.
                                FormulaModel ModelChanel = OnLineManual.MicroScalePCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 8).listFormulaModels.Where(w => w.ChannelNo == "NO.16").FirstOrDefault();
                                // A null result means no "NO.16" row in element n-8.
                                if (ModelChanel != null)
                                {
                                    NO_SetWeight_8 = decimal.Parse(double.Parse((ModelChanel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_8 = 0;
                                }
                            }
                            else
                            {
                                // The queue holds fewer than n-7 entries.
                                NO_SetWeight_8 = 0;
                            }
                        }
                        else
                        {
                            // Fewer than eight ScaleIndex entries.
                            NO_SetWeight_8 = 0;
                        }

                    }
                    else
                    {
                        //设置该料斗的设定值
                        Device deviceNo = GetWeighingDevice("16");
                        // Reads device "16" through FpWeighing_16.
                        if (deviceNo != null)
                        {
                            ((FatekProtocolYH)FpWeighing_16).ReadSeriesData(this.deviceService.IP,
                                                     int.Parse(this.deviceService.Port),
                                                     this.deviceService.StationNo,
                                                     CommandCode.ReadRegister,
                                                     deviceNo.IO_Address,
                                                     1);
                        }

                        // Clearing here also blanks hopper 15's shown setpoint.
                        NO_SetWeight_8 = 0;
                    }

                    // Raised for the real change of the hopper 16 flag.
                    OnPropertyChanged("NO_Metering_16");
                }
            }
        }
        /// <summary>
        /// （进料）料斗计量17
        /// </summary>
        private bool _NO_Metering_17 = false;
        /// <summary>
        /// Hopper 17. It needs at least nine ScaleIndex entries and takes element n-9. Hoppers 17
        /// and 18 share NO_SetWeight_9.
        /// </summary>
        public bool NO_Metering_17
        {
            get
            {
                return _NO_Metering_17;
            }
            set
            {
                if (_NO_Metering_17 != value)
                {
                    _NO_Metering_17 = value;

                    // Start of metering for hopper 17. n must be at least 9.
                    if (value)
                    {
                        //设置该料斗的设定值
                        if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 8)
                        {
                            // Requires at least n-8 schedule entries, which keeps element n-9 in
                            // range.
                            if (OnLineManual.MicroScalePCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 8)
                            {
                                // Matches the "NO.17" row of element n-9.
                                FormulaModel ModelChanel = OnLineManual.MicroScalePCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 9).listFormulaModels.Where(w => w.ChannelNo == "NO.17").FirstOrDefault();
                                // Example: n = 10 with two queued entries passes 2 >= 2 and reads
                                // element 1 for "NO.17".
                                if (ModelChanel != null)
                                {
                                    // SetValue 0.05 becomes 50 in NO_SetWeight_9.
                                    NO_SetWeight_9 = decimal.Parse(double.Parse((ModelChanel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_9 = 0;
                                }
                            }
                            else
                            {
                                NO_SetWeight_9 = 0;
                            }
                        }
                        else
                        {
                            // Fewer than nine ScaleIndex entries.
                            NO_SetWeight_9 = 0;
                        }

                    }
                    else
                    {
                        //设置该料斗的设定值
                        Device deviceNo = GetWeighingDevice("17");
                        // Reads device "17" through FpWeighing_17.
                        if (deviceNo != null)
                        {
                            ((FatekProtocolYH)FpWeighing_17).ReadSeriesData(this.deviceService.IP,
                                                     int.Parse(this.deviceService.Port),
                                                     this.deviceService.StationNo,
                                                     CommandCode.ReadRegister,
                                                     deviceNo.IO_Address,
                                                     1);


                        }
                        // The slot is cleared after the read request, even when device "17" is
                        // absent.
                        NO_SetWeight_9 = 0;


                    }

                    // Raised last in the setter.
                    OnPropertyChanged("NO_Metering_17");
                }
            }
        }
        /// <summary>
        /// （进料）料斗计量18
        /// </summary>
        private bool _NO_Metering_18 = false;
        /// <summary>
        /// Hopper 18. It shares schedule element n-9 and NO_SetWeight_9 with hopper 17.
        /// </summary>
        public bool NO_Metering_18
        {
            get
            {
                return _NO_Metering_18;
            }
            set
            {
                if (_NO_Metering_18 != value)
                {
                    _NO_Metering_18 = value;

                    if (value)
                    {
                        //设置该料斗的设定值
                        if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 8)
                        {
                            // Same bound as hopper 17. For example, n = 10 needs two queued
                            // entries and reads element 1.
                            if (OnLineManual.MicroScalePCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 8)
                            {
                                // Matches the "NO.18" row.
                                FormulaModel ModelChanel = OnLineManual.MicroScalePCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 9).listFormulaModels.Where(w => w.ChannelNo == "NO.18").FirstOrDefault();
                                // A null result means element n-9 has no "NO.18" row.
                                if (ModelChanel != null)
                                {
                                    NO_SetWeight_9 = decimal.Parse(double.Parse((ModelChanel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_9 = 0;
                                }
                            }
                            else
                            {
                                // The queue holds fewer than n-8 entries.
                                NO_SetWeight_9 = 0;
                            }
                        }
                        else
                        {
                            // Fewer than nine ScaleIndex entries.
                            NO_SetWeight_9 = 0;
                        }

                    }
                    else
                    {
                        //设置该料斗的设定值
                        Device deviceNo = GetWeighingDevice("18");
                        // Reads device "18" through FpWeighing_18.
                        if (deviceNo != null)
                        {
                            ((FatekProtocolYH)FpWeighing_18).ReadSeriesData(this.deviceService.IP,
                                                     int.Parse(this.deviceService.Port),
                                                     this.deviceService.StationNo,
                                                     CommandCode.ReadRegister,
                                                     deviceNo.IO_Address,
                                                     1);


                        }
                        // Clearing here also blanks hopper 17's shown setpoint.
                        NO_SetWeight_9 = 0;


                    }

                    // Raised for the real change only.
                    OnPropertyChanged("NO_Metering_18");
                }
            }
        }
        /// <summary>
        /// （进料）料斗计量19
        /// </summary>
        private bool _NO_Metering_19 = false;
        /// <summary>
        /// Hopper 19. It needs at least ten ScaleIndex entries and takes element n-10. Hoppers 19
        /// and 20 share NO_SetWeight_10.
        /// </summary>
        public bool NO_Metering_19
        {
            get
            {
                return _NO_Metering_19;
            }
            set
            {
                if (_NO_Metering_19 != value)
                {
                    _NO_Metering_19 = value;

                    // Start of metering for hopper 19. With n = 10 and ten queued entries, this
                    // pair reads element 0, while hoppers 1 and 2 read element 9.
                    if (value)
                    {
                        //设置该料斗的设定值
                        if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 9)
                        {
                            // Requires at least n-9 schedule entries. For example, n = 10 needs 1
                            // entry and uses element 0.
                            if (OnLineManual.MicroScalePCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 9)
                            {
                                // Matches the "NO.19" row of element n-10.
                                FormulaModel ModelChanel = OnLineManual.MicroScalePCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 10).listFormulaModels.Where(w => w.ChannelNo == "NO.19").FirstOrDefault();
                                // Example: n = 11 with two queued entries passes 2 >= 2 and reads
                                // element 1 for "NO.19".
                                if (ModelChanel != null)
                                {
                                    // SetValue 1.2 becomes 1200 in NO_SetWeight_10.
                                    NO_SetWeight_10 = decimal.Parse(double.Parse((ModelChanel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_10 = 0;
                                }
                            }
                            else
                            {
                                // The queue holds fewer than n-9 entries.
                                NO_SetWeight_10 = 0;
                            }
                        }
                        else
                        {
                            // Fewer than ten ScaleIndex entries, so the last slot stays at 0.
                            NO_SetWeight_10 = 0;
                        }

                    }
                    else
                    {
                        //设置该料斗的设定值
                        Device deviceNo = GetWeighingDevice("19");
                        // Reads device "19" through FpWeighing_19.
                        if (deviceNo != null)
                        {
                            ((FatekProtocolYH)FpWeighing_19).ReadSeriesData(this.deviceService.IP,
                                                     int.Parse(this.deviceService.Port),
                                                     this.deviceService.StationNo,
                                                     CommandCode.ReadRegister,
                                                     deviceNo.IO_Address,
                                                     1);


                        }
                        // The slot is cleared even when no "19" device is configured.
                        NO_SetWeight_10 = 0;


                    }

                    // Raised after the slot update and any read request.
                    OnPropertyChanged("NO_Metering_19");
                }
            }
        }
        /// <summary>
        /// （进料）料斗计量20
        /// </summary>
        private bool _NO_Metering_20 = false;
        /// <summary>
        /// Hopper 20. It shares schedule element n-10 and NO_SetWeight_10 with hopper 19.
        /// </summary>
        public bool NO_Metering_20
        {
            get
            {
                return _NO_Metering_20;
            }
            set
            {
                if (_NO_Metering_20 != value)
                {
                    _NO_Metering_20 = value;

                    if (value)
                    {
                        //设置该料斗的设定值
                        if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 9)
                        {
                            // Same bound as hopper 19. For example, n = 10 needs one queued entry
                            // and reads element 0.
                            if (OnLineManual.MicroScalePCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 9)
                            {
                                // Matches the "NO.20" row.
                                FormulaModel ModelChanel = OnLineManual.MicroScalePCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScalePCMS.ScaleIndex.Count() - 10).listFormulaModels.Where(w => w.ChannelNo == "NO.20").FirstOrDefault();
                                // A null result means element n-10 has no "NO.20" row.
                                if (ModelChanel != null)
                                {
                                    // Whatever hopper 19 loaded is replaced. SetValue 0.9 gives
                                    // 900.
                                    NO_SetWeight_10 = decimal.Parse(double.Parse((ModelChanel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_10 = 0;
                                }
                            }
                            else
                            {
                                // The queue holds fewer than n-9 entries.
                                NO_SetWeight_10 = 0;
                            }
                        }
                        else
                        {
                            // Fewer than ten ScaleIndex entries.
                            NO_SetWeight_10 = 0;
                        }

                    }
                    else
                    {
                        //设置该料斗的设定值
                        Device deviceNo = GetWeighingDevice("20");
                        // Reads device "20" through FpWeighing_20.
                        if (deviceNo != null)
                        {
                            ((FatekProtocolYH)FpWeighing_20).ReadSeriesData(this.deviceService.IP,
                                                     int.Parse(this.deviceService.Port),
                                                     this.deviceService.StationNo,
                                                     CommandCode.ReadRegister,
                                                     deviceNo.IO_Address,
                                                     1);


                        }
                        // Clearing here also blanks hopper 19's shown setpoint.
                        NO_SetWeight_10 = 0;


                    }

                    // Raised for the real change of the last metering flag.
                    OnPropertyChanged("NO_Metering_20");
                }
            }
        }


        /// <summary>
        /// 料斗桶状态1
        /// </summary>
        private bool _BucketLocking_NO1 = true;
        /// <summary>
        /// Lock state for hopper 1. It starts true, as do all 20 BucketLocking values, and notifies
        /// only on change.
        /// </summary>
        public bool BucketLocking_NO1
        {
            get
            {
                return _BucketLocking_NO1;
            }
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
        /// 料斗桶状态2
        /// </summary>
        private bool _BucketLocking_NO2 = true;
        /// <summary>
        /// Lock state for hopper 2. Nothing in this class assigns any BucketLocking value, so these
        /// change only when outside code sets them.
        /// </summary>
        public bool BucketLocking_NO2
        {
            get
            {
                return _BucketLocking_NO2;
            }
            set
            {
                if (_BucketLocking_NO2 != value)
                {
                    _BucketLocking_NO2 = value;

                    OnPropertyChanged("BucketLocking_NO2");
                }
            }
        }
        /// <summary>
        /// 料斗桶状态3
        /// </summary>
        private bool _BucketLocking_NO3 = true;
        public bool BucketLocking_NO3
        {
            get
            {
                return _BucketLocking_NO3;
            }
            set
            {
                if (_BucketLocking_NO3 != value)
                {
                    _BucketLocking_NO3 = value;

                    OnPropertyChanged("BucketLocking_NO3");
                }
            }
        }
        /// <summary>
        /// 料斗桶状态4
        /// </summary>
        private bool _BucketLocking_NO4 = true;
        public bool BucketLocking_NO4
        {
            get
            {
                return _BucketLocking_NO4;
            }
            set
            {
                if (_BucketLocking_NO4 != value)
                {
                    _BucketLocking_NO4 = value;

                    OnPropertyChanged("BucketLocking_NO4");
                }
            }
        }
        /// <summary>
        /// 料斗桶状态5
        /// </summary>
        private bool _BucketLocking_NO5 = true;
        public bool BucketLocking_NO5
        {
            get
            {
                return _BucketLocking_NO5;
            }
            set
            {
                if (_BucketLocking_NO5 != value)
                {
                    _BucketLocking_NO5 = value;

                    OnPropertyChanged("BucketLocking_NO5");
                }
            }
        }
        /// <summary>
        /// 料斗桶状态6
        /// </summary>
        private bool _BucketLocking_NO6 = true;
        public bool BucketLocking_NO6
        {
            get
            {
                return _BucketLocking_NO6;
            }
            set
            {
                if (_BucketLocking_NO6 != value)
                {
                    _BucketLocking_NO6 = value;

                    OnPropertyChanged("BucketLocking_NO6");
                }
            }
        }
        /// <summary>
        /// 料斗桶状态7
        /// </summary>
        private bool _BucketLocking_NO7 = true;
        /// <summary>
        /// Lock state for hopper 7. It reports true until outside code assigns false.
        /// </summary>
        public bool BucketLocking_NO7
        {
            get
            {
                return _BucketLocking_NO7;
            }
            set
            {
                if (_BucketLocking_NO7 != value)
                {
                    _BucketLocking_NO7 = value;

                    OnPropertyChanged("BucketLocking_NO7");
                }
            }
        }
        /// <summary>
        /// 料斗桶状态8
        /// </summary>
        private bool _BucketLocking_NO8 = true;
        public bool BucketLocking_NO8
        {
            get
            {
                return _BucketLocking_NO8;
            }
            set
            {
                if (_BucketLocking_NO8 != value)
                {
                    _BucketLocking_NO8 = value;

                    OnPropertyChanged("BucketLocking_NO8");
                }
            }
        }
        /// <summary>
        /// 料斗桶状态9
        /// </summary>
        private bool _BucketLocking_NO9 = true;
        public bool BucketLocking_NO9
        {
            get
            {
                return _BucketLocking_NO9;
            }
            set
            {
                if (_BucketLocking_NO9 != value)
                {
                    _BucketLocking_NO9 = value;

                    OnPropertyChanged("BucketLocking_NO9");
                }
            }
        }
        /// <summary>
        /// 料斗桶状态10
        /// </summary>
        private bool _BucketLocking_NO10 = true;
        public bool BucketLocking_NO10
        {
            get
            {
                return _BucketLocking_NO10;
            }
            set
            {
                if (_BucketLocking_NO10 != value)
                {
                    _BucketLocking_NO10 = value;

                    OnPropertyChanged("BucketLocking_NO10");
                }
            }
        }
        /// <summary>
        /// 料斗桶状态11
        /// </summary>
        private bool _BucketLocking_NO11 = true;
        public bool BucketLocking_NO11
        {
            get
            {
                return _BucketLocking_NO11;
            }
            set
            {
                if (_BucketLocking_NO11 != value)
                {
                    _BucketLocking_NO11 = value;

                    OnPropertyChanged("BucketLocking_NO11");
                }
            }
        }
        /// <summary>
        /// 料斗桶状态12
        /// </summary>
        private bool _BucketLocking_NO12 = true;
        public bool BucketLocking_NO12
        {
            get
            {
                return _BucketLocking_NO12;
            }
            set
            {
                if (_BucketLocking_NO12 != value)
                {
                    _BucketLocking_NO12 = value;

                    OnPropertyChanged("BucketLocking_NO12");
                }
            }
        }
        /// <summary>
        /// 料斗桶状态13
        /// </summary>
        private bool _BucketLocking_NO13 = true;
        public bool BucketLocking_NO13
        {
            get
            {
                return _BucketLocking_NO13;
            }
            set
            {
                if (_BucketLocking_NO13 != value)
                {
                    _BucketLocking_NO13 = value;

                    OnPropertyChanged("BucketLocking_NO13");
                }
            }
        }
        /// <summary>
        /// 料斗桶状态14
        /// </summary>
        private bool _BucketLocking_NO14 = true;
        public bool BucketLocking_NO14
        {
            get
            {
                return _BucketLocking_NO14;
            }
            set
            {
                if (_BucketLocking_NO14 != value)
                {
                    _BucketLocking_NO14 = value;

                    OnPropertyChanged("BucketLocking_NO14");
                }
            }
        }
        /// <summary>
        /// 料斗桶状态15
        /// </summary>
        private bool _BucketLocking_NO15 = true;
        public bool BucketLocking_NO15
        {
            get
            {
                return _BucketLocking_NO15;
            }
            set
            {
                if (_BucketLocking_NO15 != value)
                {
                    _BucketLocking_NO15 = value;

                    OnPropertyChanged("BucketLocking_NO15");
                }
            }
        }
        /// <summary>
        /// 料斗桶状态16
        /// </summary>
        private bool _BucketLocking_NO16 = true;
        public bool BucketLocking_NO16
        {
            get
            {
                return _BucketLocking_NO16;
            }
            set
            {
                if (_BucketLocking_NO16 != value)
                {
                    _BucketLocking_NO16 = value;

                    OnPropertyChanged("BucketLocking_NO16");
                }
            }
        }
        /// <summary>
        /// 料斗桶状态17
        /// </summary>
        private bool _BucketLocking_NO17 = true;
        public bool BucketLocking_NO17
        {
            get
            {
                return _BucketLocking_NO17;
            }
            set
            {
                if (_BucketLocking_NO17 != value)
                {
                    _BucketLocking_NO17 = value;

                    OnPropertyChanged("BucketLocking_NO17");
                }
            }
        }
        /// <summary>
        /// 料斗桶状态18
        /// </summary>
        private bool _BucketLocking_NO18 = true;
        public bool BucketLocking_NO18
        {
            get
            {
                return _BucketLocking_NO18;
            }
            set
            {
                if (_BucketLocking_NO18 != value)
                {
                    _BucketLocking_NO18 = value;

                    OnPropertyChanged("BucketLocking_NO18");
                }
            }
        }
        /// <summary>
        /// 料斗桶状态19
        /// </summary>
        private bool _BucketLocking_NO19 = true;
        public bool BucketLocking_NO19
        {
            get
            {
                return _BucketLocking_NO19;
            }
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
        /// 料斗桶状态20
        /// </summary>
        private bool _BucketLocking_NO20 = true;
        /// <summary>
        /// Last lock state. A fresh instance reports true for all twenty hoppers.
        /// </summary>
        public bool BucketLocking_NO20
        {
            get
            {
                return _BucketLocking_NO20;
            }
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
        /// 料斗桶重量1
        /// </summary>
        private string _NO_BucketQty_1 = "0";
        /// <summary>
        /// Bucket quantity for hopper 1, held as text and starting at "0". The change check is an
        /// ordinal string comparison, so "0" and "0.0" count as different and raise a notification.
        /// </summary>
        public string NO_BucketQty_1
        {
            get
            {
                return _NO_BucketQty_1;
            }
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
        /// 料斗桶重量2
        /// </summary>
        private string _NO_BucketQty_2 = "0";
        /// <summary>
        /// Quantity text for hopper 2. Assigning null raises one notification, and a second null
        /// raises none, because two nulls compare equal.
        /// </summary>
        public string NO_BucketQty_2
        {
            get
            {
                return _NO_BucketQty_2;
            }
            set
            {
                if (_NO_BucketQty_2 != value)
                {
                    _NO_BucketQty_2 = value;

                    OnPropertyChanged("NO_BucketQty_2");
                }
            }
        }
        /// <summary>
        /// 料斗桶重量3
        /// </summary>
        private string _NO_BucketQty_3 = "0";
        public string NO_BucketQty_3
        {
            get
            {
                return _NO_BucketQty_3;
            }
            set
            {
                if (_NO_BucketQty_3 != value)
                {
                    _NO_BucketQty_3 = value;

                    OnPropertyChanged("NO_BucketQty_3");
                }
            }
        }
        /// <summary>
        /// 料斗桶重量4
        /// </summary>
        private string _NO_BucketQty_4 = "0";
        public string NO_BucketQty_4
        {
            get
            {
                return _NO_BucketQty_4;
            }
            set
            {
                if (_NO_BucketQty_4 != value)
                {
                    _NO_BucketQty_4 = value;

                    OnPropertyChanged("NO_BucketQty_4");
                }
            }
        }
        /// <summary>
        /// 料斗桶重量5
        /// </summary>
        private string _NO_BucketQty_5 = "0";
        public string NO_BucketQty_5
        {
            get
            {
                return _NO_BucketQty_5;
            }
            set
            {
                if (_NO_BucketQty_5 != value)
                {
                    _NO_BucketQty_5 = value;

                    OnPropertyChanged("NO_BucketQty_5");
                }
            }
        }
        /// <summary>
        /// 料斗桶重量6
        /// </summary>
        private string _NO_BucketQty_6 = "0";
        public string NO_BucketQty_6
        {
            get
            {
                return _NO_BucketQty_6;
            }
            set
            {
                if (_NO_BucketQty_6 != value)
                {
                    _NO_BucketQty_6 = value;

                    OnPropertyChanged("NO_BucketQty_6");
                }
            }
        }
        /// <summary>
        /// 料斗桶重量7
        /// </summary>
        private string _NO_BucketQty_7 = "0";
        public string NO_BucketQty_7
        {
            get
            {
                return _NO_BucketQty_7;
            }
            set
            {
                if (_NO_BucketQty_7 != value)
                {
                    _NO_BucketQty_7 = value;

                    OnPropertyChanged("NO_BucketQty_7");
                }
            }
        }
        /// <summary>
        /// 料斗桶重量8
        /// </summary>
        private string _NO_BucketQty_8 = "0";
        public string NO_BucketQty_8
        {
            get
            {
                return _NO_BucketQty_8;
            }
            set
            {
                if (_NO_BucketQty_8 != value)
                {
                    _NO_BucketQty_8 = value;

                    OnPropertyChanged("NO_BucketQty_8");
                }
            }
        }
        /// <summary>
        /// 料斗桶重量9
        /// </summary>
        private string _NO_BucketQty_9 = "0";
        public string NO_BucketQty_9
        {
            get
            {
                return _NO_BucketQty_9;
            }
            set
            {
                if (_NO_BucketQty_9 != value)
                {
                    _NO_BucketQty_9 = value;

                    OnPropertyChanged("NO_BucketQty_9");
                }
            }
        }
        /// <summary>
        /// 料斗桶重量10
        /// </summary>
        private string _NO_BucketQty_10 = "0";
        /// <summary>
        /// Quantity text for hopper 10. No parsing takes place here, so any text, numeric or not,
        /// is stored and shown as given.
        /// </summary>
        public string NO_BucketQty_10
        {
            get
            {
                return _NO_BucketQty_10;
            }
            set
            {
                if (_NO_BucketQty_10 != value)
                {
                    _NO_BucketQty_10 = value;

                    OnPropertyChanged("NO_BucketQty_10");
                }
            }
        }
        /// <summary>
        /// 料斗桶重量11
        /// </summary>
        private string _NO_BucketQty_11 = "0";
        public string NO_BucketQty_11
        {
            get
            {
                return _NO_BucketQty_11;
            }
            set
            {
                if (_NO_BucketQty_11 != value)
                {
                    _NO_BucketQty_11 = value;

                    OnPropertyChanged("NO_BucketQty_11");
                }
            }
        }
        /// <summary>
        /// 料斗桶重量12
        /// </summary>
        private string _NO_BucketQty_12 = "0";
        public string NO_BucketQty_12
        {
            get
            {
                return _NO_BucketQty_12;
            }
            set
            {
                if (_NO_BucketQty_12 != value)
                {
                    _NO_BucketQty_12 = value;

                    OnPropertyChanged("NO_BucketQty_12");
                }
            }
        }
        /// <summary>
        /// 料斗桶重量13
        /// </summary>
        private string _NO_BucketQty_13 = "0";
        public string NO_BucketQty_13
        {
            get
            {
                return _NO_BucketQty_13;
            }
            set
            {
                if (_NO_BucketQty_13 != value)
                {
                    _NO_BucketQty_13 = value;

                    OnPropertyChanged("NO_BucketQty_13");
                }
            }
        }
        /// <summary>
        /// 料斗桶重量14
        /// </summary>
        private string _NO_BucketQty_14 = "0";
        public string NO_BucketQty_14
        {
            get
            {
                return _NO_BucketQty_14;
            }
            set
            {
                if (_NO_BucketQty_14 != value)
                {
                    _NO_BucketQty_14 = value;

                    OnPropertyChanged("NO_BucketQty_14");
                }
            }
        }
        /// <summary>
        /// 料斗桶重量15
        /// </summary>
        private string _NO_BucketQty_15 = "0";
        public string NO_BucketQty_15
        {
            get
            {
                return _NO_BucketQty_15;
            }
            set
            {
                if (_NO_BucketQty_15 != value)
                {
                    _NO_BucketQty_15 = value;

                    OnPropertyChanged("NO_BucketQty_15");
                }
            }
        }
        /// <summary>
        /// 料斗桶重量16
        /// </summary>
        private string _NO_BucketQty_16 = "0";
        public string NO_BucketQty_16
        {
            get
            {
                return _NO_BucketQty_16;
            }
            set
            {
                if (_NO_BucketQty_16 != value)
                {
                    _NO_BucketQty_16 = value;

                    OnPropertyChanged("NO_BucketQty_16");
                }
            }
        }
        /// <summary>
        /// 料斗桶重量17
        /// </summary>
        private string _NO_BucketQty_17 = "0";
        public string NO_BucketQty_17
        {
            get
            {
                return _NO_BucketQty_17;
            }
            set
            {
                if (_NO_BucketQty_17 != value)
                {
                    _NO_BucketQty_17 = value;

                    OnPropertyChanged("NO_BucketQty_17");
                }
            }
        }
        /// <summary>
        /// 料斗桶重量18
        /// </summary>
        private string _NO_BucketQty_18 = "0";
        public string NO_BucketQty_18
        {
            get
            {
                return _NO_BucketQty_18;
            }
            set
            {
                if (_NO_BucketQty_18 != value)
                {
                    _NO_BucketQty_18 = value;

                    OnPropertyChanged("NO_BucketQty_18");
                }
            }
        }
        /// <summary>
        /// 料斗桶重量19
        /// </summary>
        private string _NO_BucketQty_19 = "0";
        public string NO_BucketQty_19
        {
            get
            {
                return _NO_BucketQty_19;
            }
            set
            {
                if (_NO_BucketQty_19 != value)
                {
                    _NO_BucketQty_19 = value;

                    OnPropertyChanged("NO_BucketQty_19");
                }
            }
        }
        /// <summary>
        /// 料斗桶重量20
        /// </summary>
        private string _NO_BucketQty_20 = "0";
        /// <summary>
        /// Last quantity text. Nothing in this class writes the BucketQty values.
        /// </summary>
        public string NO_BucketQty_20
        {
            get
            {
                return _NO_BucketQty_20;
            }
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
        /// 料斗桶返修状态1
        /// </summary>
        private bool _DischargeBucketLocking_NO1 = true;
        /// <summary>
        /// Discharge lock state for hopper 1. It starts true, like all 20 DischargeBucketLocking
        /// values.
        /// </summary>
        public bool DischargeBucketLocking_NO1
        {
            get
            {
                return _DischargeBucketLocking_NO1;
            }
            set
            {
                if (_DischargeBucketLocking_NO1 != value)
                {
                    _DischargeBucketLocking_NO1 = value;

                    OnPropertyChanged("DischargeBucketLocking_NO1");
                }
            }
        }
        /// <summary>
        /// 料斗桶返修状态2
        /// </summary>
        private bool _DischargeBucketLocking_NO2 = true;
        /// <summary>
        /// Discharge lock state for hopper 2. Nothing in this class assigns it.
        /// </summary>
        public bool DischargeBucketLocking_NO2
        {
            get
            {
                return _DischargeBucketLocking_NO2;
            }
            set
            {
                if (_DischargeBucketLocking_NO2 != value)
                {
                    _DischargeBucketLocking_NO2 = value;

                    OnPropertyChanged("DischargeBucketLocking_NO2");
                }
            }
        }
        /// <summary>
        /// 料斗桶返修状态3
        /// </summary>
        private bool _DischargeBucketLocking_NO3 = true;
        public bool DischargeBucketLocking_NO3
        {
            get
            {
                return _DischargeBucketLocking_NO3;
            }
            set
            {
                if (_DischargeBucketLocking_NO3 != value)
                {
                    _DischargeBucketLocking_NO3 = value;

                    OnPropertyChanged("DischargeBucketLocking_NO3");
                }
            }
        }
        /// <summary>
        /// 料斗桶返修状态4
        /// </summary>
        private bool _DischargeBucketLocking_NO4 = true;
        public bool DischargeBucketLocking_NO4
        {
            get
            {
                return _DischargeBucketLocking_NO4;
            }
            set
            {
                if (_DischargeBucketLocking_NO4 != value)
                {
                    _DischargeBucketLocking_NO4 = value;

                    OnPropertyChanged("DischargeBucketLocking_NO4");
                }
            }
        }
        /// <summary>
        /// 料斗桶返修状态5
        /// </summary>
        private bool _DischargeBucketLocking_NO5 = true;
        public bool DischargeBucketLocking_NO5
        {
            get
            {
                return _DischargeBucketLocking_NO5;
            }
            set
            {
                if (_DischargeBucketLocking_NO5 != value)
                {
                    _DischargeBucketLocking_NO5 = value;

                    OnPropertyChanged("DischargeBucketLocking_NO5");
                }
            }
        }
        /// <summary>
        /// 料斗桶返修状态6
        /// </summary>
        private bool _DischargeBucketLocking_NO6 = true;
        public bool DischargeBucketLocking_NO6
        {
            get
            {
                return _DischargeBucketLocking_NO6;
            }
            set
            {
                if (_DischargeBucketLocking_NO6 != value)
                {
                    _DischargeBucketLocking_NO6 = value;

                    OnPropertyChanged("DischargeBucketLocking_NO6");
                }
            }
        }
        /// <summary>
        /// 料斗桶返修状态7
        /// </summary>
        private bool _DischargeBucketLocking_NO7 = true;
        public bool DischargeBucketLocking_NO7
        {
            get
            {
                return _DischargeBucketLocking_NO7;
            }
            set
            {
                if (_DischargeBucketLocking_NO7 != value)
                {
                    _DischargeBucketLocking_NO7 = value;

                    OnPropertyChanged("DischargeBucketLocking_NO7");
                }
            }
        }
        /// <summary>
        /// 料斗桶返修状态8
        /// </summary>
        private bool _DischargeBucketLocking_NO8 = true;
        public bool DischargeBucketLocking_NO8
        {
            get
            {
                return _DischargeBucketLocking_NO8;
            }
            set
            {
                if (_DischargeBucketLocking_NO8 != value)
                {
                    _DischargeBucketLocking_NO8 = value;

                    OnPropertyChanged("DischargeBucketLocking_NO8");
                }
            }
        }
        /// <summary>
        /// 料斗桶返修状态9
        /// </summary>
        private bool _DischargeBucketLocking_NO9 = true;
        public bool DischargeBucketLocking_NO9
        {
            get
            {
                return _DischargeBucketLocking_NO9;
            }
            set
            {
                if (_DischargeBucketLocking_NO9 != value)
                {
                    _DischargeBucketLocking_NO9 = value;

                    OnPropertyChanged("DischargeBucketLocking_NO9");
                }
            }
        }
        /// <summary>
        /// 料斗桶返修状态10
        /// </summary>
        private bool _DischargeBucketLocking_NO10 = true;
        public bool DischargeBucketLocking_NO10
        {
            get
            {
                return _DischargeBucketLocking_NO10;
            }
            set
            {
                if (_DischargeBucketLocking_NO10 != value)
                {
                    _DischargeBucketLocking_NO10 = value;

                    OnPropertyChanged("DischargeBucketLocking_NO10");
                }
            }
        }
        /// <summary>
        /// 料斗桶返修状态11
        /// </summary>
        private bool _DischargeBucketLocking_NO11 = true;
        /// <summary>
        /// Discharge lock state for hopper 11. It reports true until outside code assigns false.
        /// </summary>
        public bool DischargeBucketLocking_NO11
        {
            get
            {
                return _DischargeBucketLocking_NO11;
            }
            set
            {
                if (_DischargeBucketLocking_NO11 != value)
                {
                    _DischargeBucketLocking_NO11 = value;

                    OnPropertyChanged("DischargeBucketLocking_NO11");
                }
            }
        }
        /// <summary>
        /// 料斗桶返修状态12
        /// </summary>
        private bool _DischargeBucketLocking_NO12 = true;
        public bool DischargeBucketLocking_NO12
        {
            get
            {
                return _DischargeBucketLocking_NO12;
            }
            set
            {
                if (_DischargeBucketLocking_NO12 != value)
                {
                    _DischargeBucketLocking_NO12 = value;

                    OnPropertyChanged("DischargeBucketLocking_NO12");
                }
            }
        }
        /// <summary>
        /// 料斗桶返修状态13
        /// </summary>
        private bool _DischargeBucketLocking_NO13 = true;
        public bool DischargeBucketLocking_NO13
        {
            get
            {
                return _DischargeBucketLocking_NO13;
            }
            set
            {
                if (_DischargeBucketLocking_NO13 != value)
                {
                    _DischargeBucketLocking_NO13 = value;

                    OnPropertyChanged("DischargeBucketLocking_NO13");
                }
            }
        }
        /// <summary>
        /// 料斗桶返修状态14
        /// </summary>
        private bool _DischargeBucketLocking_NO14 = true;
        public bool DischargeBucketLocking_NO14
        {
            get
            {
                return _DischargeBucketLocking_NO14;
            }
            set
            {
                if (_DischargeBucketLocking_NO14 != value)
                {
                    _DischargeBucketLocking_NO14 = value;

                    OnPropertyChanged("DischargeBucketLocking_NO14");
                }
            }
        }
        /// <summary>
        /// 料斗桶返修状态15
        /// </summary>
        private bool _DischargeBucketLocking_NO15 = true;
        public bool DischargeBucketLocking_NO15
        {
            get
            {
                return _DischargeBucketLocking_NO15;
            }
            set
            {
                if (_DischargeBucketLocking_NO15 != value)
                {
                    _DischargeBucketLocking_NO15 = value;

                    OnPropertyChanged("DischargeBucketLocking_NO15");
                }
            }
        }
        /// <summary>
        /// 料斗桶返修状态16
        /// </summary>
        private bool _DischargeBucketLocking_NO16 = true;
        public bool DischargeBucketLocking_NO16
        {
            get
            {
                return _DischargeBucketLocking_NO16;
            }
            set
            {
                if (_DischargeBucketLocking_NO16 != value)
                {
                    _DischargeBucketLocking_NO16 = value;

                    OnPropertyChanged("DischargeBucketLocking_NO16");
                }
            }
        }
        /// <summary>
        /// 料斗桶返修状态17
        /// </summary>
        private bool _DischargeBucketLocking_NO17 = true;
        public bool DischargeBucketLocking_NO17
        {
            get
            {
                return _DischargeBucketLocking_NO17;
            }
            set
            {
                if (_DischargeBucketLocking_NO17 != value)
                {
                    _DischargeBucketLocking_NO17 = value;

                    OnPropertyChanged("DischargeBucketLocking_NO17");
                }
            }
        }
        /// <summary>
        /// 料斗桶返修状态18
        /// </summary>
        private bool _DischargeBucketLocking_NO18 = true;
        public bool DischargeBucketLocking_NO18
        {
            get
            {
                return _DischargeBucketLocking_NO18;
            }
            set
            {
                if (_DischargeBucketLocking_NO18 != value)
                {
                    _DischargeBucketLocking_NO18 = value;

                    OnPropertyChanged("DischargeBucketLocking_NO18");
                }
            }
        }
        /// <summary>
        /// 料斗桶返修状态19
        /// </summary>
        private bool _DischargeBucketLocking_NO19 = true;
        public bool DischargeBucketLocking_NO19
        {
            get
            {
                return _DischargeBucketLocking_NO19;
            }
            set
            {
                if (_DischargeBucketLocking_NO19 != value)
                {
                    _DischargeBucketLocking_NO19 = value;

                    OnPropertyChanged("DischargeBucketLocking_NO19");
                }
            }
        }
        /// <summary>
        /// 料斗桶返修状态20
        /// </summary>
        private bool _DischargeBucketLocking_NO20 = true;
        /// <summary>
        /// Last discharge lock state. It is kept apart from BucketLocking_NO20, and each has its
        /// own notification name.
        /// </summary>
        public bool DischargeBucketLocking_NO20
        {
            get
            {
                return _DischargeBucketLocking_NO20;
            }
            set
            {
                if (_DischargeBucketLocking_NO20 != value)
                {
                    _DischargeBucketLocking_NO20 = value;

                    OnPropertyChanged("DischargeBucketLocking_NO20");
                }
            }
        }




        /// <summary>
        /// 料斗设定值1
        /// </summary>
        private decimal _NO_SetWeight_1 = 0;
        /// <summary>
        /// Setpoint slot 1, written by the NO_Metering_1 and NO_Metering_2 setters. Slot k is
        /// written by hoppers 2k-1 and 2k. It holds the schedule value times 1000, or 0 when the
        /// lookup fails or metering ends.
        /// </summary>
        public decimal NO_SetWeight_1
        {
            get
            {
                return _NO_SetWeight_1;
            }
            set
            {
                // The metering setters assign 0 on every stop, so a slot already at 0 raises no
                // event. A listener hears about a stop only when the slot held a nonzero value.
                if (_NO_SetWeight_1 != value)
                {
                    _NO_SetWeight_1 = value;

                    OnPropertyChanged("NO_SetWeight_1");
                }
            }
        }
        /// <summary>
        /// 料斗设定值2
        /// </summary>
        private decimal _NO_SetWeight_2 = 0;
        /// <summary>
        /// Written by hoppers 3 and 4 from schedule element n-2, where n is the ScaleIndex count.
        /// </summary>
        public decimal NO_SetWeight_2
        {
            get
            {
                return _NO_SetWeight_2;
            }
            set
            {
                // Hoppers 3 and 4 both write this slot. Starting hopper 4 with the same scaled
                // value hopper 3 loaded raises no slot event.
                if (_NO_SetWeight_2 != value)
                {
                    _NO_SetWeight_2 = value;

                    OnPropertyChanged("NO_SetWeight_2");
                }
            }
        }
        /// <summary>
        /// 料斗设定值3
        /// </summary>
        private decimal _NO_SetWeight_3 = 0;
        /// <summary>
        /// Written by hoppers 5 and 6 from schedule element n-3.
        /// </summary>
        public decimal NO_SetWeight_3
        {
            get
            {
                return _NO_SetWeight_3;
            }
            set
            {
                // Equal decimals such as 500 and 500.0 count as unchanged, so the field keeps the
                // first scale it was given.
                if (_NO_SetWeight_3 != value)
                {
                    _NO_SetWeight_3 = value;

                    OnPropertyChanged("NO_SetWeight_3");
                }
            }
        }
        /// <summary>
        /// 料斗设定值4
        /// </summary>
        private decimal _NO_SetWeight_4 = 0;
        /// <summary>
        /// Written by hoppers 7 and 8 from schedule element n-4.
        /// </summary>
        public decimal NO_SetWeight_4
        {
            get
            {
                return _NO_SetWeight_4;
            }
            set
            {
                // Written only by the hopper 7 and 8 setters inside this class, and publicly
                // settable from outside as well.
                if (_NO_SetWeight_4 != value)
                {
                    _NO_SetWeight_4 = value;

                    OnPropertyChanged("NO_SetWeight_4");
                }
            }
        }
        /// <summary>
        /// 料斗设定值5
        /// </summary>
        private decimal _NO_SetWeight_5 = 0;
        /// <summary>
        /// Written by hoppers 9 and 10 from schedule element n-5.
        /// </summary>
        public decimal NO_SetWeight_5
        {
            get
            {
                return _NO_SetWeight_5;
            }
            set
            {
                // The value is the schedule's SetValue times 1000. For example, a SetValue of 0.75
                // is held as 750.
                if (_NO_SetWeight_5 != value)
                {
                    _NO_SetWeight_5 = value;

                    OnPropertyChanged("NO_SetWeight_5");
                }
            }
        }
        /// <summary>
        /// 料斗设定值6
        /// </summary>
        private decimal _NO_SetWeight_6 = 0;
        /// <summary>
        /// Written by hoppers 11 and 12 from schedule element n-6.
        /// </summary>
        public decimal NO_SetWeight_6
        {
            get
            {
                return _NO_SetWeight_6;
            }
            set
            {
                // Written by hoppers 11 and 12. Each write goes through this check, so an
                // unchanged setpoint raises nothing.
                if (_NO_SetWeight_6 != value)
                {
                    _NO_SetWeight_6 = value;

                    OnPropertyChanged("NO_SetWeight_6");
                }
            }
        }
        /// <summary>
        /// 料斗设定值7
        /// </summary>
        private decimal _NO_SetWeight_7 = 0;
        /// <summary>
        /// Written by hoppers 13 and 14 from schedule element n-7.
        /// </summary>
        public decimal NO_SetWeight_7
        {
            get
            {
                return _NO_SetWeight_7;
            }
            set
            {
                // Only the setters of hoppers 13 and 14 assign this slot within the class.
                if (_NO_SetWeight_7 != value)
                {
                    _NO_SetWeight_7 = value;

                    OnPropertyChanged("NO_SetWeight_7");
                }
            }
        }
        /// <summary>
        /// 料斗设定值8
        /// </summary>
        private decimal _NO_SetWeight_8 = 0;
        /// <summary>
        /// Written by hoppers 15 and 16 from schedule element n-8.
        /// </summary>
        public decimal NO_SetWeight_8
        {
            get
            {
                return _NO_SetWeight_8;
            }
            set
            {
                // Holds 0 until hopper 15 or 16 starts with a matching schedule row.
                if (_NO_SetWeight_8 != value)
                {
                    _NO_SetWeight_8 = value;

                    OnPropertyChanged("NO_SetWeight_8");
                }
            }
        }
        /// <summary>
        /// 料斗设定值9
        /// </summary>
        private decimal _NO_SetWeight_9 = 0;
        /// <summary>
        /// Written by hoppers 17 and 18 from schedule element n-9.
        /// </summary>
        public decimal NO_SetWeight_9
        {
            get
            {
                return _NO_SetWeight_9;
            }
            set
            {
                // Holds the last value written by hopper 17 or 18, or 0 after either stops.
                if (_NO_SetWeight_9 != value)
                {
                    _NO_SetWeight_9 = value;

                    OnPropertyChanged("NO_SetWeight_9");
                }
            }
        }
        /// <summary>
        /// 料斗设定值10
        /// </summary>
        private decimal _NO_SetWeight_10 = 0;
        /// <summary>
        /// Written by hoppers 19 and 20 from schedule element n-10.
        /// </summary>
        public decimal NO_SetWeight_10
        {
            get
            {
                return _NO_SetWeight_10;
            }
            set
            {
                // Last setpoint slot, written by hoppers 19 and 20.
                if (_NO_SetWeight_10 != value)
                {
                    _NO_SetWeight_10 = value;

                    OnPropertyChanged("NO_SetWeight_10");
                }
            }
        }


        /// <summary>
        /// 料斗报警1
        /// </summary>
        private bool _Alarm_NO_1 = false;
        /// <summary>
        /// Alarm flag for slot 1.
        /// </summary>
        public bool Alarm_NO_1
        {
            get
            {
                return _Alarm_NO_1;
            }
            set
            {
                // Unlike Alarm_NO_2 to Alarm_NO_10, there is no change check here. Every
                // assignment, even of the same value, raises PropertyChanged.
                _Alarm_NO_1 = value;

                // A caller that keeps writing false on a timer therefore raises an event on every
                // write, and bindings refresh each time.
                OnPropertyChanged("Alarm_NO_1");
            }
        }
        /// <summary>
        /// 料斗报警2
        /// </summary>
        private bool _Alarm_NO_2 = false;
        /// <summary>
        /// Alarm flag for slot 2. It notifies only on change, as do slots 3 to 10.
        /// </summary>
        public bool Alarm_NO_2
        {
            get
            {
                return _Alarm_NO_2;
            }
            set
            {
                // With this check, repeated writes of the same state are silent. A listener
                // counting events here counts transitions, not writes.
                if (_Alarm_NO_2 != value)
                {
                    _Alarm_NO_2 = value;

                    OnPropertyChanged("Alarm_NO_2");
                }
            }
        }
        /// <summary>
        /// 料斗报警3
        /// </summary>
        private bool _Alarm_NO_3 = false;
        public bool Alarm_NO_3
        {
            get
            {
                return _Alarm_NO_3;
            }
            set
            {
                if (_Alarm_NO_3 != value)
                {
                    _Alarm_NO_3 = value;

                    OnPropertyChanged("Alarm_NO_3");
                }
            }
        }
        /// <summary>
        /// 料斗报警4
        /// </summary>
        private bool _Alarm_NO_4 = false;
        public bool Alarm_NO_4
        {
            get
            {
                return _Alarm_NO_4;
            }
            set
            {
                if (_Alarm_NO_4 != value)
                {
                    _Alarm_NO_4 = value;

                    OnPropertyChanged("Alarm_NO_4");
                }
            }
        }
        /// <summary>
        /// 料斗报警5
        /// </summary>
        private bool _Alarm_NO_5 = false;
        public bool Alarm_NO_5
        {
            get
            {
                return _Alarm_NO_5;
            }
            set
            {
                if (_Alarm_NO_5 != value)
                {
                    _Alarm_NO_5 = value;

                    OnPropertyChanged("Alarm_NO_5");
                }
            }
        }
        /// <summary>
        /// 料斗报警6
        /// </summary>
        private bool _Alarm_NO_6 = false;
        public bool Alarm_NO_6
        {
            get
            {
                return _Alarm_NO_6;
            }
            set
            {
                // Alarm slot 6 is assigned only from outside this class.
                if (_Alarm_NO_6 != value)
                {
                    _Alarm_NO_6 = value;

                    OnPropertyChanged("Alarm_NO_6");
                }
            }
        }
        /// <summary>
        /// 料斗报警7
        /// </summary>
        private bool _Alarm_NO_7 = false;
        public bool Alarm_NO_7
        {
            get
            {
                return _Alarm_NO_7;
            }
            set
            {
                if (_Alarm_NO_7 != value)
                {
                    _Alarm_NO_7 = value;

                    OnPropertyChanged("Alarm_NO_7");
                }
            }
        }
        /// <summary>
        /// 料斗报警8
        /// </summary>
        private bool _Alarm_NO_8 = false;
        public bool Alarm_NO_8
        {
            get
            {
                return _Alarm_NO_8;
            }
            set
            {
                if (_Alarm_NO_8 != value)
                {
                    _Alarm_NO_8 = value;

                    OnPropertyChanged("Alarm_NO_8");
                }
            }
        }
        /// <summary>
        /// 料斗报警9
        /// </summary>
        private bool _Alarm_NO_9 = false;
        public bool Alarm_NO_9
        {
            get
            {
                return _Alarm_NO_9;
            }
            set
            {
                if (_Alarm_NO_9 != value)
                {
                    _Alarm_NO_9 = value;

                    OnPropertyChanged("Alarm_NO_9");
                }
            }
        }
        /// <summary>
        /// 料斗报警10
        /// </summary>
        private bool _Alarm_NO_10 = false;
        public bool Alarm_NO_10
        {
            get
            {
                return _Alarm_NO_10;
            }
            set
            {
                // Last alarm slot. It changes only when outside code assigns it.
                if (_Alarm_NO_10 != value)
                {
                    _Alarm_NO_10 = value;

                    OnPropertyChanged("Alarm_NO_10");
                }
            }
        }

        /// <summary>
        /// 料斗报警次数 1
        /// </summary>
        private int _AlarmNum_NO_1 = 0;
        /// <summary>
        /// Alarm count for slot 1.
        /// </summary>
        public int AlarmNum_NO_1
        {
            get
            {
                return _AlarmNum_NO_1;
            }
            set
            {
                // Unlike AlarmNum_NO_2 to AlarmNum_NO_10, every assignment notifies, even when the
                // count is unchanged.
                _AlarmNum_NO_1 = value;
                // Any int is accepted, including negative values. Nothing here bounds or
                // increments the count.
                OnPropertyChanged("AlarmNum_NO_1");
            }
        }
        /// <summary>
        /// 料斗报警次数 2
        /// </summary>
        private int _AlarmNum_NO_2 = 0;
        /// <summary>
        /// Alarm count for slot 2. It notifies only on change, as do slots 3 to 10.
        /// </summary>
        public int AlarmNum_NO_2
        {
            get
            {
                return _AlarmNum_NO_2;
            }
            set
            {
                // Nothing in this class increments these counts. They hold whatever outside code
                // last wrote.
                if (_AlarmNum_NO_2 != value)
                {
                    _AlarmNum_NO_2 = value;
                    OnPropertyChanged("AlarmNum_NO_2");
                }
            }
        }
        /// <summary>
        /// 料斗报警次数 3
        /// </summary>
        private int _AlarmNum_NO_3 = 0;
        public int AlarmNum_NO_3
        {
            get
            {
                return _AlarmNum_NO_3;
            }
            set
            {
                if (_AlarmNum_NO_3 != value)
                {
                    _AlarmNum_NO_3 = value;
                    OnPropertyChanged("AlarmNum_NO_3");
                }
            }
        }
        /// <summary>
        /// 料斗报警次数 4
        /// </summary>
        private int _AlarmNum_NO_4 = 0;
        public int AlarmNum_NO_4
        {
            get
            {
                return _AlarmNum_NO_4;
            }
            set
            {
                if (_AlarmNum_NO_4 != value)
                {
                    _AlarmNum_NO_4 = value;
                    OnPropertyChanged("AlarmNum_NO_4");
                }
            }
        }
        /// <summary>
        /// 料斗报警次数 5
        /// </summary>
        private int _AlarmNum_NO_5 = 0;
        public int AlarmNum_NO_5
        {
            get
            {
                return _AlarmNum_NO_5;
            }
            set
            {
                if (_AlarmNum_NO_5 != value)
                {
                    _AlarmNum_NO_5 = value;
                    OnPropertyChanged("AlarmNum_NO_5");
                }
            }
        }
        /// <summary>
        /// 料斗报警次数 6
        /// </summary>
        private int _AlarmNum_NO_6 = 0;
        public int AlarmNum_NO_6
        {
            get
            {
                return _AlarmNum_NO_6;
            }
            set
            {
                if (_AlarmNum_NO_6 != value)
                {
                    _AlarmNum_NO_6 = value;
                    OnPropertyChanged("AlarmNum_NO_6");
                }
            }
        }
        /// <summary>
        /// 料斗报警次数 7
        /// </summary>
        private int _AlarmNum_NO_7 = 0;
        public int AlarmNum_NO_7
        {
            get
            {
                return _AlarmNum_NO_7;
            }
            set
            {
                if (_AlarmNum_NO_7 != value)
                {
                    _AlarmNum_NO_7 = value;
                    OnPropertyChanged("AlarmNum_NO_7");
                }
            }
        }
        /// <summary>
        /// 料斗报警次数 8
        /// </summary>
        private int _AlarmNum_NO_8 = 0;
        public int AlarmNum_NO_8
        {
            get
            {
                return _AlarmNum_NO_8;
            }
            set
            {
                if (_AlarmNum_NO_8 != value)
                {
                    _AlarmNum_NO_8 = value;
                    OnPropertyChanged("AlarmNum_NO_8");
                }
            }
        }
        /// <summary>
        /// 料斗报警次数 9
        /// </summary>
        private int _AlarmNum_NO_9 = 0;
        public int AlarmNum_NO_9
        {
            get
            {
                return _AlarmNum_NO_9;
            }
            set
            {
                if (_AlarmNum_NO_9 != value)
                {
                    _AlarmNum_NO_9 = value;
                    OnPropertyChanged("AlarmNum_NO_9");
                }
            }
        }
        /// <summary>
        /// 料斗报警次数 10
        /// </summary>
        private int _AlarmNum_NO_10 = 0;
        public int AlarmNum_NO_10
        {
            get
            {
                return _AlarmNum_NO_10;
            }
            set
            {
                if (_AlarmNum_NO_10 != value)
                {
                    _AlarmNum_NO_10 = value;
                    // Last alarm count. It starts at 0 and notifies only on change.
                    OnPropertyChanged("AlarmNum_NO_10");
                }
            }
        }


        #region 计量配液
        /// <summary>
        /// 获取所有进料实时重量
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        void FpWeighing_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // The whole body sits in one try. A failure while reading AutoModel or while parsing
            // any key ends handling of this reply. Failures inside WeighingComplete are caught
            // there and do not stop the loop.
            try
            {
                // Replies that arrive while the station is not in automatic mode are dropped.
                // Nothing is stored and no later retry happens here.
                if (!Common.SystemClass.RealTimeValueMS.AutoManualNotify.AutoModel)
                    return;

                // An empty reply does nothing. Keys that match no case below are ignored.
                if (pointValue.Keys.Count > 0)
                {
                    // Reused for every key, so it always holds the value of the key just handled.
                    decimal WeighingValue = 0;
                    // Keys are handled in dictionary order. An exception on one key ends the loop
                    // through the outer catch, so the keys after it in the same reply are not
                    // stored.
                    foreach (string pointCode in pointValue.Keys)
                    {
                        // Each key maps to one hopper, NO.01 to NO.20, two key steps apart.
                        // Hoppers 2k-1 and 2k both store into the schedule entry named by
                        // ScaleIndex[k-1]. This is the same pairing the NO_Metering setters use
                        // for setpoints.
                        switch (pointCode)
                        {
                            // A Dictionary cannot hold duplicate keys, so each hopper's reading
                            // appears at most once per reply.
                            case "DD02300":
                                // Hoppers 1 and 2 need at least one ScaleIndex entry. With an
                                // empty ScaleIndex the reading is discarded silently.
                                if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 0)
                                {
                                    // The reply text goes through Convert16To10 and then through a
                                    // string into decimal, and is divided by 10. For example,
                                    // 12345 becomes 1234.5.
                                    WeighingValue = decimal.Parse(Function.GetIns().Convert16To10(pointValue[pointCode]).ToString()) / 10;
                                    // Passes the value stored at ScaleIndex[0], not the hopper
                                    // number, as the schedule position.
                                    WeighingComplete(1, OnLineManual.MicroScalePCMS.ScaleIndex[0], "NO.01", WeighingValue);
                                }

                                // Without a matching ScaleIndex entry the case just breaks.
                                // Nothing is logged, so a dropped reading leaves no trace.
                                break;
                            // Hopper 2 shares ScaleIndex[0] with hopper 1.
                            case "DD02302":
                                // Example: with ScaleIndex holding [4, 6], readings for both
                                // "DD02300" and "DD02302" go to schedule position 4. They are
                                // stored only when the queue holds at least five entries.
                                if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 0)
                                {
                                    // Example: a value of 500 after Convert16To10 gives 50 here.
                                    // WeighingComplete later records it as 0.05.
                                    WeighingValue = decimal.Parse(Function.GetIns().Convert16To10(pointValue[pointCode]).ToString()) / 10;
                                    // ChannelNo_Sort 2 is stored only if "NO.02" has to be added
                                    // to the formula list. For an existing row it plays no part.
                                    WeighingComplete(2, OnLineManual.MicroScalePCMS.ScaleIndex[0], "NO.02", WeighingValue);
                                }
                                break;
                            case "DD02304":
                                // Hoppers 3 and 4 need at least two ScaleIndex entries and store
                                // into the entry named by ScaleIndex[1].
                                if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 1)
                                {
                                    // The dictionary lookup cannot miss, because the key comes
                                    // from the same dictionary's Keys.
                                    WeighingValue = decimal.Parse(Function.GetIns().Convert16To10(pointValue[pointCode]).ToString()) / 10;
                                    // Example: with ScaleIndex holding [2, 5], this reading is
                                    // stored at position 5, provided the queue holds more than
                                    // five entries.
                                    WeighingComplete(3, OnLineManual.MicroScalePCMS.ScaleIndex[1], "NO.03", WeighingValue);
                                }
                                break;
                            case "DD02306":
                                // Hopper 4's reading follows the same rule as hopper 3 and lands
                                // in the same schedule entry, under its own "NO.04" row.
                                if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 1)
                                {
                                    WeighingValue = decimal.Parse(Function.GetIns().Convert16To10(pointValue[pointCode]).ToString()) / 10;
                                    // If both readings of a pair arrive in one reply, they go to
                                    // the same entry in the dictionary's enumeration order.
                                    // UpdateQueue runs after each of them.
                                    WeighingComplete(4, OnLineManual.MicroScalePCMS.ScaleIndex[1], "NO.04", WeighingValue);
                                }
                                break;
                            // Hoppers 5 and 6 need at least three ScaleIndex entries and use
                            // ScaleIndex[2].
                            case "DD02308":
                                // Keys are compared by exact string equality. A reply key with
                                // different casing or padding matches no case and is ignored.
                                if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 2)
                                {
                                    // decimal division keeps the fraction. For example, a
                                    // converted value of 7 gives 0.7.
                                    WeighingValue = decimal.Parse(Function.GetIns().Convert16To10(pointValue[pointCode]).ToString()) / 10;
                                    // The position passed is the value held in ScaleIndex[2], not
                                    // the number 2.
                                    WeighingComplete(5, OnLineManual.MicroScalePCMS.ScaleIndex[2], "NO.05", WeighingValue);
                                }
                                break;
                            case "DD02310":
                                // Hopper 6 uses the same bound and the same ScaleIndex[2] position
                                // as hopper 5.
                                if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 2)
                                {
                                    WeighingValue = decimal.Parse(Function.GetIns().Convert16To10(pointValue[pointCode]).ToString()) / 10;
                                    WeighingComplete(6, OnLineManual.MicroScalePCMS.ScaleIndex[2], "NO.06", WeighingValue);
                                }
                                break;
                            // Hoppers 7 and 8 need at least four ScaleIndex entries and use
                            // ScaleIndex[3].
                            case "DD02312":
                                // With three or fewer ScaleIndex entries, readings for hoppers 7
                                // and 8 are discarded.
                                if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 3)
                                {
                                    // Example: a converted value of 9876 gives 987.6.
                                    WeighingValue = decimal.Parse(Function.GetIns().Convert16To10(pointValue[pointCode]).ToString()) / 10;
                                    WeighingComplete(7, OnLineManual.MicroScalePCMS.ScaleIndex[3], "NO.07", WeighingValue);
                                }
                                break;
                            case "DD02314":
                                // Hopper 8 shares the ScaleIndex[3] position with hopper 7.
                                if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 3)
                                {
                                    WeighingValue = decimal.Parse(Function.GetIns().Convert16To10(pointValue[pointCode]).ToString()) / 10;
                                    WeighingComplete(8, OnLineManual.MicroScalePCMS.ScaleIndex[3], "NO.08", WeighingValue);
                                }
                                break;
                            case "DD02316":
                                // Hoppers 9 and 10 need at least five ScaleIndex entries and use
                                // ScaleIndex[4].
                                if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 4)
                                {
                                    WeighingValue = decimal.Parse(Function.GetIns().Convert16To10(pointValue[pointCode]).ToString()) / 10;
                                    // A failure inside WeighingComplete is logged there, and the
                                    // loop carries on with the next key.
                                    WeighingComplete(9, OnLineManual.MicroScalePCMS.ScaleIndex[4], "NO.09", WeighingValue);

                                }
                                break;
                            case "DD02318":
                                // Hopper 10 shares the ScaleIndex[4] position with hopper 9.
                                if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 4)
                                {
                                    WeighingValue = decimal.Parse(Function.GetIns().Convert16To10(pointValue[pointCode]).ToString()) / 10;
                                    WeighingComplete(10, OnLineManual.MicroScalePCMS.ScaleIndex[4], "NO.10", WeighingValue);

                                }
                                break;
                            case "DD02320":
                                // Hoppers 11 and 12 need at least six ScaleIndex entries and use
                                // ScaleIndex[5].
                                if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 5)
                                {
                                    // Example: a converted value of 15 gives 1.5, which
                                    // WeighingComplete records as 0.0015.
                                    WeighingValue = decimal.Parse(Function.GetIns().Convert16To10(pointValue[pointCode]).ToString()) / 10;
                                    WeighingComplete(11, OnLineManual.MicroScalePCMS.ScaleIndex[5], "NO.11", WeighingValue);

                                }
                                break;
                            case "DD02322":
                                // Hopper 12 shares the ScaleIndex[5] position with hopper 11.
                                if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 5)
                                {
                                    WeighingValue = decimal.Parse(Function.GetIns().Convert16To10(pointValue[pointCode]).ToString()) / 10;
                                    WeighingComplete(12, OnLineManual.MicroScalePCMS.ScaleIndex[5], "NO.12", WeighingValue);

                                }
                                break;
                            case "DD02324":
                                // Hoppers 13 and 14 need at least seven ScaleIndex entries and use
                                // ScaleIndex[6].
                                if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 6)
                                {
                                    // A parse failure here ends the loop through the outer catch,
                                    // so later keys in the same reply are skipped.
                                    WeighingValue = decimal.Parse(Function.GetIns().Convert16To10(pointValue[pointCode]).ToString()) / 10;
                                    WeighingComplete(13, OnLineManual.MicroScalePCMS.ScaleIndex[6], "NO.13", WeighingValue);

                                }
                                break;
                            case "DD02326":
                                // Hopper 14 shares the ScaleIndex[6] position with hopper 13.
                                if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 6)
                                {
                                    WeighingValue = decimal.Parse(Function.GetIns().Convert16To10(pointValue[pointCode]).ToString()) / 10;
                                    WeighingComplete(14, OnLineManual.MicroScalePCMS.ScaleIndex[6], "NO.14", WeighingValue);

                                }
                                break;
                            case "DD02328":
                                // Hoppers 15 and 16 need at least eight ScaleIndex entries and use
                                // ScaleIndex[7].
                                if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 7)
                                {

                                    // Example: a converted value of 2500 gives 250.
                                    WeighingValue = decimal.Parse(Function.GetIns().Convert16To10(pointValue[pointCode]).ToString()) / 10;
                                    WeighingComplete(15, OnLineManual.MicroScalePCMS.ScaleIndex[7], "NO.15", WeighingValue);

                                }
                                break;
                            case "DD02330":
                                // Hopper 16 shares the ScaleIndex[7] position with hopper 15.
                                if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 7)
                                {
                                    WeighingValue = decimal.Parse(Function.GetIns().Convert16To10(pointValue[pointCode]).ToString()) / 10;
                                    WeighingComplete(16, OnLineManual.MicroScalePCMS.ScaleIndex[7], "NO.16", WeighingValue);
                                }
                                break;
                            case "DD02332":
                                // Hoppers 17 and 18 need at least nine ScaleIndex entries and use
                                // ScaleIndex[8].
                                if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 8)
                                {

                                    // A reading of 0 is stored like any other value. Nothing here
                                    // skips zero weights.
                                    WeighingValue = decimal.Parse(Function.GetIns().Convert16To10(pointValue[pointCode]).ToString()) / 10;
                                    WeighingComplete(17, OnLineManual.MicroScalePCMS.ScaleIndex[8], "NO.17", WeighingValue);

                                }
                                break;
                            case "DD02334":
                                // Hopper 18 shares the ScaleIndex[8] position with hopper 17.
                                if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 8)
                                {
                                    WeighingValue = decimal.Parse(Function.GetIns().Convert16To10(pointValue[pointCode]).ToString()) / 10;
                                    WeighingComplete(18, OnLineManual.MicroScalePCMS.ScaleIndex[8], "NO.18", WeighingValue);
                                }
                                break;
                            case "DD02336":
                                // Hoppers 19 and 20 need all ten ScaleIndex positions, so
                                // ScaleIndex must hold at least ten entries before their readings
                                // are kept.
                                if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 9)
                                {


                                    // Example: a converted value of 10 gives 1, recorded later as
                                    // 0.001.
                                    WeighingValue = decimal.Parse(Function.GetIns().Convert16To10(pointValue[pointCode]).ToString()) / 10;
                                    WeighingComplete(19, OnLineManual.MicroScalePCMS.ScaleIndex[9], "NO.19", WeighingValue);

                                }
                                break;
                            case "DD02338":
                                // Hopper 20 shares the ScaleIndex[9] position with hopper 19.
                                if (OnLineManual.MicroScalePCMS.ScaleIndex.Count() > 9)
                                {
                                    WeighingValue = decimal.Parse(Function.GetIns().Convert16To10(pointValue[pointCode]).ToString()) / 10;
                                    WeighingComplete(20, OnLineManual.MicroScalePCMS.ScaleIndex[9], "NO.20", WeighingValue);
                                }
                                // Last case. Any other key falls through the switch without
                                // effect.
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so a bad reply never reaches the reader that
                // raised the event.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Lite);
            }
        }

        /// <summary>
        /// 计量完成
        /// </summary>
        /// <param name="ChannelNo_Sort"></param>
        /// <param name="indexScale"></param>
        /// <param name="strChannelNo"></param>
        /// <param name="WeighingValue"></param>
        private void WeighingComplete(int ChannelNo_Sort,
                                    int indexScale,
                                    string strChannelNo,
                                    decimal WeighingValue)
        {
            // This try catches everything, so a failure for one hopper is logged and the handler's
            // loop carries on with the next key.
            try
            {
                // indexScale is the value taken from ScaleIndex, not a hopper number. If the
                // schedule queue holds that many entries or fewer, nothing is stored, but
                // UpdateQueue is still called.
                if (OnLineManual.MicroScalePCMS.qScaleSchedulingModels.Count > indexScale)
                {
                    // A missing formula list is replaced with an empty one, so the lookup and Add
                    // below always have a list to work on.
                    if (OnLineManual.MicroScalePCMS.qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels == null)
                    {
                        // The new list is assigned into the schedule entry itself, so later
                        // readers of that entry also see a non-null list.
                        OnLineManual.MicroScalePCMS.qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels = new List<FormulaModel>();
                    }
                    // Only the first entry with this channel name is used for the record. Matching
                    // is an exact string comparison against "NO.01" to "NO.20".
                    FormulaModel ModelChanel = OnLineManual.MicroScalePCMS.qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels.Where(w => w.ChannelNo == strChannelNo).FirstOrDefault();
                    if (ModelChanel == null)
                    {
                        // The channel is not in this schedule entry's formula list yet. It is
                        // added with the weighed value only. Its MaterialNo stays unset and no
                        // weighing record is written for it on this call. A record is written only
                        // on a later call, once the channel already exists.
                        OnLineManual.MicroScalePCMS.qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels.Add(new FormulaModel()
                        {
                            ChannelNo = strChannelNo,
                            ChannelNo_Sort = ChannelNo_Sort,
                            WeighingValue = WeighingValue
                        });
                    }
                    else
                    {
                        // Every entry with this ChannelNo gets the new value, so duplicate channel
                        // rows stay in step. The record below takes ChannelNo and MaterialNo from
                        // the first match only.
                        OnLineManual.MicroScalePCMS.qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels.ForEach(wv =>
                        {
                            // This uses the same exact comparison as the lookup above, so the row
                            // found earlier is always among the rows updated.
                            if (wv.ChannelNo == strChannelNo)
                                wv.WeighingValue = WeighingValue;
                        });

                        // A failure to build or save the record is logged at Accurate level and
                        // swallowed. The formula value above stays updated and UpdateQueue still
                        // runs.
                        try
                        {
                            // A new record is built for each reply, so two replies for the same
                            // channel write two records.
                            WeighingRecordModel Record = new WeighingRecordModel();
                            // WorkOrderNo and CurrentBatch come from entry indexScale at the time
                            // the reply is handled. A stored weight is credited to whatever order
                            // and batch that entry holds then, not when the read was sent.
                            Record.WorkOrderNo = OnLineManual.MicroScalePCMS.qScaleSchedulingModels.ElementAt(indexScale).WorkOrderNo;
                            Record.Batch = OnLineManual.MicroScalePCMS.qScaleSchedulingModels.ElementAt(indexScale).CurrentBatch;
                            Record.ChannelNo = ModelChanel.ChannelNo;
                            Record.MaterialNo = ModelChanel.MaterialNo;
                            // The record stores the value divided by 1000. For example, a handler
                            // value of 1234.5 is stored as 1.2345.
                            Record.WeighingValue = WeighingValue / 1000;

                            // The save happens before UpdateQueue, so the record exists even if
                            // the queue update afterwards throws into the outer catch.
                            bWeighingRecord.AddRealTimeWeighingRecord(Record);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.Accurate);
                        }
                    }

                }

                // Runs whether or not indexScale was in range and whether or not a record was
                // written. It is skipped only when an exception reaches the outer catch.
                OnLineManual.MicroScalePCMS.UpdateQueue();
            }
            catch (Exception ex)
            {
                // Any other failure is logged at Lite level and ends this call. UpdateQueue does
                // not run in that case.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Lite);
            }
        }
        #endregion


        /// <summary>
        /// 纠错信息
        /// </summary>
        private string _CorrectBarcode = "";
        /// <summary>
        /// Correction text shown with the station. It notifies only when the text changes,
        /// comparing strings ordinally.
        /// </summary>
        public string CorrectBarcode
        {
            get
            {
                return _CorrectBarcode;
            }
            set
            {
                // Starts as an empty string. Assigning null later counts as a change and notifies
                // once.
                if (_CorrectBarcode != value)
                {
                    _CorrectBarcode = value;
                    // Nothing in this class writes CorrectBarcode. It changes only when outside
                    // code assigns it.
                    OnPropertyChanged("CorrectBarcode");
                }
            }
        }
    }
}
