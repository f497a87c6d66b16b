/*
 * Links a 24-channel micro-scale PLC to the station UI. Bindable properties carry per-channel
 * weights, locks, bucket counts and alarms, plus one target weight per pair of channels. Turning a
 * NO_Metering flag on loads the pair's target from the shared schedule in MicroScale_2412PCMS;
 * turning it off sends a register read through that channel's reader. Every reply comes back to
 * one handler, which maps the register key to a channel and a ScaleIndex slot. WeighingComplete
 * then stores the weight on that slot's model, writes a record and refreshes the queue.
 */
using Common;
using DeviceService;
using DeviceService.NetWork.ReceiveEvent;
using System;
using OnLineManual = AutoScale.Business.StationUI.OnLineManual;
using FormulaModel = AutoScale.Business.StationUI.FormulaModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using AutoScale.Model;
using AutoScale.BLL.Forms;
using AutoScale.Business.StationUI;
using AutoScale.Business.Common.SystemClass;
using DeviceService.NetWork;

namespace AutoScale.Business.PropertyUI
{
    /// <summary>
    /// 2412语言实时数据
    /// </summary>
   public class RealTimeWeighingNotify_2412MS : INotifyPropertyChanged
    {
        //实例化变量
        FatekProtocol FpWeighing_1;
        /// <summary>
        /// Readers 2 to 24 follow FpWeighing_1: each is built by the constructor and used only by
        /// its own NO_Metering setter when that flag turns false.
        /// </summary>
        FatekProtocol FpWeighing_2;
        FatekProtocol FpWeighing_3;
        FatekProtocol FpWeighing_4;
        FatekProtocol FpWeighing_5;
        FatekProtocol FpWeighing_6;
        FatekProtocol FpWeighing_7;
        FatekProtocol FpWeighing_8;
        FatekProtocol FpWeighing_9;
        FatekProtocol FpWeighing_10;
        FatekProtocol FpWeighing_11;
        FatekProtocol FpWeighing_12;
        FatekProtocol FpWeighing_13;
        FatekProtocol FpWeighing_14;
        FatekProtocol FpWeighing_15;
        FatekProtocol FpWeighing_16;
        FatekProtocol FpWeighing_17;
        FatekProtocol FpWeighing_18;
        FatekProtocol FpWeighing_19;
        FatekProtocol FpWeighing_20;
        FatekProtocol FpWeighing_21;
        FatekProtocol FpWeighing_22;
        FatekProtocol FpWeighing_23;
        FatekProtocol FpWeighing_24;
        /// <summary>
        /// Built by its initializer, so it is never null, unlike the per-channel readers.
        /// </summary>
        FatekProtocol FpWeighing = new FatekProtocol();

        /// <summary>
        /// This is the key used to find this station in LoadDeviceXml.listDeviceServices.
        /// </summary>
        public string StationName = "MMicroScale2412";//设备名
        /// <summary>
        /// This stays null when no station matches. The metering setters use its IP, Port,
        /// StationNo and GetWeighing group when a channel stops.
        /// </summary>
        AutoScale.Business.Common.SystemClass.DeviceService deviceService;//获取采集站点设置
        /// <summary>
        /// This writes the records produced in WeighingComplete.
        /// </summary>
        B_WeighingRecord bWeighingRecord = null;//称重记录

        /// <summary>
        /// 构告函数
        /// </summary>
        public RealTimeWeighingNotify_2412MS()
        {
            // The same name is assigned by the field initializer, so a change must be made in both
            // places to select different station settings.
            StationName = "MMicroScale2412";//设备名
            // Created before the station lookup, so it exists even when the constructor returns
            // early; WeighingComplete writes every record through it.
            bWeighingRecord = new B_WeighingRecord();
            //获取采集站点设置
            deviceService = LoadDeviceXml.listDeviceServices.Where(N => N.Name == StationName).FirstOrDefault();
            // Without a station named StationName, construction stops here. FpWeighing_1 to _24
            // stay null and no handler is attached, not even on FpWeighing.
            if (deviceService == null)
                return;
            //1
            FpWeighing_1 = new FatekProtocol();
            // All readers share one handler, so a reply is matched to its channel only by its
            // register key.
            FpWeighing_1.ReadSeriesDataComplete += new PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            //2
            FpWeighing_2 = new FatekProtocol();
            // An event keeps each += separately, so subscribing a reader twice would run the
            // handler twice per reply and store each weight twice.
            FpWeighing_2.ReadSeriesDataComplete += new PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            //3
            FpWeighing_3 = new FatekProtocol();
            FpWeighing_3.ReadSeriesDataComplete += new PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            //4
            FpWeighing_4 = new FatekProtocol();
            FpWeighing_4.ReadSeriesDataComplete += new PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            //5
            FpWeighing_5 = new FatekProtocol();
            FpWeighing_5.ReadSeriesDataComplete += new PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            //6
            FpWeighing_6 = new FatekProtocol();
            FpWeighing_6.ReadSeriesDataComplete += new PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            //7
            FpWeighing_7 = new FatekProtocol();
            FpWeighing_7.ReadSeriesDataComplete += new PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            //8
            FpWeighing_8 = new FatekProtocol();
            FpWeighing_8.ReadSeriesDataComplete += new PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            //9
            FpWeighing_9 = new FatekProtocol();
            FpWeighing_9.ReadSeriesDataComplete += new PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            //10
            FpWeighing_10 = new FatekProtocol();
            FpWeighing_10.ReadSeriesDataComplete += new PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            //11
            FpWeighing_11 = new FatekProtocol();
            FpWeighing_11.ReadSeriesDataComplete += new PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            //12
            FpWeighing_12 = new FatekProtocol();
            FpWeighing_12.ReadSeriesDataComplete += new PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            //13
            FpWeighing_13 = new FatekProtocol();
            FpWeighing_13.ReadSeriesDataComplete += new PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            //14
            FpWeighing_14 = new FatekProtocol();
            FpWeighing_14.ReadSeriesDataComplete += new PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            //15
            FpWeighing_15 = new FatekProtocol();
            FpWeighing_15.ReadSeriesDataComplete += new PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            //16
            FpWeighing_16 = new FatekProtocol();
            FpWeighing_16.ReadSeriesDataComplete += new PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            //17
            FpWeighing_17 = new FatekProtocol();
            FpWeighing_17.ReadSeriesDataComplete += new PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            //18
            FpWeighing_18 = new FatekProtocol();
            FpWeighing_18.ReadSeriesDataComplete += new PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            //19
            FpWeighing_19 = new FatekProtocol();
            FpWeighing_19.ReadSeriesDataComplete += new PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            //20
            FpWeighing_20 = new FatekProtocol();
            FpWeighing_20.ReadSeriesDataComplete += new PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            //21
            FpWeighing_21 = new FatekProtocol();
            FpWeighing_21.ReadSeriesDataComplete += new PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            //22
            FpWeighing_22 = new FatekProtocol();
            FpWeighing_22.ReadSeriesDataComplete += new PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            //23
            FpWeighing_23 = new FatekProtocol();
            FpWeighing_23.ReadSeriesDataComplete += new PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            //24
            FpWeighing_24 = new FatekProtocol();
            FpWeighing_24.ReadSeriesDataComplete += new PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            // FpWeighing is subscribed as well, so a read sent through it lands in the same
            // handler.
            FpWeighing.ReadSeriesDataComplete += new PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
        }

        /// <summary>
        /// Null until a listener subscribes. Until then, setters still store their values; only the
        /// notice is skipped.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// Every setter routes through here. The name passed must match the property name exactly,
        /// or WPF bindings will not refresh.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // Listeners run one after another on the thread that called the setter and finish
                // before the setter returns. The sender is always this instance.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        //1
        private decimal _NO_1 = 0;
        /// <summary>
        /// This raises PropertyChanged only when the value actually changes.
        /// </summary>
        public decimal NO_1
        {

            get { return _NO_1; }

            set
            {

                // Decimal comparison ignores trailing zeros: if the field holds 1.0 and 1.00 is
                // assigned, the two compare equal, the field keeps 1.0 and no notice is raised.
                if (_NO_1 != value)
                {

                    _NO_1 = value;

                    OnPropertyChanged("NO_1");

                }

            }
        }

        //2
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

        //3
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

        //4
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

        //5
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

        //6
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

        //7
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

        //8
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

        //9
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

        //10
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

        //11
        private decimal _NO_11 = 0;
        public decimal NO_11
        {

            get { return _NO_11; }

            set
            {

                if (_NO_11 != value)
                {

                    _NO_11 = value;

                    OnPropertyChanged("NO_11");

                }

            }
        }

        //12
        private decimal _NO_12 = 0;
        public decimal NO_12
        {

            get { return _NO_12; }

            set
            {

                if (_NO_12 != value)
                {

                    _NO_12 = value;

                    OnPropertyChanged("NO_12");

                }

            }
        }

        //1
        private bool _NO_Metering_1 = false;
        /// <summary>
        /// Metering flag for channel 1. Turning on loads the pair's target from the schedule;
        /// turning off asks the PLC for the weight and clears the target. Only real changes act, so
        /// writing the same value twice does nothing.
        /// </summary>
        public bool NO_Metering_1
        {

            get { return _NO_Metering_1; }

            set
            {

                // A binding that writes true on every refresh loads the target only once, on the
                // first change from false. Writing false twice likewise sends just one PLC read.
                if (_NO_Metering_1 != value)
                {

                    // The field is written before the side effects below run. If one of them
                    // throws, the flag keeps its new value with no PropertyChanged raised, and a
                    // later write of the same value is skipped by the check above.
                    _NO_Metering_1 = value;

                    // This branch sends nothing to the PLC; a reader is used only on the false
                    // branch.
                    if (value)
                    {
                        // With an empty ScaleIndex, pair 1 has no slot, so its target falls back
                        // to 0.
                        if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 0)
                        {
                            // ElementAt(ScaleIndex.Count() - 1) is in range only when there are at
                            // least ScaleIndex.Count() models. This test is exactly that bound, so
                            // a shorter model list gives a target of 0 instead of an exception.
                            if (OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count())
                            {
                                // Pair 1 (channels 1 and 2) takes the last scheduling model. Pair
                                // k reads ElementAt(ScaleIndex.Count() - k). With 3 ScaleIndex
                                // entries, pair 1 reads ElementAt(2), pair 2 reads ElementAt(1)
                                // and pair 3 reads ElementAt(0).
                                FormulaModel FormulaModel_Report = OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 1).listFormulaModels.Where(w => w.ChannelNo == "NO.01").FirstOrDefault();
                                // The line is matched by the exact text "NO.01", the form
                                // GetWorkOrder gives ChannelNo_Sort 1, so a line labelled "NO.1"
                                // or "no.01" would not be found.
                                if (FormulaModel_Report != null)
                                {
                                    // The target is SetValue times 1000, passed through string,
                                    // double and string again, so a SetValue of 1.25 shows as
                                    // 1250. The double step keeps the 15 significant digits
                                    // double.ToString prints by default, so longer values come
                                    // back rounded. Both parses use the current culture. A parse
                                    // failure leaves this setter after _NO_Metering_1 already
                                    // holds the new value and before NO_Metering_1 is announced.
                                    NO_SetWeight_1 = decimal.Parse((double.Parse((FormulaModel_Report.SetValue * 1000).ToString())).ToString());
                                }
                                else
                                {
                                    // A model with no NO.01 line sets the pair's target to 0,
                                    // replacing any value channel 2 had loaded.
                                    NO_SetWeight_1 = 0;
                                }
                            }
                            else
                            {
                                // Reached when there are fewer models than ScaleIndex entries, for
                                // example 3 entries and 2 models.
                                NO_SetWeight_1 = 0;
                            }
                        }
                        else
                        {
                            // Reached when ScaleIndex has no entries.
                            NO_SetWeight_1 = 0;
                        }
                    }
                    else
                    {
                        //读取称重信息
                        //获取指定名称的动作
                        Group group = deviceService == null ? null : deviceService.listGroups.Where(g => g.Name == "GetWeighing").ToList().FirstOrDefault();
                        //获取名称为XX的元素
                        Device device = group == null ? null : group.listDevices.Where(t => t.Title == "01").FirstOrDefault();
                        // Stopping sends one register read through FpWeighing_1. The weight
                        // arrives later in FpWeighing_ReadSeriesDataComplete, identified by
                        // register key rather than by this channel. int.Parse throws if Port is
                        // not a whole number. Without the station's service, its GetWeighing group
                        // or a device titled "01", no read is sent and this setter records no
                        // weight.
                        if (device != null)
                        {
                            // 读取存储区的数据
                            FpWeighing_1.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.ReadRegister, device.IO_Address, 1);

                        }
                        // The target is cleared as soon as the read is sent, without waiting for
                        // the reply. NO_SetWeight_1 is shared by channels 1 and 2, so stopping
                        // either one clears it even while the other is still metering.
                        NO_SetWeight_1 = 0;
                    }

                    // Raised after any NO_SetWeight_1 notice, so a listener reacting to this flag
                    // already sees the new target.
                    OnPropertyChanged("NO_Metering_1");

                }

            }
        }

        //2
        private bool _NO_Metering_2 = false;
        /// <summary>
        /// Channel 2 shares pair 1 with channel 1. It uses the same slot,
        /// ElementAt(ScaleIndex.Count() - 1), and the same NO_SetWeight_1, but looks up the "NO.02"
        /// line and reads through FpWeighing_2.
        /// </summary>
        public bool NO_Metering_2
        {

            get { return _NO_Metering_2; }

            set
            {

                // Starting channel 2 while channel 1 is metering overwrites NO_SetWeight_1 with
                // the NO.02 line's value; whichever of the two starts last decides the pair's
                // target.
                if (_NO_Metering_2 != value)
                {

                    _NO_Metering_2 = value;

                    if (value)
                    {
                        // With no ScaleIndex entries, this path sets NO_SetWeight_1 to 0, even if
                        // channel 1 had just loaded a target into it.
                        if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 0)
                        {
                            // Example: 4 ScaleIndex entries and 3 models fail this test (3 < 4),
                            // since the ElementAt(3) below would not exist.
                            if (OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count())
                            {
                                // Reads the same model as channel 1, ElementAt(ScaleIndex.Count()
                                // - 1), but takes the NO.02 line from it.
                                FormulaModel FormulaModel_Report = OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 1).listFormulaModels.Where(w => w.ChannelNo == "NO.02").FirstOrDefault();
                                if (FormulaModel_Report != null)
                                {
                                    // Example: SetValue 0.0375 gives 37.5000, which the double
                                    // step turns into 37.5, so NO_SetWeight_1 becomes 37.5.
                                    NO_SetWeight_1 = decimal.Parse((double.Parse((FormulaModel_Report.SetValue * 1000).ToString())).ToString());
                                }
                                else
                                {
                                    // A model that has a NO.01 line but no NO.02 line still gives
                                    // 0 here.
                                    NO_SetWeight_1 = 0;
                                }
                            }
                            else
                            {
                                NO_SetWeight_1 = 0;
                            }
                        }
                        else
                        {
                            NO_SetWeight_1 = 0;
                        }
                    }
                    else
                    {
                        //读取称重信息
                        //获取指定名称的动作
                        Group group = deviceService == null ? null : deviceService.listGroups.Where(g => g.Name == "GetWeighing").ToList().FirstOrDefault();
                        //获取名称为XX的元素
                        Device device = group == null ? null : group.listDevices.Where(t => t.Title == "02").FirstOrDefault();
                        // A device can be found only when deviceService is non-null, and in that
                        // case the constructor ran to the end, so FpWeighing_2 is never null when
                        // this read is sent.
                        if (device != null)
                        {
                            // 读取存储区的数据
                            FpWeighing_2.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.ReadRegister, device.IO_Address, 1);

                        }
                        // Clears the target shared with channel 1, even if channel 1 is still
                        // metering.
                        NO_SetWeight_1 = 0;
                    }

                    // If the read above throws, for example on a Port that is not a number, this
                    // notice is never raised, although the field already holds false.
                    OnPropertyChanged("NO_Metering_2");

                }

            }
        }

        //3
        private bool _NO_Metering_3 = false;
        /// <summary>
        /// Channel 3 starts pair 2, which uses NO_SetWeight_2 and the model one before the last.
        /// </summary>
        public bool NO_Metering_3
        {

            get { return _NO_Metering_3; }

            set
            {

                // Channel 3 opens pair 2, so nothing it does touches NO_SetWeight_1.
                if (_NO_Metering_3 != value)
                {

                    _NO_Metering_3 = value;

                    // Example: with 2 ScaleIndex entries and 1 model, both tests below pass and
                    // the NO.03 line is read from ElementAt(0).
                    if (value)
                    {
                        // Pair 2 needs at least 2 ScaleIndex entries.
                        if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 1)
                        {
                            // ElementAt(Count - 2) needs at least Count - 1 models, which is what
                            // this test checks. With 4 ScaleIndex entries, 3 models are enough and
                            // ElementAt(2) is read.
                            if (OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 1)
                            {
                                // Reads the second model from the end: with 5 entries and 4 models
                                // this is ElementAt(3).
                                FormulaModel FormulaModel_Report = OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 2).listFormulaModels.Where(w => w.ChannelNo == "NO.03").FirstOrDefault();
                                if (FormulaModel_Report != null)
                                {
                                    // Example: SetValue 0.5 gives 500.0, printed as "500.0",
                                    // parsed to 500 as a double and printed back as "500", so
                                    // NO_SetWeight_2 becomes 500.
                                    NO_SetWeight_2 = decimal.Parse((double.Parse((FormulaModel_Report.SetValue * 1000).ToString())).ToString());
                                }
                                else
                                {
                                    // If that model has no NO.03 line, pair 2's target is 0.
                                    NO_SetWeight_2 = 0;
                                }
                            }
                            else
                            {
                                // Example: 5 entries and 3 models fail the model test (3 < 4) and
                                // give 0.
                                NO_SetWeight_2 = 0;
                            }
                        }
                        else
                        {
                            // Fewer than 2 entries give 0. Without the outer test, 1 entry would
                            // pass the model test for any count (it needs 0) and ElementAt(-1)
                            // would throw.
                            NO_SetWeight_2 = 0;
                        }
                    }
                    else
                    {
                        //读取称重信息
                        //获取指定名称的动作
                        Group group = deviceService == null ? null : deviceService.listGroups.Where(g => g.Name == "GetWeighing").ToList().FirstOrDefault();
                        //获取名称为XX的元素
                        Device device = group == null ? null : group.listDevices.Where(t => t.Title == "03").FirstOrDefault();
                        // Looks for device title "03" with its leading zero; a device titled "3"
                        // would not match and no read would be sent.
                        if (device != null)
                        {
                            // 读取存储区的数据
                            FpWeighing_3.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.ReadRegister, device.IO_Address, 1);

                        }
                        // Sets pair 2's target, which channel 4 shares, to 0 right after the
                        // request is sent.
                        NO_SetWeight_2 = 0;
                    }

                    // Raised as the setter's last step, whichever branch ran.
                    OnPropertyChanged("NO_Metering_3");

                }

            }
        }

        //4
        private bool _NO_Metering_4 = false;
        /// <summary>
        /// Channel 4 shares pair 2 and NO_SetWeight_2 with channel 3, and looks up the "NO.04"
        /// line.
        /// </summary>
        public bool NO_Metering_4
        {

            get { return _NO_Metering_4; }

            set
            {

                // Shares NO_SetWeight_2 with channel 3, so the later start of the two decides pair
                // 2's target.
                if (_NO_Metering_4 != value)
                {

                    _NO_Metering_4 = value;

                    if (value)
                    {
                        // Example: a single ScaleIndex entry stops here and gives 0.
                        if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 1)
                        {
                            // Example: 3 entries with 2 models pass (2 ≥ 2).
                            if (OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 1)
                            {
                                // With 3 entries this reads ElementAt(1), the same model channel 3
                                // reads.
                                FormulaModel FormulaModel_Report = OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 2).listFormulaModels.Where(w => w.ChannelNo == "NO.04").FirstOrDefault();
                                if (FormulaModel_Report != null)
                                {
                                    // Example: SetValue 2 gives exactly 2000, with no fractional
                                    // digits for the double step to strip.
                                    NO_SetWeight_2 = decimal.Parse((double.Parse((FormulaModel_Report.SetValue * 1000).ToString())).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_2 = 0;
                                }
                            }
                            else
                            {
                                // Example: 6 entries and 4 models fail here (4 < 5) and give 0.
                                NO_SetWeight_2 = 0;
                            }
                        }
                        else
                        {
                            NO_SetWeight_2 = 0;
                        }
                    }
                    else
                    {
                        //读取称重信息
                        //获取指定名称的动作
                        Group group = deviceService == null ? null : deviceService.listGroups.Where(g => g.Name == "GetWeighing").ToList().FirstOrDefault();
                        //获取名称为XX的元素
                        Device device = group == null ? null : group.listDevices.Where(t => t.Title == "04").FirstOrDefault();
                        // Title "04" selects this channel's device, and FpWeighing_4 sends the
                        // request. Where the weight is stored depends on the reply key, not on
                        // which reader sent the request.
                        if (device != null)
                        {
                            // 读取存储区的数据
                            FpWeighing_4.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.ReadRegister, device.IO_Address, 1);

                        }
                        // Sets pair 2's target to 0, which raises a notice only if it was not
                        // already 0.
                        NO_SetWeight_2 = 0;
                    }
                    OnPropertyChanged("NO_Metering_4");

                }

            }
        }

        //5
        private bool _NO_Metering_5 = false;
        /// <summary>
        /// Channel 5 starts pair 3. It uses NO_SetWeight_3 and ElementAt(ScaleIndex.Count() - 3),
        /// and needs at least 3 ScaleIndex entries and Count - 2 models.
        /// </summary>
        public bool NO_Metering_5
        {

            get { return _NO_Metering_5; }

            set
            {

                // Pair 3 starts here: channels 5 and 6 write NO_SetWeight_3 and no other target.
                if (_NO_Metering_5 != value)
                {

                    _NO_Metering_5 = value;

                    if (value)
                    {
                        // Needs 3 entries. With 2, the model test alone would pass for any count
                        // and ElementAt(-1) would throw.
                        if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 2)
                        {
                            // Example: 6 entries need at least 4 models, because the read below is
                            // ElementAt(3).
                            if (OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 2)
                            {
                                // Example: 3 entries and 1 model read ElementAt(0); 4 entries and
                                // 2 models read ElementAt(1).
                                FormulaModel FormulaModel_Report = OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 3).listFormulaModels.Where(w => w.ChannelNo == "NO.05").FirstOrDefault();
                                if (FormulaModel_Report != null)
                                {
                                    // Example: SetValue 0.0004 gives 0.4000, which becomes 0.4.
                                    NO_SetWeight_3 = decimal.Parse((double.Parse((FormulaModel_Report.SetValue * 1000).ToString())).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_3 = 0;
                                }
                            }
                            else
                            {
                                // Example: 6 entries and 3 models give 0 here (3 < 4).
                                NO_SetWeight_3 = 0;
                            }
                        }
                        else
                        {
                            NO_SetWeight_3 = 0;
                        }
                    }
                    else
                    {
                        //读取称重信息
                        //获取指定名称的动作
                        Group group = deviceService == null ? null : deviceService.listGroups.Where(g => g.Name == "GetWeighing").ToList().FirstOrDefault();
                        //获取名称为XX的元素
                        Device device = group == null ? null : group.listDevices.Where(t => t.Title == "05").FirstOrDefault();
                        // If the GetWeighing group has no device titled "05", no read is sent, but
                        // pair 3's target is still set to 0 below.
                        if (device != null)
                        {
                            // 读取存储区的数据
                            FpWeighing_5.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.ReadRegister, device.IO_Address, 1);

                        }
                        NO_SetWeight_3 = 0;
                    }

                    OnPropertyChanged("NO_Metering_5");

                }

            }
        }

        //6
        private bool _NO_Metering_6 = false;
        /// <summary>
        /// Channel 6 shares pair 3 and NO_SetWeight_3 with channel 5.
        /// </summary>
        public bool NO_Metering_6
        {

            get { return _NO_Metering_6; }

            set
            {

                // Channel 6 shares NO_SetWeight_3 with channel 5, and a start of either one
                // replaces it.
                if (_NO_Metering_6 != value)
                {

                    _NO_Metering_6 = value;

                    if (value)
                    {
                        // Example: 2 entries stop here and give 0.
                        if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 2)
                        {
                            // Example: 4 entries need at least 2 models.
                            if (OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 2)
                            {
                                // With 4 entries and 2 models this reads ElementAt(1), the same
                                // model channel 5 uses.
                                FormulaModel FormulaModel_Report = OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 3).listFormulaModels.Where(w => w.ChannelNo == "NO.06").FirstOrDefault();
                                if (FormulaModel_Report != null)
                                {
                                    // Example: SetValue 0.125 gives 125.000, which prints, parses
                                    // and prints back as 125.
                                    NO_SetWeight_3 = decimal.Parse((double.Parse((FormulaModel_Report.SetValue * 1000).ToString())).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_3 = 0;
                                }
                            }
                            else
                            {
                                NO_SetWeight_3 = 0;
                            }
                        }
                        else
                        {
                            NO_SetWeight_3 = 0;
                        }
                    }
                    else
                    {
                        //读取称重信息
                        //获取指定名称的动作
                        Group group = deviceService == null ? null : deviceService.listGroups.Where(g => g.Name == "GetWeighing").ToList().FirstOrDefault();
                        //获取名称为XX的元素
                        Device device = group == null ? null : group.listDevices.Where(t => t.Title == "06").FirstOrDefault();
                        // Title "06" selects this channel's device; the read combines its
                        // IO_Address with the station's IP, Port and StationNo.
                        if (device != null)
                        {
                            // 读取存储区的数据
                            FpWeighing_6.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.ReadRegister, device.IO_Address, 1);

                        }
                        NO_SetWeight_3 = 0;
                    }

                    OnPropertyChanged("NO_Metering_6");

                }

            }
        }

        //7
        private bool _NO_Metering_7 = false;
        /// <summary>
        /// Channel 7 starts pair 4. It uses NO_SetWeight_4 and ElementAt(ScaleIndex.Count() - 4),
        /// and needs at least 4 ScaleIndex entries.
        /// </summary>
        public bool NO_Metering_7
        {

            get { return _NO_Metering_7; }

            set
            {

                if (_NO_Metering_7 != value)
                {

                    _NO_Metering_7 = value;

                    if (value)
                    {
                        // Example: with 3 entries this test fails. Without it, any model count
                        // would pass the next test and ElementAt(-1) would be read.
                        if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 3)
                        {
                            // Example: 7 entries need at least 4 models.
                            if (OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 3)
                            {
                                // Example: 4 entries and 1 model read ElementAt(0), the only
                                // model.
                                FormulaModel FormulaModel_Report = OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 4).listFormulaModels.Where(w => w.ChannelNo == "NO.07").FirstOrDefault();
                                if (FormulaModel_Report != null)
                                {
                                    // Example: SetValue 3.2 gives 3200.0, which becomes 3200.
                                    NO_SetWeight_4 = decimal.Parse((double.Parse((FormulaModel_Report.SetValue * 1000).ToString())).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_4 = 0;
                                }
                            }
                            else
                            {
                                // Example: 7 entries and 3 models give 0 (3 < 4).
                                NO_SetWeight_4 = 0;
                            }
                        }
                        else
                        {
                            NO_SetWeight_4 = 0;
                        }
                    }
                    else
                    {
                        //读取称重信息
                        //获取指定名称的动作
                        Group group = deviceService == null ? null : deviceService.listGroups.Where(g => g.Name == "GetWeighing").ToList().FirstOrDefault();
                        //获取名称为XX的元素
                        Device device = group == null ? null : group.listDevices.Where(t => t.Title == "07").FirstOrDefault();
                        // FpWeighing_7 sends the request; the weight is later stored as "NO.07"
                        // only if the reply carries the key DD02312.
                        if (device != null)
                        {
                            // 读取存储区的数据
                            FpWeighing_7.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.ReadRegister, device.IO_Address, 1);

                        }
                        NO_SetWeight_4 = 0;
                    }

                    OnPropertyChanged("NO_Metering_7");

                }

            }
        }

        //8
        private bool _NO_Metering_8 = false;
        /// <summary>
        /// Channel 8 shares pair 4 and NO_SetWeight_4 with channel 7.
        /// </summary>
        public bool NO_Metering_8
        {

            get { return _NO_Metering_8; }

            set
            {

                // Starting channel 8 replaces any pair-4 target that channel 7 had loaded.
                if (_NO_Metering_8 != value)
                {

                    _NO_Metering_8 = value;

                    if (value)
                    {
                        // Example: 3 entries give 0.
                        if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 3)
                        {
                            // Example: 5 entries with 2 models pass (2 ≥ 2).
                            if (OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 3)
                            {
                                // With 5 entries and 2 models this reads ElementAt(1).
                                FormulaModel FormulaModel_Report = OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 4).listFormulaModels.Where(w => w.ChannelNo == "NO.08").FirstOrDefault();
                                if (FormulaModel_Report != null)
                                {
                                    // Example: SetValue 0.02 gives 20.00, which becomes 20.
                                    NO_SetWeight_4 = decimal.Parse((double.Parse((FormulaModel_Report.SetValue * 1000).ToString())).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_4 = 0;
                                }
                            }
                            else
                            {
                                NO_SetWeight_4 = 0;
                            }
                        }
                        else
                        {
                            NO_SetWeight_4 = 0;
                        }
                    }
                    else
                    {
                        //读取称重信息
                        //获取指定名称的动作
                        Group group = deviceService == null ? null : deviceService.listGroups.Where(g => g.Name == "GetWeighing").ToList().FirstOrDefault();
                        //获取名称为XX的元素
                        Device device = group == null ? null : group.listDevices.Where(t => t.Title == "08").FirstOrDefault();
                        // Title "08"; the handler expects channel 8's weight under the key
                        // DD02314.
                        if (device != null)
                        {
                            // 读取存储区的数据
                            FpWeighing_8.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.ReadRegister, device.IO_Address, 1);

                        }
                        NO_SetWeight_4 = 0;
                    }

                    OnPropertyChanged("NO_Metering_8");

                }

            }
        }

        //9
        private bool _NO_Metering_9 = false;
        /// <summary>
        /// Channel 9 starts pair 5. It uses NO_SetWeight_5 and ElementAt(ScaleIndex.Count() - 5),
        /// and needs at least 5 ScaleIndex entries.
        /// </summary>
        public bool NO_Metering_9
        {

            get { return _NO_Metering_9; }

            set
            {

                // Starting channel 9 after channel 10 replaces pair 5's target with the NO.09
                // line's value.
                if (_NO_Metering_9 != value)
                {

                    _NO_Metering_9 = value;

                    if (value)
                    {
                        // Example: 4 entries give 0. Without this test, the model test would
                        // accept any count and ElementAt(-1) would be read.
                        if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 4)
                        {
                            // Example: 9 entries need at least 5 models.
                            if (OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 4)
                            {
                                // Example: 5 entries and 1 model read ElementAt(0).
                                FormulaModel FormulaModel_Report = OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 5).listFormulaModels.Where(w => w.ChannelNo == "NO.09").FirstOrDefault();
                                if (FormulaModel_Report != null)
                                {
                                    // Example: SetValue 1.5 gives 1500.0, which becomes 1500.
                                    NO_SetWeight_5 = decimal.Parse((double.Parse((FormulaModel_Report.SetValue * 1000).ToString())).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_5 = 0;
                                }
                            }
                            else
                            {
                                // Example: 9 entries and 4 models give 0 (4 < 5).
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
                        //读取称重信息
                        //获取指定名称的动作
                        Group group = deviceService == null ? null : deviceService.listGroups.Where(g => g.Name == "GetWeighing").ToList().FirstOrDefault();
                        //获取名称为XX的元素
                        Device device = group == null ? null : group.listDevices.Where(t => t.Title == "09").FirstOrDefault();
                        // Title "09"; channel 9's reply key is DD02316.
                        if (device != null)
                        {
                            // 读取存储区的数据
                            FpWeighing_9.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.ReadRegister, device.IO_Address, 1);

                        }
                        // Pair 5's target stays 0 until channel 9 or 10 starts again.
                        NO_SetWeight_5 = 0;
                    }

                    OnPropertyChanged("NO_Metering_9");

                }

            }
        }

        //10
        private bool _NO_Metering_10 = false;
        /// <summary>
        /// Channel 10 shares pair 5 and NO_SetWeight_5 with channel 9.
        /// </summary>
        public bool NO_Metering_10
        {

            get { return _NO_Metering_10; }

            set
            {

                // Writing false here sets pair 5's target to 0, even when channel 9 loaded it.
                if (_NO_Metering_10 != value)
                {

                    _NO_Metering_10 = value;

                    if (value)
                    {
                        // Example: 4 entries give 0.
                        if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 4)
                        {
                            // Example: 8 entries with 4 models pass (4 ≥ 4).
                            if (OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 4)
                            {
                                // With 8 entries and 4 models this reads ElementAt(3), the last
                                // model.
                                FormulaModel FormulaModel_Report = OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 5).listFormulaModels.Where(w => w.ChannelNo == "NO.10").FirstOrDefault();
                                if (FormulaModel_Report != null)
                                {
                                    // Example: SetValue 0.75 gives 750.00, which becomes 750.
                                    NO_SetWeight_5 = decimal.Parse((double.Parse((FormulaModel_Report.SetValue * 1000).ToString())).ToString());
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
                            NO_SetWeight_5 = 0;
                        }
                    }
                    else
                    {
                        //读取称重信息
                        //获取指定名称的动作
                        Group group = deviceService == null ? null : deviceService.listGroups.Where(g => g.Name == "GetWeighing").ToList().FirstOrDefault();
                        //获取名称为XX的元素
                        Device device = group == null ? null : group.listDevices.Where(t => t.Title == "10").FirstOrDefault();
                        // Title "10" already has two digits; channel 10's reply key is DD02318.
                        if (device != null)
                        {
                            // 读取存储区的数据
                            FpWeighing_10.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.ReadRegister, device.IO_Address, 1);

                        }
                        NO_SetWeight_5 = 0;
                    }

                    OnPropertyChanged("NO_Metering_10");

                }

            }
        }

        //11
        private bool _NO_Metering_11 = false;
        /// <summary>
        /// Channel 11 starts pair 6. It uses NO_SetWeight_6 and ElementAt(ScaleIndex.Count() - 6),
        /// and needs at least 6 ScaleIndex entries.
        /// </summary>
        public bool NO_Metering_11
        {

            get { return _NO_Metering_11; }

            set
            {

                // Pair 6 begins with channel 11, and only NO_SetWeight_6 changes here.
                if (_NO_Metering_11 != value)
                {

                    _NO_Metering_11 = value;

                    if (value)
                    {
                        // Example: 5 entries give 0.
                        if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 5)
                        {
                            // Example: 10 entries need at least 5 models.
                            if (OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 5)
                            {
                                // Example: 6 entries and 1 model read ElementAt(0); 7 entries and
                                // 2 models read ElementAt(1).
                                FormulaModel FormulaModel_Report = OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 6).listFormulaModels.Where(w => w.ChannelNo == "NO.11").FirstOrDefault();
                                if (FormulaModel_Report != null)
                                {
                                    // Example: SetValue 0.001 gives 1.000, which becomes 1.
                                    NO_SetWeight_6 = decimal.Parse((double.Parse((FormulaModel_Report.SetValue * 1000).ToString())).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_6 = 0;
                                }
                            }
                            else
                            {
                                // Example: 10 entries and 4 models give 0 (4 < 5).
                                NO_SetWeight_6 = 0;
                            }
                        }
                        else
                        {
                            NO_SetWeight_6 = 0;
                        }
                    }
                    else
                    {
                        //读取称重信息
                        //获取指定名称的动作
                        Group group = deviceService == null ? null : deviceService.listGroups.Where(g => g.Name == "GetWeighing").ToList().FirstOrDefault();
                        //获取名称为XX的元素
                        Device device = group == null ? null : group.listDevices.Where(t => t.Title == "11").FirstOrDefault();
                        // The reply key for channel 11 is DD02320, which the handler stores under
                        // ScaleIndex[5].
                        if (device != null)
                        {
                            // 读取存储区的数据
                            FpWeighing_11.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.ReadRegister, device.IO_Address, 1);

                        }
                        NO_SetWeight_6 = 0;
                    }

                    OnPropertyChanged("NO_Metering_11");

                }

            }
        }

        //12
        private bool _NO_Metering_12 = false;
        /// <summary>
        /// Channel 12 shares pair 6 and NO_SetWeight_6 with channel 11.
        /// </summary>
        public bool NO_Metering_12
        {

            get { return _NO_Metering_12; }

            set
            {

                // Starting channel 12 replaces any pair-6 target that channel 11 had loaded.
                if (_NO_Metering_12 != value)
                {

                    _NO_Metering_12 = value;

                    if (value)
                    {
                        // Example: 5 entries give 0, however many models exist.
                        if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 5)
                        {
                            // Example: 7 entries with 2 models pass (2 ≥ 2).
                            if (OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 5)
                            {
                                // With 7 entries this reads ElementAt(1), the same model channel
                                // 11 reads.
                                FormulaModel FormulaModel_Report = OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 6).listFormulaModels.Where(w => w.ChannelNo == "NO.12").FirstOrDefault();
                                if (FormulaModel_Report != null)
                                {
                                    // Example: SetValue 10 gives 10000, unchanged by the double
                                    // step.
                                    NO_SetWeight_6 = decimal.Parse((double.Parse((FormulaModel_Report.SetValue * 1000).ToString())).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_6 = 0;
                                }
                            }
                            else
                            {
                                NO_SetWeight_6 = 0;
                            }
                        }
                        else
                        {
                            NO_SetWeight_6 = 0;
                        }
                    }
                    else
                    {
                        //读取称重信息
                        //获取指定名称的动作
                        Group group = deviceService == null ? null : deviceService.listGroups.Where(g => g.Name == "GetWeighing").ToList().FirstOrDefault();
                        //获取名称为XX的元素
                        Device device = group == null ? null : group.listDevices.Where(t => t.Title == "12").FirstOrDefault();
                        // Channel 12's reply key is DD02322, which is also stored under
                        // ScaleIndex[5].
                        if (device != null)
                        {
                            // 读取存储区的数据
                            FpWeighing_12.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.ReadRegister, device.IO_Address, 1);

                        }
                        NO_SetWeight_6 = 0;
                    }

                    OnPropertyChanged("NO_Metering_12");

                }

            }
        }

        //13
        private bool _NO_Metering_13 = false;
        /// <summary>
        /// Channel 13 starts pair 7. It uses NO_SetWeight_7 and ElementAt(ScaleIndex.Count() - 7),
        /// and needs at least 7 ScaleIndex entries.
        /// </summary>
        public bool NO_Metering_13
        {

            get { return _NO_Metering_13; }

            set
            {

                if (_NO_Metering_13 != value)
                {

                    _NO_Metering_13 = value;

                    if (value)
                    {
                        // Example: 6 entries give 0.
                        if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 6)
                        {
                            // Example: 9 entries need at least 3 models.
                            if (OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 6)
                            {
                                // Example: 7 entries and 1 model read ElementAt(0).
                                FormulaModel FormulaModel_Report = OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 7).listFormulaModels.Where(w => w.ChannelNo == "NO.13").FirstOrDefault();
                                if (FormulaModel_Report != null)
                                {
                                    // Example: SetValue 0.0625 gives 62.5000, which becomes 62.5.
                                    NO_SetWeight_7 = decimal.Parse((double.Parse((FormulaModel_Report.SetValue * 1000).ToString())).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_7 = 0;
                                }
                            }
                            else
                            {
                                // Example: 9 entries and 2 models give 0 (2 < 3).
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
                        //读取称重信息
                        //获取指定名称的动作
                        Group group = deviceService == null ? null : deviceService.listGroups.Where(g => g.Name == "GetWeighing").ToList().FirstOrDefault();
                        //获取名称为XX的元素
                        Device device = group == null ? null : group.listDevices.Where(t => t.Title == "13").FirstOrDefault();
                        // Reply key DD02324 puts channel 13's weight under ScaleIndex[6].
                        if (device != null)
                        {
                            // 读取存储区的数据
                            FpWeighing_13.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.ReadRegister, device.IO_Address, 1);

                        }
                        NO_SetWeight_7 = 0;
                    }

                    OnPropertyChanged("NO_Metering_13");

                }

            }
        }

        //14
        private bool _NO_Metering_14 = false;
        /// <summary>
        /// Channel 14 shares pair 7 and NO_SetWeight_7 with channel 13.
        /// </summary>
        public bool NO_Metering_14
        {

            get { return _NO_Metering_14; }

            set
            {

                if (_NO_Metering_14 != value)
                {

                    _NO_Metering_14 = value;

                    if (value)
                    {
                        // Example: 6 entries give 0.
                        if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 6)
                        {
                            // Example: 10 entries with 4 models pass (4 ≥ 4).
                            if (OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 6)
                            {
                                // With 10 entries and 4 models this reads ElementAt(3).
                                FormulaModel FormulaModel_Report = OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 7).listFormulaModels.Where(w => w.ChannelNo == "NO.14").FirstOrDefault();
                                if (FormulaModel_Report != null)
                                {
                                    // Example: SetValue 0.3 gives 300.0, which becomes 300.
                                    NO_SetWeight_7 = decimal.Parse((double.Parse((FormulaModel_Report.SetValue * 1000).ToString())).ToString());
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
                            NO_SetWeight_7 = 0;
                        }
                    }
                    else
                    {
                        //读取称重信息
                        //获取指定名称的动作
                        Group group = deviceService == null ? null : deviceService.listGroups.Where(g => g.Name == "GetWeighing").ToList().FirstOrDefault();
                        //获取名称为XX的元素
                        Device device = group == null ? null : group.listDevices.Where(t => t.Title == "14").FirstOrDefault();
                        // Reply key DD02326, which is also stored under ScaleIndex[6].
                        if (device != null)
                        {
                            // 读取存储区的数据
                            FpWeighing_14.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.ReadRegister, device.IO_Address, 1);

                        }
                        NO_SetWeight_7 = 0;
                    }

                    OnPropertyChanged("NO_Metering_14");

                }

            }
        }

        //15
        private bool _NO_Metering_15 = false;
        /// <summary>
        /// Channel 15 starts pair 8. It uses NO_SetWeight_8 and ElementAt(ScaleIndex.Count() - 8),
        /// and needs at least 8 ScaleIndex entries.
        /// </summary>
        public bool NO_Metering_15
        {

            get { return _NO_Metering_15; }

            set
            {

                if (_NO_Metering_15 != value)
                {

                    _NO_Metering_15 = value;

                    if (value)
                    {
                        // Example: 7 entries give 0.
                        if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 7)
                        {
                            // Example: 12 entries need at least 5 models.
                            if (OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 7)
                            {
                                // Example: 8 entries and 1 model read ElementAt(0).
                                FormulaModel FormulaModel_Report = OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 8).listFormulaModels.Where(w => w.ChannelNo == "NO.15").FirstOrDefault();
                                if (FormulaModel_Report != null)
                                {
                                    // Example: SetValue 4.75 gives 4750.00, which becomes 4750.
                                    NO_SetWeight_8 = decimal.Parse((double.Parse((FormulaModel_Report.SetValue * 1000).ToString())).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_8 = 0;
                                }
                            }
                            else
                            {
                                // Example: 12 entries and 4 models give 0 (4 < 5).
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
                        //读取称重信息
                        //获取指定名称的动作
                        Group group = deviceService == null ? null : deviceService.listGroups.Where(g => g.Name == "GetWeighing").ToList().FirstOrDefault();
                        //获取名称为XX的元素
                        Device device = group == null ? null : group.listDevices.Where(t => t.Title == "15").FirstOrDefault();
                        // Reply key DD02328 puts channel 15's weight under ScaleIndex[7].
                        if (device != null)
                        {
                            // 读取存储区的数据
                            FpWeighing_15.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.ReadRegister, device.IO_Address, 1);

                        }
                        NO_SetWeight_8 = 0;
                    }

                    OnPropertyChanged("NO_Metering_15");

                }

            }
        }

        //16
        private bool _NO_Metering_16 = false;
        /// <summary>
        /// Channel 16 shares pair 8 and NO_SetWeight_8 with channel 15.
        /// </summary>
        public bool NO_Metering_16
        {

            get { return _NO_Metering_16; }

            set
            {

                if (_NO_Metering_16 != value)
                {

                    _NO_Metering_16 = value;

                    if (value)
                    {
                        // Example: 7 entries give 0.
                        if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 7)
                        {
                            // Example: 9 entries with 2 models pass (2 ≥ 2).
                            if (OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 7)
                            {
                                // With 9 entries and 2 models this reads ElementAt(1).
                                FormulaModel FormulaModel_Report = OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 8).listFormulaModels.Where(w => w.ChannelNo == "NO.16").FirstOrDefault();
                                if (FormulaModel_Report != null)
                                {
                                    // Example: SetValue 0.008 gives 8.000, which becomes 8. A
                                    // product below 0.0001 prints as a double in exponent form,
                                    // such as "1E-05", which decimal.Parse does not accept here,
                                    // so that start throws.
                                    NO_SetWeight_8 = decimal.Parse((double.Parse((FormulaModel_Report.SetValue * 1000).ToString())).ToString());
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
                            NO_SetWeight_8 = 0;
                        }
                    }
                    else
                    {
                        //读取称重信息
                        //获取指定名称的动作
                        Group group = deviceService == null ? null : deviceService.listGroups.Where(g => g.Name == "GetWeighing").ToList().FirstOrDefault();
                        //获取名称为XX的元素
                        Device device = group == null ? null : group.listDevices.Where(t => t.Title == "16").FirstOrDefault();
                        // Reply key DD02330, which is also stored under ScaleIndex[7].
                        if (device != null)
                        {
                            // 读取存储区的数据
                            FpWeighing_16.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.ReadRegister, device.IO_Address, 1);

                        }
                        NO_SetWeight_8 = 0;
                    }

                    OnPropertyChanged("NO_Metering_16");

                }

            }
        }

        //17
        private bool _NO_Metering_17 = false;
        /// <summary>
        /// Channel 17 starts pair 9. It uses NO_SetWeight_9 and ElementAt(ScaleIndex.Count() - 9),
        /// and needs at least 9 ScaleIndex entries.
        /// </summary>
        public bool NO_Metering_17
        {

            get { return _NO_Metering_17; }

            set
            {

                if (_NO_Metering_17 != value)
                {

                    _NO_Metering_17 = value;

                    if (value)
                    {
                        // Example: 8 entries give 0.
                        if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 8)
                        {
                            // Example: 11 entries need at least 3 models.
                            if (OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 8)
                            {
                                // Example: 9 entries and 1 model read ElementAt(0).
                                FormulaModel FormulaModel_Report = OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 9).listFormulaModels.Where(w => w.ChannelNo == "NO.17").FirstOrDefault();
                                if (FormulaModel_Report != null)
                                {
                                    // Example: SetValue 2.5 gives 2500.0, which becomes 2500.
                                    NO_SetWeight_9 = decimal.Parse((double.Parse((FormulaModel_Report.SetValue * 1000).ToString())).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_9 = 0;
                                }
                            }
                            else
                            {
                                // Example: 11 entries and 2 models give 0 (2 < 3).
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
                        //读取称重信息
                        //获取指定名称的动作
                        Group group = deviceService == null ? null : deviceService.listGroups.Where(g => g.Name == "GetWeighing").ToList().FirstOrDefault();
                        //获取名称为XX的元素
                        Device device = group == null ? null : group.listDevices.Where(t => t.Title == "17").FirstOrDefault();
                        // Reply key DD02332 puts channel 17's weight under ScaleIndex[8].
                        if (device != null)
                        {
                            // 读取存储区的数据
                            FpWeighing_17.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.ReadRegister, device.IO_Address, 1);

                        }
                        NO_SetWeight_9 = 0;
                    }

                    OnPropertyChanged("NO_Metering_17");

                }

            }
        }

        //18
        private bool _NO_Metering_18 = false;
        /// <summary>
        /// Channel 18 shares pair 9 and NO_SetWeight_9 with channel 17.
        /// </summary>
        public bool NO_Metering_18
        {

            get { return _NO_Metering_18; }

            set
            {

                if (_NO_Metering_18 != value)
                {

                    _NO_Metering_18 = value;

                    if (value)
                    {
                        // Example: 8 entries give 0.
                        if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 8)
                        {
                            // Example: 12 entries with 4 models pass (4 ≥ 4).
                            if (OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 8)
                            {
                                // With 12 entries and 4 models this reads ElementAt(3).
                                FormulaModel FormulaModel_Report = OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 9).listFormulaModels.Where(w => w.ChannelNo == "NO.18").FirstOrDefault();
                                if (FormulaModel_Report != null)
                                {
                                    // Example: SetValue 0.05 gives 50.00, which becomes 50.
                                    NO_SetWeight_9 = decimal.Parse((double.Parse((FormulaModel_Report.SetValue * 1000).ToString())).ToString());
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
                            NO_SetWeight_9 = 0;
                        }
                    }
                    else
                    {
                        //读取称重信息
                        //获取指定名称的动作
                        Group group = deviceService == null ? null : deviceService.listGroups.Where(g => g.Name == "GetWeighing").ToList().FirstOrDefault();
                        //获取名称为XX的元素
                        Device device = group == null ? null : group.listDevices.Where(t => t.Title == "18").FirstOrDefault();
                        // Reply key DD02334, which is also stored under ScaleIndex[8].
                        if (device != null)
                        {
                            // 读取存储区的数据
                            FpWeighing_18.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.ReadRegister, device.IO_Address, 1);

                        }
                        NO_SetWeight_9 = 0;
                    }

                    OnPropertyChanged("NO_Metering_18");

                }

            }
        }

        //19
        private bool _NO_Metering_19 = false;
        /// <summary>
        /// Channel 19 starts pair 10. It uses NO_SetWeight_10 and ElementAt(ScaleIndex.Count() -
        /// 10), and needs at least 10 ScaleIndex entries.
        /// </summary>
        public bool NO_Metering_19
        {

            get { return _NO_Metering_19; }

            set
            {

                if (_NO_Metering_19 != value)
                {

                    _NO_Metering_19 = value;

                    if (value)
                    {
                        // Example: 9 entries give 0.
                        if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 9)
                        {
                            // Example: 12 entries need at least 3 models.
                            if (OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 9)
                            {
                                // Example: 10 entries and 1 model read ElementAt(0).
                                FormulaModel FormulaModel_Report = OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 10).listFormulaModels.Where(w => w.ChannelNo == "NO.19").FirstOrDefault();
                                if (FormulaModel_Report != null)
                                {
                                    // Example: SetValue 0.0125 gives 12.5000, which becomes 12.5.
                                    NO_SetWeight_10 = decimal.Parse((double.Parse((FormulaModel_Report.SetValue * 1000).ToString())).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_10 = 0;
                                }
                            }
                            else
                            {
                                // Example: 12 entries and 2 models give 0 (2 < 3).
                                NO_SetWeight_10 = 0;
                            }
                        }
                        else
                        {
                            NO_SetWeight_10 = 0;
                        }
                    }
                    else
                    {
                        //读取称重信息
                        //获取指定名称的动作
                        Group group = deviceService == null ? null : deviceService.listGroups.Where(g => g.Name == "GetWeighing").ToList().FirstOrDefault();
                        //获取名称为XX的元素
                        Device device = group == null ? null : group.listDevices.Where(t => t.Title == "19").FirstOrDefault();
                        // Reply key DD02336 puts channel 19's weight under ScaleIndex[9].
                        if (device != null)
                        {
                            // 读取存储区的数据
                            FpWeighing_19.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.ReadRegister, device.IO_Address, 1);

                        }
                        NO_SetWeight_10 = 0;
                    }

                    OnPropertyChanged("NO_Metering_19");

                }

            }
        }

        //20
        private bool _NO_Metering_20 = false;
        /// <summary>
        /// Channel 20 shares pair 10 and NO_SetWeight_10 with channel 19.
        /// </summary>
        public bool NO_Metering_20
        {

            get { return _NO_Metering_20; }

            set
            {

                if (_NO_Metering_20 != value)
                {

                    _NO_Metering_20 = value;

                    if (value)
                    {
                        // Example: 9 entries give 0.
                        if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 9)
                        {
                            // Example: 11 entries with 2 models pass (2 ≥ 2).
                            if (OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 9)
                            {
                                // With 11 entries and 2 models this reads ElementAt(1).
                                FormulaModel FormulaModel_Report = OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 10).listFormulaModels.Where(w => w.ChannelNo == "NO.20").FirstOrDefault();
                                if (FormulaModel_Report != null)
                                {
                                    // Example: SetValue 6 gives 6000, unchanged by the double
                                    // step.
                                    NO_SetWeight_10 = decimal.Parse((double.Parse((FormulaModel_Report.SetValue * 1000).ToString())).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_10 = 0;
                                }
                            }
                            else
                            {
                                NO_SetWeight_10 = 0;
                            }
                        }
                        else
                        {
                            NO_SetWeight_10 = 0;
                        }
                    }
                    else
                    {
                        //读取称重信息
                        //获取指定名称的动作
                        Group group = deviceService == null ? null : deviceService.listGroups.Where(g => g.Name == "GetWeighing").ToList().FirstOrDefault();
                        //获取名称为XX的元素
                        Device device = group == null ? null : group.listDevices.Where(t => t.Title == "20").FirstOrDefault();
                        // Reply key DD02338, which is also stored under ScaleIndex[9].
                        if (device != null)
                        {
                            // 读取存储区的数据
                            FpWeighing_20.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.ReadRegister, device.IO_Address, 1);

                        }
                        NO_SetWeight_10 = 0;
                    }

                    OnPropertyChanged("NO_Metering_20");

                }

            }
        }

        //21
        private bool _NO_Metering_21 = false;
        /// <summary>
        /// Channel 21 starts pair 11. It uses NO_SetWeight_11 and ElementAt(ScaleIndex.Count() -
        /// 11), and needs at least 11 ScaleIndex entries.
        /// </summary>
        public bool NO_Metering_21
        {

            get { return _NO_Metering_21; }

            set
            {

                if (_NO_Metering_21 != value)
                {

                    _NO_Metering_21 = value;

                    if (value)
                    {
                        // Example: 10 entries give 0.
                        if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 10)
                        {
                            // Example: 12 entries need at least 2 models.
                            if (OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 10)
                            {
                                // Example: 11 entries and 1 model read ElementAt(0).
                                FormulaModel FormulaModel_Report = OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 11).listFormulaModels.Where(w => w.ChannelNo == "NO.21").FirstOrDefault();
                                if (FormulaModel_Report != null)
                                {
                                    // Example: SetValue 0.9 gives 900.0, which becomes 900.
                                    NO_SetWeight_11 = decimal.Parse((double.Parse((FormulaModel_Report.SetValue * 1000).ToString())).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_11 = 0;
                                }
                            }
                            else
                            {
                                // Example: 12 entries and 1 model give 0 (1 < 2).
                                NO_SetWeight_11 = 0;
                            }
                        }
                        else
                        {
                            NO_SetWeight_11 = 0;
                        }
                    }
                    else
                    {
                        //读取称重信息
                        //获取指定名称的动作
                        Group group = deviceService == null ? null : deviceService.listGroups.Where(g => g.Name == "GetWeighing").ToList().FirstOrDefault();
                        //获取名称为XX的元素
                        Device device = group == null ? null : group.listDevices.Where(t => t.Title == "21").FirstOrDefault();
                        // Reply key DD02340 puts channel 21's weight under ScaleIndex[10].
                        if (device != null)
                        {
                            // 读取存储区的数据
                            FpWeighing_21.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.ReadRegister, device.IO_Address, 1);

                        }
                        NO_SetWeight_11 = 0;
                    }

                    OnPropertyChanged("NO_Metering_21");

                }

            }
        }

        //22
        private bool _NO_Metering_22 = false;
        /// <summary>
        /// Channel 22 shares pair 11 and NO_SetWeight_11 with channel 21.
        /// </summary>
        public bool NO_Metering_22
        {

            get { return _NO_Metering_22; }

            set
            {

                if (_NO_Metering_22 != value)
                {

                    _NO_Metering_22 = value;

                    if (value)
                    {
                        // Example: 10 entries give 0.
                        if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 10)
                        {
                            // Example: 12 entries with 2 models pass (2 ≥ 2).
                            if (OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 10)
                            {
                                // With 12 entries and 2 models this reads ElementAt(1).
                                FormulaModel FormulaModel_Report = OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 11).listFormulaModels.Where(w => w.ChannelNo == "NO.22").FirstOrDefault();
                                if (FormulaModel_Report != null)
                                {
                                    // Example: SetValue 1.005 gives 1005.000, which becomes 1005.
                                    NO_SetWeight_11 = decimal.Parse((double.Parse((FormulaModel_Report.SetValue * 1000).ToString())).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_11 = 0;
                                }
                            }
                            else
                            {
                                NO_SetWeight_11 = 0;
                            }
                        }
                        else
                        {
                            NO_SetWeight_11 = 0;
                        }
                    }
                    else
                    {
                        //读取称重信息
                        //获取指定名称的动作
                        Group group = deviceService == null ? null : deviceService.listGroups.Where(g => g.Name == "GetWeighing").ToList().FirstOrDefault();
                        //获取名称为XX的元素
                        Device device = group == null ? null : group.listDevices.Where(t => t.Title == "22").FirstOrDefault();
                        // Reply key DD02342, which is also stored under ScaleIndex[10].
                        if (device != null)
                        {
                            // 读取存储区的数据
                            FpWeighing_22.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.ReadRegister, device.IO_Address, 1);

                        }
                        NO_SetWeight_11 = 0;
                    }

                    OnPropertyChanged("NO_Metering_22");

                }

            }
        }

        //23
        private bool _NO_Metering_23 = false;
        /// <summary>
        /// Channel 23 starts pair 12, the last pair. It uses NO_SetWeight_12 and needs at least 12
        /// ScaleIndex entries.
        /// </summary>
        public bool NO_Metering_23
        {

            get { return _NO_Metering_23; }

            set
            {

                if (_NO_Metering_23 != value)
                {

                    _NO_Metering_23 = value;

                    if (value)
                    {
                        // Example: 11 entries give 0.
                        if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 11)
                        {
                            // Example: 12 entries need at least 1 model, and 13 entries need 2.
                            if (OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 11)
                            {
                                // With 12 entries this reads ElementAt(0); with 13 entries and 2
                                // models it reads ElementAt(1), so pair 12 moves off the first
                                // model once ScaleIndex grows past 12.
                                FormulaModel FormulaModel_Report = OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 12).listFormulaModels.Where(w => w.ChannelNo == "NO.23").FirstOrDefault();
                                if (FormulaModel_Report != null)
                                {
                                    // Example: SetValue 0.2 gives 200.0, which becomes 200.
                                    NO_SetWeight_12 = decimal.Parse((double.Parse((FormulaModel_Report.SetValue * 1000).ToString())).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_12 = 0;
                                }
                            }
                            else
                            {
                                // Example: 13 entries and 1 model give 0 (1 < 2).
                                NO_SetWeight_12 = 0;
                            }
                        }
                        else
                        {
                            NO_SetWeight_12 = 0;
                        }
                    }
                    else
                    {
                        //读取称重信息
                        //获取指定名称的动作
                        Group group = deviceService == null ? null : deviceService.listGroups.Where(g => g.Name == "GetWeighing").ToList().FirstOrDefault();
                        //获取名称为XX的元素
                        Device device = group == null ? null : group.listDevices.Where(t => t.Title == "23").FirstOrDefault();
                        // Reply key DD02344 puts channel 23's weight under ScaleIndex[11]; the
                        // handler never uses entries past the twelfth.
                        if (device != null)
                        {
                            // 读取存储区的数据
                            FpWeighing_23.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.ReadRegister, device.IO_Address, 1);

                        }
                        NO_SetWeight_12 = 0;
                    }

                    OnPropertyChanged("NO_Metering_23");

                }

            }
        }

        //24
        private bool _NO_Metering_24 = false;
        /// <summary>
        /// Channel 24 shares pair 12 and NO_SetWeight_12 with channel 23.
        /// </summary>
        public bool NO_Metering_24
        {

            get { return _NO_Metering_24; }

            set
            {

                if (_NO_Metering_24 != value)
                {

                    _NO_Metering_24 = value;

                    if (value)
                    {
                        if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 11)
                        {
                            // Example: 14 entries need at least 3 models, for ElementAt(2).
                            if (OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.Count >= OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 11)
                            {
                                // With 12 ScaleIndex entries, pair 12 reads ElementAt(0), the
                                // first model. Fewer than 12 entries leave this pair's target at
                                // 0.
                                FormulaModel FormulaModel_Report = OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() - 12).listFormulaModels.Where(w => w.ChannelNo == "NO.24").FirstOrDefault();
                                if (FormulaModel_Report != null)
                                {
                                    // Example: SetValue 0.0005 gives 0.5000, which becomes 0.5.
                                    NO_SetWeight_12 = decimal.Parse((double.Parse((FormulaModel_Report.SetValue * 1000).ToString())).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_12 = 0;
                                }
                            }
                            else
                            {
                                NO_SetWeight_12 = 0;
                            }
                        }
                        else
                        {
                            NO_SetWeight_12 = 0;
                        }
                    }
                    else
                    {
                        //读取称重信息
                        //获取指定名称的动作
                        Group group = deviceService == null ? null : deviceService.listGroups.Where(g => g.Name == "GetWeighing").ToList().FirstOrDefault();
                        //获取名称为XX的元素
                        Device device = group == null ? null : group.listDevices.Where(t => t.Title == "24").FirstOrDefault();
                        // Title "24"; the handler expects this channel's weight under DD02346.
                        if (device != null)
                        {
                            // 读取存储区的数据
                            FpWeighing_24.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.ReadRegister, device.IO_Address, 1);

                        }
                        // Sets the target of pair 12, the last pair, to 0.
                        NO_SetWeight_12 = 0;
                    }

                    OnPropertyChanged("NO_Metering_24");

                }

            }
        }        
        //1
        private bool _BucketLocking_NO1 = true;

        /// <summary>
        /// Every channel starts locked (true). Notification happens only on a real change.
        /// </summary>
        public bool BucketLocking_NO1
        {

            get { return _BucketLocking_NO1; }

            set
            {

                // All twenty-four locks start true, so assigning true at the start raises nothing;
                // a channel's first notice comes when it is set to false.
                if (_BucketLocking_NO1 != value)
                {

                    _BucketLocking_NO1 = value;

                    OnPropertyChanged("BucketLocking_NO1");

                }

            }
        }

        //2
        private bool _BucketLocking_NO2 = true;

        public bool BucketLocking_NO2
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

        //3
        private bool _BucketLocking_NO3 = true;

        public bool BucketLocking_NO3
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

        //4
        private bool _BucketLocking_NO4 = true;

        public bool BucketLocking_NO4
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

        //5
        private bool _BucketLocking_NO5 = true;

        public bool BucketLocking_NO5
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

        //6
        private bool _BucketLocking_NO6 = true;

        public bool BucketLocking_NO6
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

        //7
        private bool _BucketLocking_NO7 = true;

        public bool BucketLocking_NO7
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

        //8
        private bool _BucketLocking_NO8 = true;

        public bool BucketLocking_NO8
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

        //9
        private bool _BucketLocking_NO9 = true;

        public bool BucketLocking_NO9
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

        //10
        private bool _BucketLocking_NO10 = true;

        public bool BucketLocking_NO10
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

        //11
        private bool _BucketLocking_NO11 = true;

        public bool BucketLocking_NO11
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

        //12
        private bool _BucketLocking_NO12 = true;

        public bool BucketLocking_NO12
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

        //13
        private bool _BucketLocking_NO13 = true;

        public bool BucketLocking_NO13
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

        //14
        private bool _BucketLocking_NO14 = true;

        public bool BucketLocking_NO14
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

        //15
        private bool _BucketLocking_NO15 = true;

        public bool BucketLocking_NO15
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

        //16
        private bool _BucketLocking_NO16 = true;

        public bool BucketLocking_NO16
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

        //17
        private bool _BucketLocking_NO17 = true;

        public bool BucketLocking_NO17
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

        //18
        private bool _BucketLocking_NO18 = true;

        public bool BucketLocking_NO18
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

        //19
        private bool _BucketLocking_NO19 = true;

        public bool BucketLocking_NO19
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

        //20
        private bool _BucketLocking_NO20 = true;

        public bool BucketLocking_NO20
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

        //21
        private bool _BucketLocking_NO21 = true;

        public bool BucketLocking_NO21
        {

            get { return _BucketLocking_NO21; }

            set
            {

                if (_BucketLocking_NO21 != value)
                {

                    _BucketLocking_NO21 = value;

                    OnPropertyChanged("BucketLocking_NO21");

                }

            }
        }

        //22
        private bool _BucketLocking_NO22 = true;

        public bool BucketLocking_NO22
        {

            get { return _BucketLocking_NO22; }

            set
            {

                if (_BucketLocking_NO22 != value)
                {

                    _BucketLocking_NO22 = value;

                    OnPropertyChanged("BucketLocking_NO22");

                }

            }
        }

        //23
        private bool _BucketLocking_NO23 = true;

        public bool BucketLocking_NO23
        {

            get { return _BucketLocking_NO23; }

            set
            {

                if (_BucketLocking_NO23 != value)
                {

                    _BucketLocking_NO23 = value;

                    OnPropertyChanged("BucketLocking_NO23");

                }

            }
        }

        //24
        private bool _BucketLocking_NO24 = true;

        public bool BucketLocking_NO24
        {

            get { return _BucketLocking_NO24; }

            set
            {

                if (_BucketLocking_NO24 != value)
                {

                    _BucketLocking_NO24 = value;

                    OnPropertyChanged("BucketLocking_NO24");

                }

            }
        }

        //1
        private string _NO_BucketQty_1 = "0";

        /// <summary>
        /// The count is kept as text and compared as text, so "0" and "00" count as different
        /// values and each raises PropertyChanged.
        /// </summary>
        public string NO_BucketQty_1
        {

            get { return _NO_BucketQty_1; }

            set
            {

                // Assigning null after "0" counts as a change and raises a notice, and the getter
                // then returns null rather than "0".
                if (_NO_BucketQty_1 != value)
                {

                    _NO_BucketQty_1 = value;

                    OnPropertyChanged("NO_BucketQty_1");

                }

            }
        }

        //2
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

        //3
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

        //4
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

        //5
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

        //6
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

        //7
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

        //8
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

        //9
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

        //10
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

        //11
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

        //12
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

        //13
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

        //14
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

        //15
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

        //16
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

        //17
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

        //18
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

        //19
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

        //20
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

        //21
        private string _NO_BucketQty_21 = "0";

        public string NO_BucketQty_21
        {

            get { return _NO_BucketQty_21; }

            set
            {

                if (_NO_BucketQty_21 != value)
                {

                    _NO_BucketQty_21 = value;

                    OnPropertyChanged("NO_BucketQty_21");

                }

            }
        }

        //22
        private string _NO_BucketQty_22 = "0";

        public string NO_BucketQty_22
        {

            get { return _NO_BucketQty_22; }

            set
            {

                if (_NO_BucketQty_22 != value)
                {

                    _NO_BucketQty_22 = value;

                    OnPropertyChanged("NO_BucketQty_22");

                }

            }
        }

        //23
        private string _NO_BucketQty_23 = "0";

        public string NO_BucketQty_23
        {

            get { return _NO_BucketQty_23; }

            set
            {

                if (_NO_BucketQty_23 != value)
                {

                    _NO_BucketQty_23 = value;

                    OnPropertyChanged("NO_BucketQty_23");

                }

            }
        }

        //24
        private string _NO_BucketQty_24 = "0";

        public string NO_BucketQty_24
        {

            get { return _NO_BucketQty_24; }

            set
            {

                if (_NO_BucketQty_24 != value)
                {

                    _NO_BucketQty_24 = value;

                    OnPropertyChanged("NO_BucketQty_24");

                }

            }
        }
        //1
        private decimal _NO_SetWeight_1 = 0;
        /// <summary>
        /// There is one target per pair: NO_SetWeight_1 serves channels 1 and 2, and
        /// NO_SetWeight_12 serves channels 23 and 24. It is set by the NO_Metering setters and is 0
        /// whenever there is no matching formula line.
        /// </summary>
        public decimal NO_SetWeight_1
        {

            get { return _NO_SetWeight_1; }

            set
            {

                // Restarting a pair with the same formula line gives the same target, for example
                // 1250 again, so no NO_SetWeight_1 notice is raised and only the metering flag is
                // announced.
                if (_NO_SetWeight_1 != value)
                {

                    _NO_SetWeight_1 = value;

                    OnPropertyChanged("NO_SetWeight_1");

                }

            }
        }

        //2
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

        //3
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

        //4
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

        //5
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

        //6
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

        //7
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

        //8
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

        //9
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

        //10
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

        //11
        private decimal _NO_SetWeight_11 = 0;
        public decimal NO_SetWeight_11
        {

            get { return _NO_SetWeight_11; }

            set
            {

                if (_NO_SetWeight_11 != value)
                {

                    _NO_SetWeight_11 = value;

                    OnPropertyChanged("NO_SetWeight_11");

                }

            }
        }

        //12
        private decimal _NO_SetWeight_12 = 0;
        public decimal NO_SetWeight_12
        {

            get { return _NO_SetWeight_12; }

            set
            {

                if (_NO_SetWeight_12 != value)
                {

                    _NO_SetWeight_12 = value;

                    OnPropertyChanged("NO_SetWeight_12");

                }

            }
        }


        //1
        private bool _Alarm_NO_1 = false;

        public bool Alarm_NO_1
        {

            get { return _Alarm_NO_1; }

            set
            {

                // Unlike Alarm_NO_2 to _12, this setter has no equality check, so every assignment
                // raises PropertyChanged, even with an unchanged value.
                _Alarm_NO_1 = value;

                OnPropertyChanged("Alarm_NO_1");

            }
        }

        //2
        private bool _Alarm_NO_2 = false;

        public bool Alarm_NO_2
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

        //3
        private bool _Alarm_NO_3 = false;

        public bool Alarm_NO_3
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

        //4
        private bool _Alarm_NO_4 = false;

        public bool Alarm_NO_4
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

        //5
        private bool _Alarm_NO_5 = false;

        public bool Alarm_NO_5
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

        //6
        private bool _Alarm_NO_6 = false;

        public bool Alarm_NO_6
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

        //7
        private bool _Alarm_NO_7 = false;

        public bool Alarm_NO_7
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

        //8
        private bool _Alarm_NO_8 = false;

        public bool Alarm_NO_8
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

        //9
        private bool _Alarm_NO_9 = false;

        public bool Alarm_NO_9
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

        //10
        private bool _Alarm_NO_10 = false;

        public bool Alarm_NO_10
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

        //11
        private bool _Alarm_NO_11 = false;

        public bool Alarm_NO_11
        {

            get { return _Alarm_NO_11; }

            set
            {

                if (_Alarm_NO_11 != value)
                {

                    _Alarm_NO_11 = value;

                    OnPropertyChanged("Alarm_NO_11");

                }

            }
        }

        //12
        private bool _Alarm_NO_12 = false;

        public bool Alarm_NO_12
        {

            get { return _Alarm_NO_12; }

            set
            {

                if (_Alarm_NO_12 != value)
                {

                    _Alarm_NO_12 = value;

                    OnPropertyChanged("Alarm_NO_12");

                }

            }
        }

        //1
        private int _AlarmNum_NO_1 = 0;

        public int AlarmNum_NO_1
        {

            get { return _AlarmNum_NO_1; }

            set
            {

                // Like Alarm_NO_1, this raises PropertyChanged on every assignment, with no
                // equality check.
                _AlarmNum_NO_1 = value;

                OnPropertyChanged("AlarmNum_NO_1");

            }
        }

        //2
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

        //3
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

        //4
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

        //5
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

        //6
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

        //7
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

        //8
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

        //9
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

        //10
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

        //11
        private int _AlarmNum_NO_11 = 0;

        public int AlarmNum_NO_11
        {

            get { return _AlarmNum_NO_11; }

            set
            {

                if (_AlarmNum_NO_11 != value)
                {

                    _AlarmNum_NO_11 = value;

                    OnPropertyChanged("AlarmNum_NO_11");

                }

            }
        }

        //12
        private int _AlarmNum_NO_12 = 0;

        public int AlarmNum_NO_12
        {

            get { return _AlarmNum_NO_12; }

            set
            {

                if (_AlarmNum_NO_12 != value)
                {

                    _AlarmNum_NO_12 = value;

                    OnPropertyChanged("AlarmNum_NO_12");

                }

            }
        }

        /// <summary>
        /// 读取称重信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpWeighing_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // One handler serves all 25 protocol objects, so the register key decides the channel,
            // not the sender. Any exception, from conversion or from WeighingComplete, is logged
            // as 实时信息 and ends processing of the remaining keys in that reply.
            try
            {
                // Replies are dropped unless AutoModel is set, so a weight read outside automatic
                // mode is not stored by this handler.
                if (!RealTimeValue_2412MS.AutoManualNotify.AutoModel)
                    return;
                // An empty reply does nothing.
                if (pointValue.Keys.Count > 0)
                {
                    // This is reused across keys; each case overwrites it before it is passed on.
                    decimal WeighingValue = 0;
                    // A reply holding both DD02300 and DD02302 runs WeighingComplete, and
                    // therefore UpdateQueue, once for each key.
                    foreach (string strkey in pointValue.Keys)
                    {
                        // Channel n uses ScaleIndex[(n - 1) / 2] and runs only when ScaleIndex has
                        // more entries than that index. For example, channel 24 uses
                        // ScaleIndex[11] and needs 12 entries. If there are fewer, that channel's
                        // weight is dropped.
                        switch (strkey)
                        {
                            // Registers step by 2 per channel: DD02300 is channel 1, DD02302 is
                            // channel 2, and so on up to DD02346 for channel 24. Keys not listed
                            // here pass through the switch with no effect.
                            case "DD02300":
                                // Channels 1 and 2 belong to ScaleIndex[0]. An empty ScaleIndex
                                // drops the weight instead of indexing out of range.
                                if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 0)
                                {
                                    int WeighingValue_Int = Function.GetIns().Convert16To10(pointValue[strkey]);
                                    // The integer from Convert16To10 is read in tenths, so 12345
                                    // becomes 1234.5. Going through int.ToString keeps the integer
                                    // exact before the division.
                                    WeighingValue = decimal.Parse(WeighingValue_Int.ToString()) / 10;
                                    // The sort number, slot and channel text must stay in step: 1,
                                    // ScaleIndex[0] and "NO.01". The slot is the value stored in
                                    // ScaleIndex, not a position counted from the end as in the
                                    // metering setters.
                                    WeighingComplete(1, OnLineManual.MicroScale_2412PCMS.ScaleIndex[0], "NO.01", WeighingValue);
                                }

                                break;
                            // The second register, 2300 + 2 × (2 − 1) = 2302, belongs to channel
                            // 2.
                            case "DD02302":
                                // Channel 2 shares ScaleIndex[0] with channel 1 and needs only 1
                                // entry.
                                if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 0)
                                {
                                    // Each case reads pointValue[strkey], the text for its own
                                    // key, so keys in one reply are converted independently.
                                    int WeighingValue_Int = Function.GetIns().Convert16To10(pointValue[strkey]);
                                    WeighingValue = decimal.Parse(WeighingValue_Int.ToString()) / 10;
                                    // Example: a raw 80 gives 8, which is stored on the NO.02 line
                                    // of model ScaleIndex[0] and recorded as 0.008.
                                    WeighingComplete(2, OnLineManual.MicroScale_2412PCMS.ScaleIndex[0], "NO.02", WeighingValue);
                                }
                                break;
                            // Channel 3's register is 2300 + 2 × 2 = 2304.
                            case "DD02304":
                                // Channels 3 and 4 use ScaleIndex[1] and need at least 2 entries.
                                if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 1)
                                {
                                    int WeighingValue_Int = Function.GetIns().Convert16To10(pointValue[strkey]);
                                    WeighingValue = decimal.Parse(WeighingValue_Int.ToString()) / 10;
                                    // Example: a raw 250 gives 25, which is stored for NO.03 and
                                    // recorded as 0.025.
                                    WeighingComplete(3, OnLineManual.MicroScale_2412PCMS.ScaleIndex[1], "NO.03", WeighingValue);
                                }
                                break;
                            // Channel 4's register is 2300 + 2 × 3 = 2306.
                            case "DD02306":
                                // Example: with a single ScaleIndex entry, this weight is dropped.
                                if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 1)
                                {
                                    int WeighingValue_Int = Function.GetIns().Convert16To10(pointValue[strkey]);
                                    WeighingValue = decimal.Parse(WeighingValue_Int.ToString()) / 10;
                                    // Sort number 4 and slot ScaleIndex[1]. If ScaleIndex[1] holds
                                    // 4 while only 3 models exist, WeighingComplete drops the
                                    // weight but still refreshes the queue.
                                    WeighingComplete(4, OnLineManual.MicroScale_2412PCMS.ScaleIndex[1], "NO.04", WeighingValue);
                                }
                                break;
                            // Channel 5's register is 2300 + 2 × 4 = 2308, the first for slot
                            // ScaleIndex[2].
                            case "DD02308":
                                // Needs 3 entries.
                                if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 2)
                                {
                                    int WeighingValue_Int = Function.GetIns().Convert16To10(pointValue[strkey]);
                                    WeighingValue = decimal.Parse(WeighingValue_Int.ToString()) / 10;
                                    // Example: a raw 1000 gives 100, recorded as 0.1.
                                    WeighingComplete(5, OnLineManual.MicroScale_2412PCMS.ScaleIndex[2], "NO.05", WeighingValue);
                                }
                                break;
                            // Channel 6's register is 2310, also for ScaleIndex[2].
                            case "DD02310":
                                if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 2)
                                {
                                    int WeighingValue_Int = Function.GetIns().Convert16To10(pointValue[strkey]);
                                    WeighingValue = decimal.Parse(WeighingValue_Int.ToString()) / 10;
                                    // Example: a raw 0 gives 0. When the NO.06 line exists, its
                                    // weight becomes 0 and a record of 0 is still written.
                                    WeighingComplete(6, OnLineManual.MicroScale_2412PCMS.ScaleIndex[2], "NO.06", WeighingValue);
                                }
                                break;
                            // Channel 7's register is 2312, for slot ScaleIndex[3].
                            case "DD02312":
                                // Needs 4 entries.
                                if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 3)
                                {
                                    int WeighingValue_Int = Function.GetIns().Convert16To10(pointValue[strkey]);
                                    WeighingValue = decimal.Parse(WeighingValue_Int.ToString()) / 10;
                                    // Example: a raw -30 gives -3, so a negative reading keeps its
                                    // sign through to the record, as -0.003.
                                    WeighingComplete(7, OnLineManual.MicroScale_2412PCMS.ScaleIndex[3], "NO.07", WeighingValue);
                                }
                                break;
                            // Channel 8's register is 2314.
                            case "DD02314":
                                if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 3)
                                {
                                    int WeighingValue_Int = Function.GetIns().Convert16To10(pointValue[strkey]);
                                    WeighingValue = decimal.Parse(WeighingValue_Int.ToString()) / 10;
                                    // Example: a raw 5 gives 0.5, recorded as 0.0005.
                                    WeighingComplete(8, OnLineManual.MicroScale_2412PCMS.ScaleIndex[3], "NO.08", WeighingValue);
                                }
                                break;
                            // Channel 9's register is 2316, for slot ScaleIndex[4].
                            case "DD02316":
                                // Needs 5 entries.
                                if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 4)
                                {
                                    int WeighingValue_Int = Function.GetIns().Convert16To10(pointValue[strkey]);
                                    WeighingValue = decimal.Parse(WeighingValue_Int.ToString()) / 10;
                                    // Example: a raw 4321 gives 432.1, recorded as 0.4321.
                                    WeighingComplete(9, OnLineManual.MicroScale_2412PCMS.ScaleIndex[4], "NO.09", WeighingValue);
                                }
                                break;
                            // Channel 10's register is 2318.
                            case "DD02318":
                                if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 4)
                                {
                                    int WeighingValue_Int = Function.GetIns().Convert16To10(pointValue[strkey]);
                                    WeighingValue = decimal.Parse(WeighingValue_Int.ToString()) / 10;
                                    // Example: a raw 20 gives 2, recorded as 0.002.
                                    WeighingComplete(10, OnLineManual.MicroScale_2412PCMS.ScaleIndex[4], "NO.10", WeighingValue);
                                }
                                break;
                            // Channel 11's register is 2320, for slot ScaleIndex[5].
                            case "DD02320":
                                // Needs 6 entries.
                                if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 5)
                                {
                                    int WeighingValue_Int = Function.GetIns().Convert16To10(pointValue[strkey]);
                                    WeighingValue = decimal.Parse(WeighingValue_Int.ToString()) / 10;
                                    // Example: a raw 99999 gives 9999.9, recorded as 9.9999.
                                    WeighingComplete(11, OnLineManual.MicroScale_2412PCMS.ScaleIndex[5], "NO.11", WeighingValue);
                                }
                                break;
                            // Channel 12's register is 2322.
                            case "DD02322":
                                if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 5)
                                {
                                    int WeighingValue_Int = Function.GetIns().Convert16To10(pointValue[strkey]);
                                    WeighingValue = decimal.Parse(WeighingValue_Int.ToString()) / 10;
                                    // Example: a raw 1 gives 0.1, the smallest step, recorded as
                                    // 0.0001.
                                    WeighingComplete(12, OnLineManual.MicroScale_2412PCMS.ScaleIndex[5], "NO.12", WeighingValue);
                                }
                                break;
                            // Channel 13's register is 2324, for slot ScaleIndex[6].
                            case "DD02324":
                                // Needs 7 entries.
                                if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 6)
                                {
                                    int WeighingValue_Int = Function.GetIns().Convert16To10(pointValue[strkey]);
                                    WeighingValue = decimal.Parse(WeighingValue_Int.ToString()) / 10;
                                    // Example: a raw 600 gives 60, recorded as 0.06.
                                    WeighingComplete(13, OnLineManual.MicroScale_2412PCMS.ScaleIndex[6], "NO.13", WeighingValue);
                                }
                                break;
                            // Channel 14's register is 2326.
                            case "DD02326":
                                if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 6)
                                {
                                    int WeighingValue_Int = Function.GetIns().Convert16To10(pointValue[strkey]);
                                    WeighingValue = decimal.Parse(WeighingValue_Int.ToString()) / 10;
                                    // Example: a raw 75 gives 7.5, recorded as 0.0075.
                                    WeighingComplete(14, OnLineManual.MicroScale_2412PCMS.ScaleIndex[6], "NO.14", WeighingValue);
                                }
                                break;
                            // Channel 15's register is 2328, for slot ScaleIndex[7].
                            case "DD02328":
                                // Needs 8 entries.
                                if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 7)
                                {
                                    int WeighingValue_Int = Function.GetIns().Convert16To10(pointValue[strkey]);
                                    WeighingValue = decimal.Parse(WeighingValue_Int.ToString()) / 10;
                                    // Example: a raw 3333 gives 333.3, recorded as 0.3333.
                                    WeighingComplete(15, OnLineManual.MicroScale_2412PCMS.ScaleIndex[7], "NO.15", WeighingValue);
                                }
                                break;
                            // Channel 16's register is 2330.
                            case "DD02330":
                                if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 7)
                                {
                                    int WeighingValue_Int = Function.GetIns().Convert16To10(pointValue[strkey]);
                                    WeighingValue = decimal.Parse(WeighingValue_Int.ToString()) / 10;
                                    // Example: a raw 40 gives 4, recorded as 0.004.
                                    WeighingComplete(16, OnLineManual.MicroScale_2412PCMS.ScaleIndex[7], "NO.16", WeighingValue);
                                }
                                break;
                            // Channel 17's register is 2332, for slot ScaleIndex[8].
                            case "DD02332":
                                // Needs 9 entries.
                                if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 8)
                                {
                                    int WeighingValue_Int = Function.GetIns().Convert16To10(pointValue[strkey]);
                                    WeighingValue = decimal.Parse(WeighingValue_Int.ToString()) / 10;
                                    // Example: a raw 128 gives 12.8, recorded as 0.0128.
                                    WeighingComplete(17, OnLineManual.MicroScale_2412PCMS.ScaleIndex[8], "NO.17", WeighingValue);
                                }
                                break;
                            // Channel 18's register is 2334.
                            case "DD02334":
                                if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 8)
                                {
                                    int WeighingValue_Int = Function.GetIns().Convert16To10(pointValue[strkey]);
                                    WeighingValue = decimal.Parse(WeighingValue_Int.ToString()) / 10;
                                    // Example: a raw 2000 gives 200, recorded as 0.2.
                                    WeighingComplete(18, OnLineManual.MicroScale_2412PCMS.ScaleIndex[8], "NO.18", WeighingValue);
                                }
                                break;
                            // Channel 19's register is 2336, for slot ScaleIndex[9].
                            case "DD02336":
                                // Needs 10 entries.
                                if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 9)
                                {
                                    int WeighingValue_Int = Function.GetIns().Convert16To10(pointValue[strkey]);
                                    WeighingValue = decimal.Parse(WeighingValue_Int.ToString()) / 10;
                                    // Example: a raw 7 gives 0.7, recorded as 0.0007.
                                    WeighingComplete(19, OnLineManual.MicroScale_2412PCMS.ScaleIndex[9], "NO.19", WeighingValue);
                                }
                                break;
                            // Channel 20's register is 2338.
                            case "DD02338":
                                if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 9)
                                {
                                    int WeighingValue_Int = Function.GetIns().Convert16To10(pointValue[strkey]);
                                    WeighingValue = decimal.Parse(WeighingValue_Int.ToString()) / 10;
                                    // Example: a raw 1500 gives 150, recorded as 0.15.
                                    WeighingComplete(20, OnLineManual.MicroScale_2412PCMS.ScaleIndex[9], "NO.20", WeighingValue);
                                }
                                break;
                            // Channel 21's register is 2340, for slot ScaleIndex[10].
                            case "DD02340":
                                // Needs 11 entries.
                                if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 10)
                                {
                                    int WeighingValue_Int = Function.GetIns().Convert16To10(pointValue[strkey]);
                                    WeighingValue = decimal.Parse(WeighingValue_Int.ToString()) / 10;
                                    // Example: a raw 64 gives 6.4, recorded as 0.0064.
                                    WeighingComplete(21, OnLineManual.MicroScale_2412PCMS.ScaleIndex[10], "NO.21", WeighingValue);
                                }
                                break;
                            // Channel 22's register is 2342.
                            case "DD02342":
                                if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 10)
                                {
                                    int WeighingValue_Int = Function.GetIns().Convert16To10(pointValue[strkey]);
                                    WeighingValue = decimal.Parse(WeighingValue_Int.ToString()) / 10;
                                    // Example: a raw 10 gives 1, recorded as 0.001.
                                    WeighingComplete(22, OnLineManual.MicroScale_2412PCMS.ScaleIndex[10], "NO.22", WeighingValue);
                                }
                                break;
                            // Channel 23's register is 2344, for slot ScaleIndex[11], the last
                            // slot this handler uses.
                            case "DD02344":
                                // Needs 12 entries.
                                if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 11)
                                {
                                    int WeighingValue_Int = Function.GetIns().Convert16To10(pointValue[strkey]);
                                    WeighingValue = decimal.Parse(WeighingValue_Int.ToString()) / 10;
                                    // Example: a raw 5000 gives 500, recorded as 0.5.
                                    WeighingComplete(23, OnLineManual.MicroScale_2412PCMS.ScaleIndex[11], "NO.23", WeighingValue);
                                }
                                break;
                            // Channel 24 is the last register. Like channel 23, it uses
                            // ScaleIndex[11].
                            case "DD02346":
                                // Needs 12 entries, the same as channel 23.
                                if (OnLineManual.MicroScale_2412PCMS.ScaleIndex.Count() > 11)
                                {
                                    int WeighingValue_Int = Function.GetIns().Convert16To10(pointValue[strkey]);
                                    WeighingValue = decimal.Parse(WeighingValue_Int.ToString()) / 10;
                                    // Example: a raw 123 gives 12.3, recorded as 0.0123.
                                    WeighingComplete(24, OnLineManual.MicroScale_2412PCMS.ScaleIndex[11], "NO.24", WeighingValue);
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the PLC reply is consumed even when
                // storing it failed.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.实时信息);
            }
        }

        /// <summary>
        /// 完成称重
        /// </summary>
        /// <param name="strChannelNo">通道号</param>
        /// <param name="WeighingValue">称量值</param>
        private void WeighingComplete(int ChannelNo_Sort, int indexScale, string strChannelNo, decimal WeighingValue)
        {
            // This stores a channel's weight on the model at indexScale. When that model already
            // has a formula line for the channel, it also writes a weighing record. UpdateQueue
            // runs on every path that does not throw, including when indexScale is out of range.
            try
            {
                #region 更新称重值
                // indexScale must be below the model count, or the weight is discarded.
                if (OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.Count > indexScale)
                {
                    // A model without a formula list gets an empty one, so the lookup and Add
                    // below always have a list.
                    if (OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels == null)
                    {
                        // The new list is stored on the model itself, so the next weight for this
                        // slot finds it.
                        OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels = new System.Collections.Generic.List<FormulaModel>();
                    }
                    // The lookup runs only for slots below the model count. A negative slot value
                    // also passes that test, but ElementAt throws on it, so the outer catch logs
                    // the error and UpdateQueue is skipped.
                    FormulaModel FormulaModel_Report = OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels.Where(w => w.ChannelNo == strChannelNo).FirstOrDefault();
                    // A channel with no formula line gets a new one holding only channel text,
                    // sort number and weight. No weighing record is written in this branch.
                    if (FormulaModel_Report == null)
                    {
                        // Example: a weight for "NO.05" arriving when the model has no NO.05 line
                        // adds a line with ChannelNo "NO.05", ChannelNo_Sort 5 and that weight.
                        // The next weight for NO.05 finds this line and writes a record whose
                        // MaterialNo is whatever the added line holds, since this code never sets
                        // it.
                        OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels.Add(new FormulaModel() { ChannelNo = strChannelNo, ChannelNo_Sort = ChannelNo_Sort, WeighingValue = WeighingValue });
                    }
                    else
                    {
                        // Every line with this channel text takes the weight, so duplicate lines
                        // stay equal. The record below uses the first match found above.
                        OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels.ForEach(wv =>
                        {
                            // Lines for other channels keep their weights.
                            if (wv.ChannelNo == strChannelNo)
                                wv.WeighingValue = WeighingValue;
                        });
                        // A failed record write is logged as 称重记录. It does not undo the in-memory
                        // update and does not stop the UpdateQueue call.
                        try
                        {
                            WeighingRecordModel weighingRecordModel = null;
                            // A new model is built for each weight, so nothing carries over from
                            // an earlier record.
                            weighingRecordModel = new WeighingRecordModel();
                            // Work order and batch are read from the model when the reply is
                            // handled, not when metering stopped. If CurrentBatch has changed in
                            // between, the record carries the newer batch.
                            weighingRecordModel.WorkOrderNo = OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(indexScale).WorkOrderNo;
                            // Batch is the model's CurrentBatch at this moment.
                            weighingRecordModel.Batch = OnLineManual.MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(indexScale).CurrentBatch;
                            // ChannelNo equals strChannelNo, because the line was found by that
                            // text; MaterialNo comes from the same line.
                            weighingRecordModel.ChannelNo = FormulaModel_Report.ChannelNo;
                            weighingRecordModel.MaterialNo = FormulaModel_Report.MaterialNo;
                            // The record stores the weight divided by 1000, the inverse of the
                            // ×1000 applied to SetValue for NO_SetWeight. A handler value of
                            // 1234.5 is recorded as 1.2345.
                            weighingRecordModel.WeighingValue = WeighingValue / 1000;
                            // Runs once per weight received, so two replies for the same channel
                            // write two records.
                            bWeighingRecord.AddRealTimeWeighingRecord(weighingRecordModel);
                        }
                        catch (Exception ex)
                        {
                            // Logged under 称重记录, separately from the real-time errors.
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.称重记录);
                        }
                    }
                }
                #endregion
                // Reached whether or not a weight was stored, so the queue is refreshed after
                // every reply that gets this far.
                OnLineManual.MicroScale_2412PCMS.UpdateQueue();
            }
            catch (Exception ex)
            {
                // Errors outside the record write, including from UpdateQueue, are logged as 实时信息
                // and not rethrown.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.实时信息);
            }
        }
        //纠正条形码
        private string _CorrectBarcode = "";

        /// <summary>
        /// The barcode is compared as plain text, and an empty string is the starting value.
        /// </summary>
        public string CorrectBarcode
        {

            get { return _CorrectBarcode; }

            set
            {

                // String comparison here is ordinal and case-sensitive, so "ab12" and "AB12" each
                // count as a change; null also differs from the starting empty string.
                if (_CorrectBarcode != value)
                {

                    _CorrectBarcode = value;

                    OnPropertyChanged("CorrectBarcode");

                }

            }
        }
    }
}
