/*
 * Keeps the display and control state of a 24-channel weighing station and connects it to the
 * controller and to MicroScale_2412's static scheduling queue. The constructor looks up the
 * station's device service and gives each channel its own reader, and every reader reports to one
 * reply handler. Turning a channel's metering flag on copies a recipe target into a target slot
 * that two channels share. Turning it off asks the controller for that channel's weight. In auto
 * mode, replies are decoded by register key, scaled, stored in the matching queue job and
 * recorded, and then the queue is refreshed. The remaining properties hold values and raise
 * PropertyChanged when those values are assigned.
 */
using AutoScale.BLL.Forms;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Business.StationUI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DeviceService;


namespace AutoScale.Business.PropertyUI
{
    /// <summary>
    /// View model for the 24-channel scale of station MMicroScale2412. Per-channel properties come
    /// in sets of 24, while target weights, alarm flags and alarm counts have 12 slots each.
    /// Readings received from the controller are written into the static scheduling queue of
    /// MicroScale_2412.
    /// </summary>
    public class RealTimeWeighingNotify_2412 : INotifyPropertyChanged
    {
        #region FatekProtocol
        /// <summary>
        /// Created at field initialisation, unlike the channel readers, which stay null until the
        /// constructor finds the device service.
        /// </summary>
        FatekProtocol FpWeighing = new FatekProtocol();
        /// <summary>
        /// Reader for channel 1. It is null here and is created by the constructor once the device
        /// service is found. NO_Metering_1 calls it only after GetWeighingDevice returns a device,
        /// and that needs a non-null deviceService, so the null state is not reached through that
        /// path.
        /// </summary>
        FatekProtocol FpWeighing_1 = null;
        /// <summary>
        /// Reader for channel 2. NO_Metering_2 uses it to request one item when metering turns off,
        /// and its reply goes to the shared handler like every other reader's.
        /// </summary>
        FatekProtocol FpWeighing_2 = null;
        /// <summary>
        /// Reader for channel 3, the first channel of target pair 2. NO_Metering_3 sends its
        /// switch-off read through it.
        /// </summary>
        FatekProtocol FpWeighing_3 = null;
        /// <summary>
        /// Reader for channel 4. All readers share one handler, so a reply coming through this
        /// reader is decoded by its register key and not by which field sent it.
        /// </summary>
        FatekProtocol FpWeighing_4 = null;
        /// <summary>
        /// Reader for channel 5. NO_Metering_5 sends its switch-off read through it for device
        /// Title "05".
        /// </summary>
        FatekProtocol FpWeighing_5 = null;
        /// <summary>
        /// Reader for channel 6, the second channel of pair 3. NO_Metering_6 uses it.
        /// </summary>
        FatekProtocol FpWeighing_6 = null;
        /// <summary>
        /// Reader for channel 7. NO_Metering_7 calls it with CommandCode.LD and an item count of 1.
        /// </summary>
        FatekProtocol FpWeighing_7 = null;
        /// <summary>
        /// Reader for channel 8, which shares NO_SetWeight_4 with channel 7. Its read is sent when
        /// NO_Metering_8 turns off.
        /// </summary>
        FatekProtocol FpWeighing_8 = null;
        /// <summary>
        /// Reader for channel 9. NO_Metering_9 uses it with device Title "09".
        /// </summary>
        FatekProtocol FpWeighing_9 = null;
        /// <summary>
        /// Reader for channel 10. NO_Metering_10 uses it with device Title "10".
        /// </summary>
        FatekProtocol FpWeighing_10 = null;
        /// <summary>
        /// Reader for channel 11, the first channel of pair 6. NO_Metering_11 uses it.
        /// </summary>
        FatekProtocol FpWeighing_11 = null;
        /// <summary>
        /// Reader for channel 12. NO_Metering_12 uses it, and like the others it stays null when
        /// the station has no configured device service.
        /// </summary>
        FatekProtocol FpWeighing_12 = null;
        /// <summary>
        /// Reader for channel 13, the first channel of the second dozen. NO_Metering_13 uses it
        /// with device Title "13".
        /// </summary>
        FatekProtocol FpWeighing_13 = null;
        /// <summary>
        /// Reader for channel 14. NO_Metering_14 uses it.
        /// </summary>
        FatekProtocol FpWeighing_14 = null;
        /// <summary>
        /// Reader for channel 15. NO_Metering_15 uses it for a single-item switch-off read.
        /// </summary>
        FatekProtocol FpWeighing_15 = null;
        /// <summary>
        /// Reader for channel 16. NO_Metering_16 uses it.
        /// </summary>
        FatekProtocol FpWeighing_16 = null;
        /// <summary>
        /// Reader for channel 17. NO_Metering_17 uses it with device Title "17".
        /// </summary>
        FatekProtocol FpWeighing_17 = null;
        /// <summary>
        /// Reader for channel 18. NO_Metering_18 uses it.
        /// </summary>
        FatekProtocol FpWeighing_18 = null;
        /// <summary>
        /// Reader for channel 19, the first channel of pair 10. NO_Metering_19 uses it.
        /// </summary>
        FatekProtocol FpWeighing_19 = null;
        /// <summary>
        /// Reader for channel 20. NO_Metering_20 uses it.
        /// </summary>
        FatekProtocol FpWeighing_20 = null;
        /// <summary>
        /// Reader for channel 21. NO_Metering_21 uses it with device Title "21".
        /// </summary>
        FatekProtocol FpWeighing_21 = null;
        /// <summary>
        /// Reader for channel 22. NO_Metering_22 uses it.
        /// </summary>
        FatekProtocol FpWeighing_22 = null;
        /// <summary>
        /// Reader for channel 23, the first channel of pair 12. NO_Metering_23 uses it.
        /// </summary>
        FatekProtocol FpWeighing_23 = null;
        /// <summary>
        /// Reader for channel 24, the last one. NO_Metering_24 uses it, and the handler decodes
        /// channel 24 from key DD02346, whichever reader delivers that key.
        /// </summary>
        FatekProtocol FpWeighing_24 = null;
        #endregion

        /// <summary>
        /// Fully qualified because DeviceService also names an imported namespace.
        /// </summary>
        AutoScale.Business.Common.SystemClass.DeviceService deviceService;
        /// <summary>
        /// The constructor assigns this again before the lookup, so setting it later does not
        /// change which device service is used.
        /// </summary>
        public string StationName = "MMicroScale2412";
        /// <summary>
        /// Writes weighing records from WeighingComplete. The constructor creates it before the
        /// device lookup, so it is set on every instance even when the lookup fails.
        /// </summary>
        B_WeighingRecord bWeighingRecord = null;

        /// <summary>
        /// Looks up the device service by StationName, then creates one reader per channel, all
        /// reporting to the same handler.
        /// </summary>
        public RealTimeWeighingNotify_2412()
        {
            // The lookup two lines below filters on StationName, so the name is set before that
            // query runs.
            StationName = "MMicroScale2412";
            // Created ahead of the early return, so WeighingComplete's call to
            // AddRealTimeWeighingRecord never meets a null writer on this instance.
            bWeighingRecord = new B_WeighingRecord();
            // The first entry named MMicroScale2412 wins, and the result is null if there is none.
            deviceService = LoadDeviceXml.listDeviceServices.Where(N => N.Name == StationName).FirstOrDefault();
            // Without a matching entry, the channel readers stay null and no handler is attached,
            // FpWeighing included.
            if (deviceService == null) return;

            // Reader creation starts only past the null check. Every reader created below
            // therefore works with the same non-null deviceService, which supplies the IP, port
            // and station number for its reads.
            FpWeighing_1 = new FatekProtocol();
            // Each channel gets its own reader, and all 25 readers share one handler that tells
            // channels apart by register key.
            FpWeighing_1.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            // Channel 2 reader. Each channel is created and then subscribed before this class can
            // send any read, so no reply to this class's own requests arrives without a listener.
            FpWeighing_2 = new FatekProtocol();
            // Uses the same handler method as channel 1, so a change to reply decoding affects
            // every reader at once.
            FpWeighing_2.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            FpWeighing_3 = new FatekProtocol();
            FpWeighing_3.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            FpWeighing_4 = new FatekProtocol();
            FpWeighing_4.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            FpWeighing_5 = new FatekProtocol();
            FpWeighing_5.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            FpWeighing_6 = new FatekProtocol();
            FpWeighing_6.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            FpWeighing_7 = new FatekProtocol();
            FpWeighing_7.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            FpWeighing_8 = new FatekProtocol();
            FpWeighing_8.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            FpWeighing_9 = new FatekProtocol();
            FpWeighing_9.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            FpWeighing_10 = new FatekProtocol();
            FpWeighing_10.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            FpWeighing_11 = new FatekProtocol();
            FpWeighing_11.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            FpWeighing_12 = new FatekProtocol();
            FpWeighing_12.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            // Channel 13 reader. It starts pairs 7 to 12, which the handler sends to ScaleIndex[6]
            // through ScaleIndex[11].
            FpWeighing_13 = new FatekProtocol();
            FpWeighing_13.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            FpWeighing_14 = new FatekProtocol();
            FpWeighing_14.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            FpWeighing_15 = new FatekProtocol();
            FpWeighing_15.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            FpWeighing_16 = new FatekProtocol();
            FpWeighing_16.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            FpWeighing_17 = new FatekProtocol();
            FpWeighing_17.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            FpWeighing_18 = new FatekProtocol();
            FpWeighing_18.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            FpWeighing_19 = new FatekProtocol();
            FpWeighing_19.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            FpWeighing_20 = new FatekProtocol();
            FpWeighing_20.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            FpWeighing_21 = new FatekProtocol();
            FpWeighing_21.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            FpWeighing_22 = new FatekProtocol();
            FpWeighing_22.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            FpWeighing_23 = new FatekProtocol();
            FpWeighing_23.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
            // Channel 24 reader, the last of the per-channel set.
            FpWeighing_24 = new FatekProtocol();
            // After this line all 24 channel readers are subscribed. The shared reader is
            // subscribed after them.
            FpWeighing_24.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);

            // The shared reader feeds the same handler, so its replies are decoded by the same key
            // table.
            FpWeighing.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpWeighing_ReadSeriesDataComplete);
        }

        /// <summary>
        /// Finds the device with the given title in the "GetWeighing" group, or null when the
        /// service or the group is missing.
        /// </summary>
        private Device GetWeighingDevice(string title)
        {
            // Checked first because the constructor leaves deviceService null when no entry
            // matches, and listGroups cannot be read through a null reference.
            if (this.deviceService == null)
                return null;
            // Group names are compared with ==, which is exact and case-sensitive, and the first
            // group named GetWeighing is used.
            var group = this.deviceService.listGroups.Where(g => g.Name == "GetWeighing").FirstOrDefault();
            // A device service without that group gives null here, and the metering setters then
            // send no read.
            if (group == null)
                return null;
            // Callers pass two-digit titles from "01" to "24". A device configured with Title "1"
            // would not match "01", and null would come back.
            return group.listDevices.Where(t => t.Title == title).FirstOrDefault();
        }

        /// <summary>
        /// Raised through OnPropertyChanged with the property name as text, so bindings on channel
        /// values, targets, flags and counts can refresh.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Nothing is raised while no listener is attached.
        /// </summary>
        void OnPropertyChanged(string propertyName)
        {
            // Checked because invoking a delegate with no subscribers would throw a
            // NullReferenceException.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Notifies only when the value changes, so repeated equal values cause no binding refresh.
        /// </summary>
        decimal _NO_1 = 0;
        /// <summary>
        /// Display value 1 of the twelve NO_ values. It stores any decimal it is given and raises
        /// NO_1 when the value changes.
        /// </summary>
        public decimal NO_1
        {
            set
            {
                // Decimal equality compares numeric value, so assigning 2.50 while 2.5 is held
                // counts as no change. Nothing is raised, and the field keeps 2.5 with its
                // original scale.
                if (_NO_1 != value)
                {
                    // Stored before the event, so a listener that reads NO_1 inside its handler
                    // sees the new value.
                    _NO_1 = value;
                    // The text must match the property name exactly. A misspelling would leave
                    // bindings on NO_1 stale without any error.
                    OnPropertyChanged("NO_1");
                }
            }
            get
            {
                return _NO_1;
            }
        }

        /// <summary>
        /// Starts at 0, so a first assignment of 0 raises nothing, and a binding shows 0 from its
        /// initial read.
        /// </summary>
        decimal _NO_2 = 0;
        /// <summary>
        /// Display value 2, with the same change-only rule as NO_1.
        /// </summary>
        public decimal NO_2
        {
            set
            {
                // No range is enforced, so a negative value is stored and raised like any other.
                if (_NO_2 != value)
                {
                    _NO_2 = value;
                    // Raised once per distinct value: assigning 5, 5, then 6 raises two events.
                    OnPropertyChanged("NO_2");
                }
            }
            get
            {
                return _NO_2;
            }
        }

        decimal _NO_3 = 0;
        /// <summary>
        /// Display value 3. It has no link to the metering flags or the target slots.
        /// </summary>
        public decimal NO_3
        {
            set
            {
                // Assigning 7.0 while 7 is held counts as equal and raises nothing.
                if (_NO_3 != value)
                {
                    _NO_3 = value;
                    OnPropertyChanged("NO_3");
                }
            }
            get
            {
                return _NO_3;
            }
        }

        decimal _NO_4 = 0;
        /// <summary>
        /// Display value 4, stored as assigned and raised on change.
        /// </summary>
        public decimal NO_4
        {
            set
            {
                if (_NO_4 != value)
                {
                    _NO_4 = value;
                    OnPropertyChanged("NO_4");
                }
            }
            get
            {
                return _NO_4;
            }
        }

        decimal _NO_5 = 0;
        /// <summary>
        /// Display value 5, with the same pattern as the others.
        /// </summary>
        public decimal NO_5
        {
            set
            {
                if (_NO_5 != value)
                {
                    _NO_5 = value;
                    OnPropertyChanged("NO_5");
                }
            }
            get
            {
                return _NO_5;
            }
        }

        decimal _NO_6 = 0;
        /// <summary>
        /// Display value 6. It starts at 0 like all twelve.
        /// </summary>
        public decimal NO_6
        {
            set
            {
                if (_NO_6 != value)
                {
                    _NO_6 = value;
                    OnPropertyChanged("NO_6");
                }
            }
            get
            {
                return _NO_6;
            }
        }

        decimal _NO_7 = 0;
        /// <summary>
        /// Display value 7. Only the comparison decides whether an event is raised.
        /// </summary>
        public decimal NO_7
        {
            set
            {
                if (_NO_7 != value)
                {
                    _NO_7 = value;
                    OnPropertyChanged("NO_7");
                }
            }
            get
            {
                return _NO_7;
            }
        }

        decimal _NO_8 = 0;
        /// <summary>
        /// Display value 8.
        /// </summary>
        public decimal NO_8
        {
            set
            {
                if (_NO_8 != value)
                {
                    _NO_8 = value;
                    OnPropertyChanged("NO_8");
                }
            }
            get
            {
                return _NO_8;
            }
        }

        decimal _NO_9 = 0;
        /// <summary>
        /// Display value 9.
        /// </summary>
        public decimal NO_9
        {
            set
            {
                if (_NO_9 != value)
                {
                    _NO_9 = value;
                    OnPropertyChanged("NO_9");
                }
            }
            get
            {
                return _NO_9;
            }
        }

        decimal _NO_10 = 0;
        /// <summary>
        /// Display value 10. It is stored exactly as given, with no scaling by 10 or 1000.
        /// </summary>
        public decimal NO_10
        {
            set
            {
                if (_NO_10 != value)
                {
                    _NO_10 = value;
                    OnPropertyChanged("NO_10");
                }
            }
            get
            {
                return _NO_10;
            }
        }

        decimal _NO_11 = 0;
        /// <summary>
        /// Display value 11.
        /// </summary>
        public decimal NO_11
        {
            set
            {
                if (_NO_11 != value)
                {
                    _NO_11 = value;
                    OnPropertyChanged("NO_11");
                }
            }
            get
            {
                return _NO_11;
            }
        }

        decimal _NO_12 = 0;
        /// <summary>
        /// Display value 12, the last of the NO_ values. Their count matches the twelve target
        /// slots, not the 24 channels.
        /// </summary>
        public decimal NO_12
        {
            set
            {
                if (_NO_12 != value)
                {
                    _NO_12 = value;
                    OnPropertyChanged("NO_12");
                }
            }
            get
            {
                return _NO_12;
            }
        }

        bool _NO_Metering_1 = false;
        /// <summary>
        /// Switching on loads channel 1's target from the scheduled recipe into NO_SetWeight_1.
        /// Switching off requests a fresh weight read and clears the target. Only a real change
        /// does either, so repeated equal assignments send no extra read.
        /// </summary>
        public bool NO_Metering_1
        {
            // Runs on whatever thread assigns the property. The read request and the target update
            // are both issued before the setter returns.
            set
            {
                // The flag starts as false, so a first false assignment after construction does
                // nothing: no read is sent, and NO_SetWeight_1 keeps its value.
                if (_NO_Metering_1 != value)
                {
                    // The flag is stored before the target changes, so a listener on
                    // NO_SetWeight_1 that reads NO_Metering_1 already sees the new state, even
                    // though NO_Metering_1's own event fires later.
                    _NO_Metering_1 = value;
                    // True takes the recipe branch and false takes the read branch. Both end by
                    // assigning NO_SetWeight_1, so slot 1 is written on every real change of this
                    // flag.
                    if (value)
                    {
                        // At least one ScaleIndex entry is needed; otherwise the target is 0.
                        if (MicroScale_2412.ScaleIndex.Count() > 0)
                        {                         
                            // Channel pair 1 uses queue position ScaleIndex.Count() - 1, counted
                            // from the end of ScaleIndex, and this check keeps that position
                            // inside the queue. With 3 ScaleIndex entries the queue needs at least
                            // 3 items and position 2 is read. With only 2 items the target falls
                            // to 0.
                            if (MicroScale_2412.qScaleSchedulingModels.Count >= MicroScale_2412.ScaleIndex.Count())
                            {
                                // The recipe line is matched on the channel text "NO.01", and the
                                // first match wins.
                                var formulaModel = MicroScale_2412.qScaleSchedulingModels.ElementAt(MicroScale_2412.ScaleIndex.Count() - 1).listFormulaModels.
                                    Where(w => w.ChannelNo == "NO.01").FirstOrDefault();
                                // A queue item at the right position may still lack a "NO.01"
                                // line, for example when its recipe covers other channels only. A
                                // SetValue of 0.75 on the matched line gives a target of 750.
                                if (formulaModel != null)
                                {
                                    // The target is shown at 1000 times the recipe SetValue, so
                                    // 1.25 becomes 1250. The value passes through text and double
                                    // on its way to decimal.
                                    NO_SetWeight_1 = decimal.Parse(double.Parse((formulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    // With no recipe line for this channel, the target is 0.
                                    NO_SetWeight_1 = 0;
                                }
                            }
                            else
                            {
                                // Reached when the queue is shorter than ScaleIndex. With 4
                                // ScaleIndex entries and 3 queued jobs, position 3 would be past
                                // the end, so the target is zeroed and ElementAt is not called.
                                NO_SetWeight_1 = 0;
                            }
                        }
                        else
                        {
                            // Reached when ScaleIndex is empty. ScaleIndex.Count() - 1 would then
                            // be -1, so the target is zeroed and the queue is not touched.
                            NO_SetWeight_1 = 0;
                        }
                    }
                    else
                    {
                        // The device is picked by Title "01" inside the group named "GetWeighing".
                        // If no such device exists, no read is sent, but the target is still
                        // cleared.
                        var device = GetWeighingDevice("01");
                        // The device supplies IO_Address, the start register of the read. It comes
                        // from the configuration loaded into deviceService, not from this class.
                        if (device != null)
                        {
                            // Reads one item from the device's address with CommandCode.LD, and
                            // the reply arrives in FpWeighing_ReadSeriesDataComplete. Port is held
                            // as text, so int.Parse throws on a non-numeric value.
                            FpWeighing_1.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.LD, device.IO_Address, 1);
                        }

                        // The target is cleared after the read is requested, whether or not a
                        // device was found.
                        NO_SetWeight_1 = 0;
                    }

                    // This fires after the target update, so NO_SetWeight_1 has already notified
                    // by then.
                    OnPropertyChanged("NO_Metering_1");
                }
            }
            // Returns the last assigned flag. It is not refreshed from the controller.
            get
            {
                return _NO_Metering_1;
            }
        }

        bool _NO_Metering_2 = false;
        /// <summary>
        /// Channel 2 shares NO_SetWeight_1 and the queue position with channel 1, so whichever of
        /// the two changes last sets the target. It reads through FpWeighing_2 and device Title
        /// "02", and matches recipe line "NO.02".
        /// </summary>
        public bool NO_Metering_2
        {
            set
            {
                // This compares against channel 2's own flag, not channel 1's, so both flags can
                // be true at once while still sharing one target slot.
                if (_NO_Metering_2 != value)
                {
                    // Stored first, as in NO_Metering_1, so listeners on NO_SetWeight_1 see this
                    // flag already updated.
                    _NO_Metering_2 = value;
                    // Turning channel 2 on overwrites NO_SetWeight_1 even when channel 1 is on and
                    // has already loaded its own target there.
                    if (value)
                    {
                        // Same guard as channel 1: when ScaleIndex is empty, the target becomes 0.
                        if (MicroScale_2412.ScaleIndex.Count() > 0)
                        {
                            // With 2 ScaleIndex entries the queue needs at least 2 items and
                            // position 1 is read, the same queue item channel 1 would read.
                            if (MicroScale_2412.qScaleSchedulingModels.Count >= MicroScale_2412.ScaleIndex.Count())
                            {
                                // Looks for recipe line "NO.02", so channels 1 and 2 read
                                // different lines of the same queue item.
                                var formulaModel = MicroScale_2412.qScaleSchedulingModels.ElementAt(MicroScale_2412.ScaleIndex.Count() - 1).listFormulaModels.
                                    Where(w => w.ChannelNo == "NO.02").FirstOrDefault();
                                if (formulaModel != null)
                                {
                                    // A SetValue of 0.4 becomes 400. A SetValue of 0 also sets the
                                    // slot to 0, which looks the same as having no line.
                                    NO_SetWeight_1 = decimal.Parse(double.Parse((formulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    // With no "NO.02" line, channel 1's target in the shared slot
                                    // is replaced by 0.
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
                        // Title "02" selects channel 2's device in the GetWeighing group.
                        var device = GetWeighingDevice("02");
                        if (device != null)
                        {
                            // The read goes through FpWeighing_2, not FpWeighing_1, so each
                            // channel uses its own reader even though replies share one handler.
                            FpWeighing_2.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.LD, device.IO_Address, 1);
                        }

                        // Zeroes the shared slot even while channel 1 is still metering, so
                        // turning channel 2 off also clears the target shown for channel 1.
                        NO_SetWeight_1 = 0;
                    }

                    // Raised after NO_SetWeight_1's event, so listeners see the target change
                    // before the flag change.
                    OnPropertyChanged("NO_Metering_2");
                }
            }
            get
            {
                return _NO_Metering_2;
            }
        }

        bool _NO_Metering_3 = false;
        /// <summary>
        /// Pair 2: channels 3 and 4 share NO_SetWeight_2 and queue position ScaleIndex.Count() - 2,
        /// which needs more than one ScaleIndex entry. Switching off reads through FpWeighing_3 and
        /// device Title "03".
        /// </summary>
        public bool NO_Metering_3
        {
            set
            {
                // The flag starts false, so only a change to true loads the target, and only a
                // change back to false sends a read.
                if (_NO_Metering_3 != value)
                {
                    _NO_Metering_3 = value;
                    // True loads pair 2's target from the queue, and false requests a reading for
                    // channel 3.
                    if (value)
                    {
                        // Count() > 1 makes sure position ScaleIndex.Count() - 2 is 0 or more.
                        // With one ScaleIndex entry, the target is 0.
                        if (MicroScale_2412.ScaleIndex.Count() > 1)
                        {
                            // With 4 ScaleIndex entries, position 2 is read and the queue needs at
                            // least 3 items. A shorter queue gives target 0.
                            if (MicroScale_2412.qScaleSchedulingModels.Count >= MicroScale_2412.ScaleIndex.Count() - 1)
                            {
                                // Reads recipe line "NO.03" from the queue item one place nearer
                                // the front than the item pair 1 uses.
                                var formulaModel = MicroScale_2412.qScaleSchedulingModels.ElementAt(MicroScale_2412.ScaleIndex.Count() - 2).listFormulaModels.
                                    Where(w => w.ChannelNo == "NO.03").FirstOrDefault();
                                if (formulaModel != null)
                                {
                                    // The same times-1000 conversion as pair 1, so a SetValue of 2
                                    // gives 2000.
                                    NO_SetWeight_2 = decimal.Parse(double.Parse((formulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_2 = 0;
                                }
                            }
                            else
                            {
                                // Reached when the queue has fewer items than position + 1. With 3
                                // ScaleIndex entries, position 1 needs 2 items, so a queue of 1
                                // lands here.
                                NO_SetWeight_2 = 0;
                            }
                        }
                        else
                        {
                            // Reached with zero or one ScaleIndex entries.
                            NO_SetWeight_2 = 0;
                        }
                    }
                    else
                    {
                        // Picks channel 3's device by Title "03".
                        var device = GetWeighingDevice("03");
                        if (device != null)
                        {
                            // One item is read from the device's IO_Address, and the reply is
                            // handled only if it carries a key the handler knows, such as DD02304
                            // for channel 3.
                            FpWeighing_3.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.LD, device.IO_Address, 1);
                        }

                        // Clears NO_SetWeight_2, which also holds channel 4's target.
                        NO_SetWeight_2 = 0;
                    }

                    OnPropertyChanged("NO_Metering_3");
                }
            }
            get
            {
                return _NO_Metering_3;
            }
        }

        bool _NO_Metering_4 = false;
        /// <summary>
        /// Second channel of pair 2: same target slot and queue position as channel 3, so the last
        /// of the two to change wins. It reads through FpWeighing_4 and device Title "04".
        /// </summary>
        public bool NO_Metering_4
        {
            set
            {
                // Compared with channel 4's own flag, so it does not matter whether channel 3 is
                // metering.
                if (_NO_Metering_4 != value)
                {
                    _NO_Metering_4 = value;
                    // True loads from the queue item pair 2 uses, and false requests channel 4's
                    // reading.
                    if (value)
                    {
                        // Needs at least two ScaleIndex entries. With exactly 2, position 0 is
                        // read and one queue item is enough.
                        if (MicroScale_2412.ScaleIndex.Count() > 1)
                        {

                            // The queue count check keeps ElementAt inside the queue. With 5
                            // ScaleIndex entries, position 3 needs at least 4 items.
                            if (MicroScale_2412.qScaleSchedulingModels.Count >= MicroScale_2412.ScaleIndex.Count() - 1)
                            {
                                // Matches recipe line "NO.04" in the queue item at position
                                // ScaleIndex.Count() - 2.
                                var formulaModel = MicroScale_2412.qScaleSchedulingModels.ElementAt(MicroScale_2412.ScaleIndex.Count() - 2).listFormulaModels.
                                    Where(w => w.ChannelNo == "NO.04").FirstOrDefault();
                                if (formulaModel != null)
                                {
                                    // Overwrites whatever channel 3 last put into NO_SetWeight_2.
                                    NO_SetWeight_2 = decimal.Parse(double.Parse((formulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    // With no "NO.04" line, the slot is set to 0 even if channel 3
                                    // loaded a non-zero target.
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
                            NO_SetWeight_2 = 0;
                        }
                    }
                    else
                    {
                        // Picks channel 4's device by Title "04".
                        var device = GetWeighingDevice("04");
                        if (device != null)
                        {
                            // Port is parsed on every call, and a non-numeric Port throws inside
                            // this setter after the flag is already stored.
                            FpWeighing_4.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.LD, device.IO_Address, 1);
                        }

                        // Clears the slot whether or not the read was sent.
                        NO_SetWeight_2 = 0;
                    }

                    // The flag event comes last, as in every metering setter.
                    OnPropertyChanged("NO_Metering_4");
                }
            }
            get
            {
                return _NO_Metering_4;
            }
        }

        bool _NO_Metering_5 = false;
        /// <summary>
        /// Pair 3: channels 5 and 6 share NO_SetWeight_3 and queue position ScaleIndex.Count() - 3,
        /// which needs more than two ScaleIndex entries.
        /// </summary>
        public bool NO_Metering_5
        {
            set
            {
                // Starts false like every metering flag, so a false assignment before any true one
                // does nothing.
                if (_NO_Metering_5 != value)
                {
                    _NO_Metering_5 = value;
                    // True loads pair 3's target, and false requests channel 5's reading.
                    if (value)
                    {
                        // Count() > 2 keeps position ScaleIndex.Count() - 3 at 0 or more. With
                        // exactly 3 entries, position 0 is read.
                        if (MicroScale_2412.ScaleIndex.Count() > 2)
                        {

                            // With 6 ScaleIndex entries, position 3 is read and the queue needs at
                            // least 4 items.
                            if (MicroScale_2412.qScaleSchedulingModels.Count >= MicroScale_2412.ScaleIndex.Count() - 2)
                            {
                                // Reads recipe line "NO.05". With 3 ScaleIndex entries this is the
                                // queue's first item, and with 5 entries it is the third.
                                var formulaModel = MicroScale_2412.qScaleSchedulingModels.ElementAt(MicroScale_2412.ScaleIndex.Count() - 3).listFormulaModels.
                                    Where(w => w.ChannelNo == "NO.05").FirstOrDefault();
                                if (formulaModel != null)
                                {
                                    // A SetValue of 1.5 becomes 1500 in NO_SetWeight_3.
                                    NO_SetWeight_3 = decimal.Parse(double.Parse((formulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_3 = 0;
                                }
                            }
                            else
                            {
                                // With 5 ScaleIndex entries and 2 queued jobs, position 2 would be
                                // out of range, so the target is zeroed.
                                NO_SetWeight_3 = 0;
                            }
                        }
                        else
                        {
                            // Reached with two or fewer ScaleIndex entries.
                            NO_SetWeight_3 = 0;
                        }
                    }
                    else
                    {
                        // Picks channel 5's device by Title "05".
                        var device = GetWeighingDevice("05");
                        if (device != null)
                        {
                            // The reply for channel 5 is keyed DD02308 and, in auto mode, goes to
                            // the job at ScaleIndex[2].
                            FpWeighing_5.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.LD, device.IO_Address, 1);
                        }

                        // Clears NO_SetWeight_3, the slot shared with channel 6.
                        NO_SetWeight_3 = 0;
                    }

                    OnPropertyChanged("NO_Metering_5");
                }
            }
            get
            {
                return _NO_Metering_5;
            }
        }

        bool _NO_Metering_6 = false;
        /// <summary>
        /// Second channel of pair 3: same slot and position as channel 5. It reads through
        /// FpWeighing_6 and device Title "06".
        /// </summary>
        public bool NO_Metering_6
        {
            set
            {
                // Compared with channel 6's own flag, so channel 6 can load or clear pair 3's slot
                // independently of channel 5.
                if (_NO_Metering_6 != value)
                {
                    _NO_Metering_6 = value;
                    // True loads from the same queue item as channel 5, and false requests channel
                    // 6's reading.
                    if (value)
                    {
                        // Needs more than two ScaleIndex entries, as for channel 5.
                        if (MicroScale_2412.ScaleIndex.Count() > 2)
                        {
                            // With 4 ScaleIndex entries, position 1 needs at least 2 queued items.
                            if (MicroScale_2412.qScaleSchedulingModels.Count >= MicroScale_2412.ScaleIndex.Count() - 2)
                            {
                                // Matches recipe line "NO.06" in the same queue item channel 5
                                // uses.
                                var formulaModel = MicroScale_2412.qScaleSchedulingModels.ElementAt(MicroScale_2412.ScaleIndex.Count() - 3).listFormulaModels.
                                    Where(w => w.ChannelNo == "NO.06").FirstOrDefault();
                                if (formulaModel != null)
                                {
                                    // Replaces channel 5's value in NO_SetWeight_3, so the slot
                                    // shows whichever of the two channels changed last.
                                    NO_SetWeight_3 = decimal.Parse(double.Parse((formulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_3 = 0;
                                }
                            }
                            else
                            {
                                // Queue too short for the computed position, so the target is
                                // zeroed.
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
                        // Picks channel 6's device by Title "06".
                        var device = GetWeighingDevice("06");
                        if (device != null)
                        {
                            // Sent through FpWeighing_6. The reply key DD02310 maps to channel 6
                            // in the handler.
                            FpWeighing_6.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.LD, device.IO_Address, 1);
                        }

                        // Clears the slot shared with channel 5.
                        NO_SetWeight_3 = 0;
                    }

                    OnPropertyChanged("NO_Metering_6");
                }
            }
            get
            {
                return _NO_Metering_6;
            }
        }

        bool _NO_Metering_7 = false;
        /// <summary>
        /// Pair 4: channels 7 and 8 share NO_SetWeight_4 and queue position ScaleIndex.Count() - 4,
        /// which needs more than three ScaleIndex entries.
        /// </summary>
        public bool NO_Metering_7
        {
            set
            {
                // The change check also keeps an unchanged false from sending a read through
                // FpWeighing_7.
                if (_NO_Metering_7 != value)
                {
                    _NO_Metering_7 = value;
                    // True loads pair 4's target, and false requests channel 7's reading.
                    if (value)
                    {
                        // Count() > 3 keeps position ScaleIndex.Count() - 4 at 0 or more. With 3
                        // entries the target is 0.
                        if (MicroScale_2412.ScaleIndex.Count() > 3)
                        {
                            // With 6 ScaleIndex entries, position 2 is read and the queue needs at
                            // least 3 items.
                            if (MicroScale_2412.qScaleSchedulingModels.Count >= MicroScale_2412.ScaleIndex.Count() - 3)
                            {
                                // Reads recipe line "NO.07". With exactly 4 ScaleIndex entries
                                // this is the first queue item.
                                var formulaModel = MicroScale_2412.qScaleSchedulingModels.ElementAt(MicroScale_2412.ScaleIndex.Count() - 4).listFormulaModels.
                                    Where(w => w.ChannelNo == "NO.07").FirstOrDefault();
                                if (formulaModel != null)
                                {
                                    // A SetValue of 0.25 becomes 250 in NO_SetWeight_4.
                                    NO_SetWeight_4 = decimal.Parse(double.Parse((formulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_4 = 0;
                                }
                            }
                            else
                            {
                                // Reached when the queue holds fewer items than position + 1.
                                NO_SetWeight_4 = 0;
                            }
                        }
                        else
                        {
                            // Reached with three or fewer ScaleIndex entries.
                            NO_SetWeight_4 = 0;
                        }
                    }
                    else
                    {
                        // Picks channel 7's device by Title "07".
                        var device = GetWeighingDevice("07");
                        if (device != null)
                        {
                            // The reply key for channel 7 is DD02312, which the handler sends to
                            // the job at ScaleIndex[3].
                            FpWeighing_7.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.LD, device.IO_Address, 1);
                        }

                        // Clears NO_SetWeight_4, the slot shared with channel 8.
                        NO_SetWeight_4 = 0;
                    }

                    OnPropertyChanged("NO_Metering_7");
                }
            }
            get
            {
                return _NO_Metering_7;
            }
        }

        bool _NO_Metering_8 = false;
        /// <summary>
        /// Second channel of pair 4: same slot and position as channel 7. It reads through
        /// FpWeighing_8 and device Title "08".
        /// </summary>
        public bool NO_Metering_8
        {
            set
            {
                // Compared with channel 8's own flag.
                if (_NO_Metering_8 != value)
                {
                    _NO_Metering_8 = value;
                    // True loads from the queue item channel 7 uses, and false requests channel
                    // 8's reading.
                    if (value)
                    {
                        // Needs at least four ScaleIndex entries, as for channel 7.
                        if (MicroScale_2412.ScaleIndex.Count() > 3)
                        {

                            // With 7 ScaleIndex entries, position 3 needs at least 4 queued items.
                            if (MicroScale_2412.qScaleSchedulingModels.Count >= MicroScale_2412.ScaleIndex.Count() - 3)
                            {
                                // Matches recipe line "NO.08" in the same queue item as channel 7.
                                var formulaModel = MicroScale_2412.qScaleSchedulingModels.ElementAt(MicroScale_2412.ScaleIndex.Count() - 4).listFormulaModels.
                                    Where(w => w.ChannelNo == "NO.08").FirstOrDefault();
                                if (formulaModel != null)
                                {
                                    // Overwrites channel 7's target in the shared slot.
                                    NO_SetWeight_4 = decimal.Parse(double.Parse((formulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_4 = 0;
                                }
                            }
                            else
                            {
                                // Queue too short, so the slot is zeroed.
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
                        // Picks channel 8's device by Title "08".
                        var device = GetWeighingDevice("08");
                        if (device != null)
                        {
                            // Reply key DD02314 carries channel 8 in the handler.
                            FpWeighing_8.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.LD, device.IO_Address, 1);
                        }

                        // Clears the slot even if channel 7 is still metering.
                        NO_SetWeight_4 = 0;
                    }

                    OnPropertyChanged("NO_Metering_8");
                }
            }
            get
            {
                return _NO_Metering_8;
            }
        }

        bool _NO_Metering_9 = false;
        /// <summary>
        /// Pair 5: channels 9 and 10 share NO_SetWeight_5 and queue position ScaleIndex.Count() -
        /// 5, which needs more than four ScaleIndex entries.
        /// </summary>
        public bool NO_Metering_9
        {
            set
            {
                // The flag starts false, so only real changes act.
                if (_NO_Metering_9 != value)
                {
                    _NO_Metering_9 = value;
                    // True loads pair 5's target, and false requests channel 9's reading.
                    if (value)
                    {
                        // Count() > 4 keeps position ScaleIndex.Count() - 5 at 0 or more. With
                        // exactly 5 entries, position 0 is read.
                        if (MicroScale_2412.ScaleIndex.Count() > 4)
                        {

                            // With 8 ScaleIndex entries, position 3 is read and the queue needs at
                            // least 4 items.
                            if (MicroScale_2412.qScaleSchedulingModels.Count >= MicroScale_2412.ScaleIndex.Count() - 4)
                            {
                                // Reads recipe line "NO.09". With 7 ScaleIndex entries this is
                                // queue position 2.
                                var formulaModel = MicroScale_2412.qScaleSchedulingModels.ElementAt(MicroScale_2412.ScaleIndex.Count() - 5).listFormulaModels.
                                    Where(w => w.ChannelNo == "NO.09").FirstOrDefault();
                                if (formulaModel != null)
                                {
                                    // A SetValue of 3 becomes 3000 in NO_SetWeight_5.
                                    NO_SetWeight_5 = decimal.Parse(double.Parse((formulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_5 = 0;
                                }
                            }
                            else
                            {
                                // With 8 ScaleIndex entries and 3 queued jobs, position 3 is out
                                // of range, so the target is zeroed.
                                NO_SetWeight_5 = 0;
                            }
                        }
                        else
                        {
                            // Reached with four or fewer ScaleIndex entries.
                            NO_SetWeight_5 = 0;
                        }
                    }
                    else
                    {
                        // Picks channel 9's device by Title "09".
                        var device = GetWeighingDevice("09");
                        if (device != null)
                        {
                            // Reply key DD02316 maps to channel 9 and ScaleIndex[4] in the
                            // handler.
                            FpWeighing_9.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.LD, device.IO_Address, 1);
                        }

                        // Clears NO_SetWeight_5, the slot shared with channel 10.
                        NO_SetWeight_5 = 0;
                    }

                    OnPropertyChanged("NO_Metering_9");
                }
            }
            get
            {
                return _NO_Metering_9;
            }
        }

        bool _NO_Metering_10 = false;
        /// <summary>
        /// Second channel of pair 5: same slot and position as channel 9. It reads through
        /// FpWeighing_10 and device Title "10".
        /// </summary>
        public bool NO_Metering_10
        {
            set
            {
                // Compared with channel 10's own flag.
                if (_NO_Metering_10 != value)
                {
                    _NO_Metering_10 = value;
                    // True loads from the queue item channel 9 uses, and false requests channel
                    // 10's reading.
                    if (value)
                    {
                        // Needs at least five ScaleIndex entries.
                        if (MicroScale_2412.ScaleIndex.Count() > 4)
                        {
                            // With 6 ScaleIndex entries, position 1 needs at least 2 queued items.
                            if (MicroScale_2412.qScaleSchedulingModels.Count >= MicroScale_2412.ScaleIndex.Count() - 4)
                            {
                                // Matches recipe line "NO.10" in the same queue item as channel 9.
                                var formulaModel = MicroScale_2412.qScaleSchedulingModels.ElementAt(MicroScale_2412.ScaleIndex.Count() - 5).listFormulaModels.
                                    Where(w => w.ChannelNo == "NO.10").FirstOrDefault();
                                if (formulaModel != null)
                                {
                                    // Replaces channel 9's value in NO_SetWeight_5.
                                    NO_SetWeight_5 = decimal.Parse(double.Parse((formulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_5 = 0;
                                }
                            }
                            else
                            {
                                // Queue too short for the position, so the slot is zeroed.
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
                        // Picks channel 10's device by Title "10".
                        var device = GetWeighingDevice("10");
                        if (device != null)
                        {
                            // Reply key DD02318 carries channel 10 in the handler.
                            FpWeighing_10.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.LD, device.IO_Address, 1);
                        }

                        // Clears the slot shared with channel 9.
                        NO_SetWeight_5 = 0;
                    }

                    OnPropertyChanged("NO_Metering_10");
                }
            }
            get
            {
                return _NO_Metering_10;
            }
        }

        bool _NO_Metering_11 = false;
        /// <summary>
        /// Pair 6: channels 11 and 12 share NO_SetWeight_6 and queue position ScaleIndex.Count() -
        /// 6, which needs more than five ScaleIndex entries.
        /// </summary>
        public bool NO_Metering_11
        {
            set
            {
                // The change check keeps repeated assignments from sending extra reads through
                // FpWeighing_11.
                if (_NO_Metering_11 != value)
                {
                    _NO_Metering_11 = value;
                    // True loads pair 6's target, and false requests channel 11's reading.
                    if (value)
                    {
                        // Count() > 5 keeps position ScaleIndex.Count() - 6 at 0 or more. With 5
                        // entries the target is 0.
                        if (MicroScale_2412.ScaleIndex.Count() > 5)
                        {

                            // With exactly 6 ScaleIndex entries, position 0 is read and one queue
                            // item is enough.
                            if (MicroScale_2412.qScaleSchedulingModels.Count >= MicroScale_2412.ScaleIndex.Count() - 5)
                            {
                                // Reads recipe line "NO.11". With 8 ScaleIndex entries this is
                                // queue position 2, which needs 3 queued items.
                                var formulaModel = MicroScale_2412.qScaleSchedulingModels.ElementAt(MicroScale_2412.ScaleIndex.Count() - 6).listFormulaModels.
                                    Where(w => w.ChannelNo == "NO.11").FirstOrDefault();
                                if (formulaModel != null)
                                {
                                    // A SetValue of 0.05 becomes 50 in NO_SetWeight_6.
                                    NO_SetWeight_6 = decimal.Parse(double.Parse((formulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_6 = 0;
                                }
                            }
                            else
                            {
                                // Reached when the queue is shorter than position + 1.
                                NO_SetWeight_6 = 0;
                            }
                        }
                        else
                        {
                            // Reached with five or fewer ScaleIndex entries.
                            NO_SetWeight_6 = 0;
                        }
                    }
                    else
                    {
                        // Picks channel 11's device by Title "11".
                        var device = GetWeighingDevice("11");
                        if (device != null)
                        {
                            // Reply key DD02320 maps to channel 11 and ScaleIndex[5].
                            FpWeighing_11.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.LD, device.IO_Address, 1);
                        }

                        // Clears NO_SetWeight_6, the slot shared with channel 12.
                        NO_SetWeight_6 = 0;
                    }

                    OnPropertyChanged("NO_Metering_11");
                }
            }
            get
            {
                return _NO_Metering_11;
            }
        }

        bool _NO_Metering_12 = false;
        /// <summary>
        /// Second channel of pair 6: same slot and position as channel 11. It reads through
        /// FpWeighing_12 and device Title "12".
        /// </summary>
        public bool NO_Metering_12
        {
            set
            {
                // Compared with channel 12's own flag.
                if (_NO_Metering_12 != value)
                {
                    _NO_Metering_12 = value;
                    // True loads from the queue item channel 11 uses, and false requests channel
                    // 12's reading.
                    if (value)
                    {
                        // Needs at least six ScaleIndex entries.
                        if (MicroScale_2412.ScaleIndex.Count() > 5)
                        {

                            // With 9 ScaleIndex entries, position 3 needs at least 4 queued items.
                            if (MicroScale_2412.qScaleSchedulingModels.Count >= MicroScale_2412.ScaleIndex.Count() - 5)
                            {
                                // Matches recipe line "NO.12" in the same queue item as channel
                                // 11.
                                var formulaModel = MicroScale_2412.qScaleSchedulingModels.ElementAt(MicroScale_2412.ScaleIndex.Count() - 6).listFormulaModels.
                                    Where(w => w.ChannelNo == "NO.12").FirstOrDefault();
                                if (formulaModel != null)
                                {
                                    // Overwrites channel 11's target in the shared slot.
                                    NO_SetWeight_6 = decimal.Parse(double.Parse((formulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_6 = 0;
                                }
                            }
                            else
                            {
                                // Queue too short, so the slot is zeroed.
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
                        // Picks channel 12's device by Title "12".
                        var device = GetWeighingDevice("12");
                        if (device != null)
                        {
                            // Reply key DD02322 carries channel 12 in the handler.
                            FpWeighing_12.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.LD, device.IO_Address, 1);
                        }

                        // Clears the slot even if channel 11 is still metering.
                        NO_SetWeight_6 = 0;
                    }

                    OnPropertyChanged("NO_Metering_12");
                }
            }
            get
            {
                return _NO_Metering_12;
            }
        }

        bool _NO_Metering_13 = false;
        /// <summary>
        /// Pair 7: channels 13 and 14 share NO_SetWeight_7 and queue position ScaleIndex.Count() -
        /// 7, which needs more than six ScaleIndex entries.
        /// </summary>
        public bool NO_Metering_13
        {
            set
            {
                // The flag starts false, so a false assignment before any true one sends nothing.
                if (_NO_Metering_13 != value)
                {
                    _NO_Metering_13 = value;
                    // True loads pair 7's target, and false requests channel 13's reading.
                    if (value)
                    {
                        // Count() > 6 keeps position ScaleIndex.Count() - 7 at 0 or more. With
                        // exactly 7 entries, position 0 is read.
                        if (MicroScale_2412.ScaleIndex.Count() > 6)
                        {

                            // With 9 ScaleIndex entries, position 2 is read and the queue needs at
                            // least 3 items.
                            if (MicroScale_2412.qScaleSchedulingModels.Count >= MicroScale_2412.ScaleIndex.Count() - 6)
                            {
                                // Reads recipe line "NO.13". With 12 ScaleIndex entries this is
                                // queue position 5, which needs 6 queued items.
                                var formulaModel = MicroScale_2412.qScaleSchedulingModels.ElementAt(MicroScale_2412.ScaleIndex.Count() - 7).listFormulaModels.
                                    Where(w => w.ChannelNo == "NO.13").FirstOrDefault();
                                if (formulaModel != null)
                                {
                                    // A SetValue of 1.2 becomes 1200 in NO_SetWeight_7.
                                    NO_SetWeight_7 = decimal.Parse(double.Parse((formulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_7 = 0;
                                }
                            }
                            else
                            {
                                // Reached when the queue holds fewer items than position + 1.
                                NO_SetWeight_7 = 0;
                            }
                        }
                        else
                        {
                            // Reached with six or fewer ScaleIndex entries.
                            NO_SetWeight_7 = 0;
                        }
                    }
                    else
                    {
                        // Picks channel 13's device by Title "13".
                        var device = GetWeighingDevice("13");
                        if (device != null)
                        {
                            // Reply key DD02324 maps to channel 13 and ScaleIndex[6].
                            FpWeighing_13.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.LD, device.IO_Address, 1);
                        }

                        // Clears NO_SetWeight_7, the slot shared with channel 14.
                        NO_SetWeight_7 = 0;
                    }

                    OnPropertyChanged("NO_Metering_13");
                }
            }
            get
            {
                return _NO_Metering_13;
            }
        }

        bool _NO_Metering_14 = false;
        /// <summary>
        /// Second channel of pair 7: same slot and position as channel 13. It reads through
        /// FpWeighing_14 and device Title "14".
        /// </summary>
        public bool NO_Metering_14
        {
            set
            {
                // Compared with channel 14's own flag.
                if (_NO_Metering_14 != value)
                {
                    _NO_Metering_14 = value;
                    // True loads from the queue item channel 13 uses, and false requests channel
                    // 14's reading.
                    if (value)
                    {
                        // Needs at least seven ScaleIndex entries.
                        if (MicroScale_2412.ScaleIndex.Count() > 6)
                        {
                            // With 8 ScaleIndex entries, position 1 needs at least 2 queued items.
                            if (MicroScale_2412.qScaleSchedulingModels.Count >= MicroScale_2412.ScaleIndex.Count() - 6)
                            {
                                // Matches recipe line "NO.14" in the same queue item as channel
                                // 13.
                                var formulaModel = MicroScale_2412.qScaleSchedulingModels.ElementAt(MicroScale_2412.ScaleIndex.Count() - 7).listFormulaModels.
                                    Where(w => w.ChannelNo == "NO.14").FirstOrDefault();
                                if (formulaModel != null)
                                {
                                    // Replaces channel 13's value in NO_SetWeight_7.
                                    NO_SetWeight_7 = decimal.Parse(double.Parse((formulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_7 = 0;
                                }
                            }
                            else
                            {
                                // Queue too short for the position, so the slot is zeroed.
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
                        // Picks channel 14's device by Title "14".
                        var device = GetWeighingDevice("14");
                        if (device != null)
                        {
                            // Reply key DD02326 carries channel 14 in the handler.
                            FpWeighing_14.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.LD, device.IO_Address, 1);
                        }

                        // Clears the slot shared with channel 13.
                        NO_SetWeight_7 = 0;
                    }

                    OnPropertyChanged("NO_Metering_14");
                }
            }
            get
            {
                return _NO_Metering_14;
            }
        }

        bool _NO_Metering_15 = false;
        /// <summary>
        /// Pair 8: channels 15 and 16 share NO_SetWeight_8 and queue position ScaleIndex.Count() -
        /// 8, which needs more than seven ScaleIndex entries.
        /// </summary>
        public bool NO_Metering_15
        {
            set
            {
                // The change check keeps an unchanged flag from reloading the target or
                // re-reading.
                if (_NO_Metering_15 != value)
                {
                    _NO_Metering_15 = value;
                    // True loads pair 8's target, and false requests channel 15's reading.
                    if (value)
                    {
                        // Count() > 7 keeps position ScaleIndex.Count() - 8 at 0 or more. With
                        // exactly 8 entries, position 0 is read.
                        if (MicroScale_2412.ScaleIndex.Count() > 7)
                        {

                            // With 10 ScaleIndex entries, position 2 is read and the queue needs
                            // at least 3 items.
                            if (MicroScale_2412.qScaleSchedulingModels.Count >= MicroScale_2412.ScaleIndex.Count() - 7)
                            {
                                // Reads recipe line "NO.15". With 11 ScaleIndex entries this is
                                // queue position 3, which needs 4 queued items.
                                var formulaModel = MicroScale_2412.qScaleSchedulingModels.ElementAt(MicroScale_2412.ScaleIndex.Count() - 8).listFormulaModels.
                                    Where(w => w.ChannelNo == "NO.15").FirstOrDefault();
                                if (formulaModel != null)
                                {
                                    // A SetValue of 0.6 becomes 600 in NO_SetWeight_8.
                                    NO_SetWeight_8 = decimal.Parse(double.Parse((formulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_8 = 0;
                                }
                            }
                            else
                            {
                                // Reached when the queue is shorter than position + 1.
                                NO_SetWeight_8 = 0;
                            }
                        }
                        else
                        {
                            // Reached with seven or fewer ScaleIndex entries.
                            NO_SetWeight_8 = 0;
                        }
                    }
                    else
                    {
                        // Picks channel 15's device by Title "15".
                        var device = GetWeighingDevice("15");
                        if (device != null)
                        {
                            // Reply key DD02328 maps to channel 15 and ScaleIndex[7].
                            FpWeighing_15.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.LD, device.IO_Address, 1);
                        }

                        // Clears NO_SetWeight_8, the slot shared with channel 16.
                        NO_SetWeight_8 = 0;
                    }

                    OnPropertyChanged("NO_Metering_15");
                }
            }
            get
            {
                return _NO_Metering_15;
            }
        }

        bool _NO_Metering_16 = false;
        /// <summary>
        /// Second channel of pair 8: same slot and position as channel 15. It reads through
        /// FpWeighing_16 and device Title "16".
        /// </summary>
        public bool NO_Metering_16
        {
            set
            {
                // Compared with channel 16's own flag.
                if (_NO_Metering_16 != value)
                {
                    _NO_Metering_16 = value;
                    // True loads from the queue item channel 15 uses, and false requests channel
                    // 16's reading.
                    if (value)
                    {
                        // Needs at least eight ScaleIndex entries.
                        if (MicroScale_2412.ScaleIndex.Count() > 7)
                        {

                            // With 10 ScaleIndex entries, position 2 needs at least 3 queued
                            // items.
                            if (MicroScale_2412.qScaleSchedulingModels.Count >= MicroScale_2412.ScaleIndex.Count() - 7)
                            {
                                // Matches recipe line "NO.16" in the same queue item as channel
                                // 15.
                                var formulaModel = MicroScale_2412.qScaleSchedulingModels.ElementAt(MicroScale_2412.ScaleIndex.Count() - 8).listFormulaModels.
                                    Where(w => w.ChannelNo == "NO.16").FirstOrDefault();
                                if (formulaModel != null)
                                {
                                    // Overwrites channel 15's target in the shared slot.
                                    NO_SetWeight_8 = decimal.Parse(double.Parse((formulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_8 = 0;
                                }
                            }
                            else
                            {
                                // Queue too short, so the slot is zeroed.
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
                        // Picks channel 16's device by Title "16".
                        var device = GetWeighingDevice("16");
                        if (device != null)
                        {
                            // Reply key DD02330 carries channel 16 in the handler.
                            FpWeighing_16.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.LD, device.IO_Address, 1);
                        }

                        // Clears the slot even if channel 15 is still metering.
                        NO_SetWeight_8 = 0;
                    }

                    OnPropertyChanged("NO_Metering_16");
                }
            }
            get
            {
                return _NO_Metering_16;
            }
        }

        bool _NO_Metering_17 = false;
        /// <summary>
        /// Pair 9: channels 17 and 18 share NO_SetWeight_9 and queue position ScaleIndex.Count() -
        /// 9, which needs more than eight ScaleIndex entries.
        /// </summary>
        public bool NO_Metering_17
        {
            set
            {
                // The flag starts false, so only real changes act.
                if (_NO_Metering_17 != value)
                {
                    _NO_Metering_17 = value;
                    // True loads pair 9's target, and false requests channel 17's reading.
                    if (value)
                    {
                        // Count() > 8 keeps position ScaleIndex.Count() - 9 at 0 or more. With
                        // exactly 9 entries, position 0 is read.
                        if (MicroScale_2412.ScaleIndex.Count() > 8)
                        {

                            // With 12 ScaleIndex entries, position 3 is read and the queue needs
                            // at least 4 items.
                            if (MicroScale_2412.qScaleSchedulingModels.Count >= MicroScale_2412.ScaleIndex.Count() - 8)
                            {
                                // Reads recipe line "NO.17". With 10 ScaleIndex entries this is
                                // queue position 1, which needs 2 queued items.
                                var formulaModel = MicroScale_2412.qScaleSchedulingModels.ElementAt(MicroScale_2412.ScaleIndex.Count() - 9).listFormulaModels.
                                    Where(w => w.ChannelNo == "NO.17").FirstOrDefault();
                                if (formulaModel != null)
                                {
                                    // A SetValue of 2.5 becomes 2500 in NO_SetWeight_9.
                                    NO_SetWeight_9 = decimal.Parse(double.Parse((formulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_9 = 0;
                                }
                            }
                            else
                            {
                                // Reached when the queue holds fewer items than position + 1.
                                NO_SetWeight_9 = 0;
                            }
                        }
                        else
                        {
                            // Reached with eight or fewer ScaleIndex entries.
                            NO_SetWeight_9 = 0;
                        }
                    }
                    else
                    {
                        // Picks channel 17's device by Title "17".
                        var device = GetWeighingDevice("17");
                        if (device != null)
                        {
                            // Reply key DD02332 maps to channel 17 and ScaleIndex[8].
                            FpWeighing_17.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.LD, device.IO_Address, 1);
                        }

                        // Clears NO_SetWeight_9, the slot shared with channel 18.
                        NO_SetWeight_9 = 0;
                    }

                    OnPropertyChanged("NO_Metering_17");
                }
            }
            get
            {
                return _NO_Metering_17;
            }
        }

        bool _NO_Metering_18 = false;
        /// <summary>
        /// Second channel of pair 9: same slot and position as channel 17. It reads through
        /// FpWeighing_18 and device Title "18".
        /// </summary>
        public bool NO_Metering_18
        {
            set
            {
                // Compared with channel 18's own flag.
                if (_NO_Metering_18 != value)
                {
                    _NO_Metering_18 = value;
                    // True loads from the queue item channel 17 uses, and false requests channel
                    // 18's reading.
                    if (value)
                    {
                        // Needs at least nine ScaleIndex entries.
                        if (MicroScale_2412.ScaleIndex.Count() > 8)
                        {

                            // With 11 ScaleIndex entries, position 2 needs at least 3 queued
                            // items.
                            if (MicroScale_2412.qScaleSchedulingModels.Count >= MicroScale_2412.ScaleIndex.Count() - 8)
                            {
                                // Matches recipe line "NO.18" in the same queue item as channel
                                // 17.
                                var formulaModel = MicroScale_2412.qScaleSchedulingModels.ElementAt(MicroScale_2412.ScaleIndex.Count() - 9).listFormulaModels.
                                    Where(w => w.ChannelNo == "NO.18").FirstOrDefault();
                                if (formulaModel != null)
                                {
                                    // Replaces channel 17's value in NO_SetWeight_9.
                                    NO_SetWeight_9 = decimal.Parse(double.Parse((formulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_9 = 0;
                                }
                            }
                            else
                            {
                                // Queue too short for the position, so the slot is zeroed.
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
                        // Picks channel 18's device by Title "18".
                        var device = GetWeighingDevice("18");
                        if (device != null)
                        {
                            // Reply key DD02334 carries channel 18 in the handler.
                            FpWeighing_18.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.LD, device.IO_Address, 1);
                        }

                        // Clears the slot shared with channel 17.
                        NO_SetWeight_9 = 0;
                    }

                    OnPropertyChanged("NO_Metering_18");
                }
            }
            get
            {
                return _NO_Metering_18;
            }
        }

        bool _NO_Metering_19 = false;
        /// <summary>
        /// Pair 10: channels 19 and 20 share NO_SetWeight_10 and queue position ScaleIndex.Count()
        /// - 10, which needs more than nine ScaleIndex entries.
        /// </summary>
        public bool NO_Metering_19
        {
            set
            {
                // The change check keeps repeated false assignments from sending extra reads
                // through FpWeighing_19.
                if (_NO_Metering_19 != value)
                {
                    _NO_Metering_19 = value;
                    // True loads pair 10's target, and false requests channel 19's reading.
                    if (value)
                    {
                        // Count() > 9 keeps position ScaleIndex.Count() - 10 at 0 or more. With 9
                        // entries the target is 0.
                        if (MicroScale_2412.ScaleIndex.Count() > 9)
                        {

                            // With exactly 10 ScaleIndex entries, position 0 is read and one queue
                            // item is enough.
                            if (MicroScale_2412.qScaleSchedulingModels.Count >= MicroScale_2412.ScaleIndex.Count() - 9)
                            {
                                // Reads recipe line "NO.19". With 11 ScaleIndex entries this is
                                // queue position 1, which needs 2 queued items.
                                var formulaModel = MicroScale_2412.qScaleSchedulingModels.ElementAt(MicroScale_2412.ScaleIndex.Count() - 10).listFormulaModels.
                                    Where(w => w.ChannelNo == "NO.19").FirstOrDefault();
                                if (formulaModel != null)
                                {
                                    // A SetValue of 0.9 becomes 900 in NO_SetWeight_10.
                                    NO_SetWeight_10 = decimal.Parse(double.Parse((formulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_10 = 0;
                                }
                            }
                            else
                            {
                                // Reached when the queue is shorter than position + 1.
                                NO_SetWeight_10 = 0;
                            }
                        }
                        else
                        {
                            // Reached with nine or fewer ScaleIndex entries.
                            NO_SetWeight_10 = 0;
                        }
                    }
                    else
                    {
                        // Picks channel 19's device by Title "19".
                        var device = GetWeighingDevice("19");
                        if (device != null)
                        {
                            // Reply key DD02336 maps to channel 19 and ScaleIndex[9].
                            FpWeighing_19.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.LD, device.IO_Address, 1);
                        }

                        // Clears NO_SetWeight_10, the slot shared with channel 20.
                        NO_SetWeight_10 = 0;
                    }

                    OnPropertyChanged("NO_Metering_19");
                }
            }
            get
            {
                return _NO_Metering_19;
            }
        }

        bool _NO_Metering_20 = false;
        /// <summary>
        /// Second channel of pair 10: same slot and position as channel 19. It reads through
        /// FpWeighing_20 and device Title "20".
        /// </summary>
        public bool NO_Metering_20
        {
            set
            {
                // Compared with channel 20's own flag.
                if (_NO_Metering_20 != value)
                {
                    _NO_Metering_20 = value;
                    // True loads from the queue item channel 19 uses, and false requests channel
                    // 20's reading.
                    if (value)
                    {
                        // Needs at least ten ScaleIndex entries.
                        if (MicroScale_2412.ScaleIndex.Count() > 9)
                        {
                            // With 12 ScaleIndex entries, position 2 needs at least 3 queued
                            // items.
                            if (MicroScale_2412.qScaleSchedulingModels.Count >= MicroScale_2412.ScaleIndex.Count() - 9)
                            {
                                // Matches recipe line "NO.20" in the same queue item as channel
                                // 19.
                                var formulaModel = MicroScale_2412.qScaleSchedulingModels.ElementAt(MicroScale_2412.ScaleIndex.Count() - 10).listFormulaModels.
                                    Where(w => w.ChannelNo == "NO.20").FirstOrDefault();
                                if (formulaModel != null)
                                {
                                    // Overwrites channel 19's target in the shared slot.
                                    NO_SetWeight_10 = decimal.Parse(double.Parse((formulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_10 = 0;
                                }
                            }
                            else
                            {
                                // Queue too short, so the slot is zeroed.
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
                        // Picks channel 20's device by Title "20".
                        var device = GetWeighingDevice("20");
                        if (device != null)
                        {
                            // Reply key DD02338 carries channel 20 in the handler.
                            FpWeighing_20.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.LD, device.IO_Address, 1);
                        }

                        // Clears the slot even if channel 19 is still metering.
                        NO_SetWeight_10 = 0;
                    }

                    OnPropertyChanged("NO_Metering_20");
                }
            }
            get
            {
                return _NO_Metering_20;
            }
        }

        bool _NO_Metering_21 = false;
        /// <summary>
        /// Pair 11: channels 21 and 22 share NO_SetWeight_11 and queue position ScaleIndex.Count()
        /// - 11, which needs more than ten ScaleIndex entries.
        /// </summary>
        public bool NO_Metering_21
        {
            set
            {
                // The flag starts false, so a false assignment before any true one sends nothing.
                if (_NO_Metering_21 != value)
                {
                    _NO_Metering_21 = value;
                    // True loads pair 11's target, and false requests channel 21's reading.
                    if (value)
                    {
                        // Count() > 10 keeps position ScaleIndex.Count() - 11 at 0 or more. With
                        // exactly 11 entries, position 0 is read.
                        if (MicroScale_2412.ScaleIndex.Count() > 10)
                        {

                            // With 12 ScaleIndex entries, position 1 is read and the queue needs
                            // at least 2 items.
                            if (MicroScale_2412.qScaleSchedulingModels.Count >= MicroScale_2412.ScaleIndex.Count() - 10)
                            {
                                // Reads recipe line "NO.21". With 13 ScaleIndex entries this is
                                // queue position 2, which needs 3 queued items.
                                var formulaModel = MicroScale_2412.qScaleSchedulingModels.ElementAt(MicroScale_2412.ScaleIndex.Count() - 11).listFormulaModels.
                                    Where(w => w.ChannelNo == "NO.21").FirstOrDefault();
                                if (formulaModel != null)
                                {
                                    // A SetValue of 4 becomes 4000 in NO_SetWeight_11.
                                    NO_SetWeight_11 = decimal.Parse(double.Parse((formulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_11 = 0;
                                }
                            }
                            else
                            {
                                // Reached when the queue holds fewer items than position + 1.
                                NO_SetWeight_11 = 0;
                            }
                        }
                        else
                        {
                            // Reached with ten or fewer ScaleIndex entries.
                            NO_SetWeight_11 = 0;
                        }
                    }
                    else
                    {
                        // Picks channel 21's device by Title "21".
                        var device = GetWeighingDevice("21");
                        if (device != null)
                        {
                            // Reply key DD02340 maps to channel 21 and ScaleIndex[10].
                            FpWeighing_21.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.LD, device.IO_Address, 1);
                        }

                        // Clears NO_SetWeight_11, the slot shared with channel 22.
                        NO_SetWeight_11 = 0;
                    }

                    OnPropertyChanged("NO_Metering_21");
                }
            }
            get
            {
                return _NO_Metering_21;
            }
        }

        bool _NO_Metering_22 = false;
        /// <summary>
        /// Second channel of pair 11: same slot and position as channel 21. It reads through
        /// FpWeighing_22 and device Title "22".
        /// </summary>
        public bool NO_Metering_22
        {
            set
            {
                // Compared with channel 22's own flag.
                if (_NO_Metering_22 != value)
                {
                    _NO_Metering_22 = value;
                    // True loads from the queue item channel 21 uses, and false requests channel
                    // 22's reading.
                    if (value)
                    {
                        // Needs at least eleven ScaleIndex entries.
                        if (MicroScale_2412.ScaleIndex.Count() > 10)
                        {

                            // With 11 ScaleIndex entries, position 0 needs one queued item.
                            if (MicroScale_2412.qScaleSchedulingModels.Count >= MicroScale_2412.ScaleIndex.Count() - 10)
                            {
                                // Matches recipe line "NO.22" in the same queue item as channel
                                // 21.
                                var formulaModel = MicroScale_2412.qScaleSchedulingModels.ElementAt(MicroScale_2412.ScaleIndex.Count() - 11).listFormulaModels.
                                    Where(w => w.ChannelNo == "NO.22").FirstOrDefault();
                                if (formulaModel != null)
                                {
                                    // Replaces channel 21's value in NO_SetWeight_11.
                                    NO_SetWeight_11 = decimal.Parse(double.Parse((formulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_11 = 0;
                                }
                            }
                            else
                            {
                                // Queue too short for the position, so the slot is zeroed.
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
                        // Picks channel 22's device by Title "22".
                        var device = GetWeighingDevice("22");
                        if (device != null)
                        {
                            // Reply key DD02342 carries channel 22 in the handler.
                            FpWeighing_22.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.LD, device.IO_Address, 1);
                        }

                        // Clears the slot shared with channel 21.
                        NO_SetWeight_11 = 0;
                    }

                    OnPropertyChanged("NO_Metering_22");
                }
            }
            get
            {
                return _NO_Metering_22;
            }
        }

        bool _NO_Metering_23 = false;
        /// <summary>
        /// Pair 12: channels 23 and 24 share NO_SetWeight_12 and queue position ScaleIndex.Count()
        /// - 12. This needs at least 12 ScaleIndex entries; with fewer, the target is 0.
        /// </summary>
        public bool NO_Metering_23
        {
            set
            {
                // The change check keeps an unchanged flag from reloading or re-reading.
                if (_NO_Metering_23 != value)
                {
                    _NO_Metering_23 = value;
                    // True loads pair 12's target, and false requests channel 23's reading.
                    if (value)
                    {
                        // Count() > 11 keeps position ScaleIndex.Count() - 12 at 0 or more.
                        if (MicroScale_2412.ScaleIndex.Count() > 11)
                        {

                            // With exactly 12 ScaleIndex entries, position 0 is read and one queue
                            // item is enough.
                            if (MicroScale_2412.qScaleSchedulingModels.Count >= MicroScale_2412.ScaleIndex.Count() - 11)
                            {
                                // Reads recipe line "NO.23". With 13 ScaleIndex entries this is
                                // queue position 1, which needs 2 queued items.
                                var formulaModel = MicroScale_2412.qScaleSchedulingModels.ElementAt(MicroScale_2412.ScaleIndex.Count() - 12).listFormulaModels.
                                    Where(w => w.ChannelNo == "NO.23").FirstOrDefault();
                                if (formulaModel != null)
                                {
                                    // A SetValue of 0.125 becomes 125 in NO_SetWeight_12.
                                    NO_SetWeight_12 = decimal.Parse(double.Parse((formulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_12 = 0;
                                }
                            }
                            else
                            {
                                // Reached when the queue is shorter than position + 1.
                                NO_SetWeight_12 = 0;
                            }
                        }
                        else
                        {
                            // Reached with eleven or fewer ScaleIndex entries.
                            NO_SetWeight_12 = 0;
                        }
                    }
                    else
                    {
                        // Picks channel 23's device by Title "23".
                        var device = GetWeighingDevice("23");
                        if (device != null)
                        {
                            // Reply key DD02344 maps to channel 23 and ScaleIndex[11].
                            FpWeighing_23.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.LD, device.IO_Address, 1);
                        }

                        // Clears NO_SetWeight_12, the slot shared with channel 24.
                        NO_SetWeight_12 = 0;
                    }

                    OnPropertyChanged("NO_Metering_23");
                }
            }
            get
            {
                return _NO_Metering_23;
            }
        }

        bool _NO_Metering_24 = false;
        /// <summary>
        /// Second channel of pair 12: same slot and position as channel 23. It reads through
        /// FpWeighing_24 and device Title "24".
        /// </summary>
        public bool NO_Metering_24
        {
            set
            {
                // Compared with channel 24's own flag.
                if (_NO_Metering_24 != value)
                {
                    _NO_Metering_24 = value;
                    // True loads from the queue item channel 23 uses, and false requests channel
                    // 24's reading.
                    if (value)
                    {
                        // Needs at least twelve ScaleIndex entries, the most of any channel.
                        if (MicroScale_2412.ScaleIndex.Count() > 11)
                        {
                            // With 14 ScaleIndex entries, position 2 needs at least 3 queued
                            // items.
                            if (MicroScale_2412.qScaleSchedulingModels.Count >= MicroScale_2412.ScaleIndex.Count() - 11)
                            {
                                // Matches recipe line "NO.24" in the same queue item as channel
                                // 23.
                                var formulaModel = MicroScale_2412.qScaleSchedulingModels.ElementAt(MicroScale_2412.ScaleIndex.Count() - 12).listFormulaModels.
                                    Where(w => w.ChannelNo == "NO.24").FirstOrDefault();
                                if (formulaModel != null)
                                {
                                    // Overwrites channel 23's target in the shared slot.
                                    NO_SetWeight_12 = decimal.Parse(double.Parse((formulaModel.SetValue * 1000).ToString()).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_12 = 0;
                                }
                            }
                            else
                            {
                                // Queue too short, so the slot is zeroed.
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
                        // Picks channel 24's device by Title "24".
                        var device = GetWeighingDevice("24");
                        if (device != null)
                        {
                            // Reply key DD02346 carries channel 24 in the handler.
                            FpWeighing_24.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.LD, device.IO_Address, 1);
                        }

                        // Clears the last target slot even if channel 23 is still metering.
                        NO_SetWeight_12 = 0;
                    }

                    // Raised last, after the target event, as in all 24 metering setters.
                    OnPropertyChanged("NO_Metering_24");
                }
            }
            get
            {
                return _NO_Metering_24;
            }
        }

        /// <summary>
        /// All 24 start as true and notify only on change.
        /// </summary>
        bool _BucketLocking_NO1 = true;
        /// <summary>
        /// Lock flag for channel 1. A binding reads true before any assignment, and the first
        /// assignment of false raises the event.
        /// </summary>
        public bool BucketLocking_NO1
        {
            set
            {
                // Assigning true while true is held raises nothing, so a refresh that re-sends the
                // current state causes no binding update.
                if (_BucketLocking_NO1 != value)
                {
                    _BucketLocking_NO1 = value;
                    // The name must match the property exactly for bindings to update.
                    OnPropertyChanged("BucketLocking_NO1");
                }
            }
            get
            {
                return _BucketLocking_NO1;
            }
        }

        bool _BucketLocking_NO2 = true;
        /// <summary>
        /// Lock flag for channel 2. It is independent of the metering flags and target slots.
        /// </summary>
        public bool BucketLocking_NO2
        {
            set
            {
                if (_BucketLocking_NO2 != value)
                {
                    _BucketLocking_NO2 = value;
                    OnPropertyChanged("BucketLocking_NO2");
                }
            }
            get
            {
                return _BucketLocking_NO2;
            }
        }

        bool _BucketLocking_NO3 = true;
        /// <summary>
        /// Lock flag for channel 3.
        /// </summary>
        public bool BucketLocking_NO3
        {
            set
            {
                if (_BucketLocking_NO3 != value)
                {
                    _BucketLocking_NO3 = value;
                    OnPropertyChanged("BucketLocking_NO3");
                }
            }
            get
            {
                return _BucketLocking_NO3;
            }
        }

        bool _BucketLocking_NO4 = true;
        /// <summary>
        /// Lock flag for channel 4. Channels 3 and 4 share a target slot but each has its own lock
        /// flag.
        /// </summary>
        public bool BucketLocking_NO4
        {
            set
            {
                if (_BucketLocking_NO4 != value)
                {
                    _BucketLocking_NO4 = value;
                    OnPropertyChanged("BucketLocking_NO4");
                }
            }
            get
            {
                return _BucketLocking_NO4;
            }
        }

        bool _BucketLocking_NO5 = true;
        /// <summary>
        /// Lock flag for channel 5.
        /// </summary>
        public bool BucketLocking_NO5
        {
            set
            {
                if (_BucketLocking_NO5 != value)
                {
                    _BucketLocking_NO5 = value;
                    OnPropertyChanged("BucketLocking_NO5");
                }
            }
            get
            {
                return _BucketLocking_NO5;
            }
        }

        bool _BucketLocking_NO6 = true;
        /// <summary>
        /// Lock flag for channel 6.
        /// </summary>
        public bool BucketLocking_NO6
        {
            set
            {
                if (_BucketLocking_NO6 != value)
                {
                    _BucketLocking_NO6 = value;
                    OnPropertyChanged("BucketLocking_NO6");
                }
            }
            get
            {
                return _BucketLocking_NO6;
            }
        }

        bool _BucketLocking_NO7 = true;
        /// <summary>
        /// Lock flag for channel 7.
        /// </summary>
        public bool BucketLocking_NO7
        {
            set
            {
                if (_BucketLocking_NO7 != value)
                {
                    _BucketLocking_NO7 = value;
                    OnPropertyChanged("BucketLocking_NO7");
                }
            }
            get
            {
                return _BucketLocking_NO7;
            }
        }

        bool _BucketLocking_NO8 = true;
        /// <summary>
        /// Lock flag for channel 8.
        /// </summary>
        public bool BucketLocking_NO8
        {
            set
            {
                if (_BucketLocking_NO8 != value)
                {
                    _BucketLocking_NO8 = value;
                    OnPropertyChanged("BucketLocking_NO8");
                }
            }
            get
            {
                return _BucketLocking_NO8;
            }
        }

        bool _BucketLocking_NO9 = true;
        /// <summary>
        /// Lock flag for channel 9.
        /// </summary>
        public bool BucketLocking_NO9
        {
            set
            {
                if (_BucketLocking_NO9 != value)
                {
                    _BucketLocking_NO9 = value;
                    OnPropertyChanged("BucketLocking_NO9");
                }
            }
            get
            {
                return _BucketLocking_NO9;
            }
        }

        bool _BucketLocking_NO10 = true;
        /// <summary>
        /// Lock flag for channel 10.
        /// </summary>
        public bool BucketLocking_NO10
        {
            set
            {
                if (_BucketLocking_NO10 != value)
                {
                    _BucketLocking_NO10 = value;
                    OnPropertyChanged("BucketLocking_NO10");
                }
            }
            get
            {
                return _BucketLocking_NO10;
            }
        }

        bool _BucketLocking_NO11 = true;
        /// <summary>
        /// Lock flag for channel 11.
        /// </summary>
        public bool BucketLocking_NO11
        {
            set
            {
                if (_BucketLocking_NO11 != value)
                {
                    _BucketLocking_NO11 = value;
                    OnPropertyChanged("BucketLocking_NO11");
                }
            }
            get
            {
                return _BucketLocking_NO11;
            }
        }

        bool _BucketLocking_NO12 = true;
        /// <summary>
        /// Lock flag for channel 12.
        /// </summary>
        public bool BucketLocking_NO12
        {
            set
            {
                if (_BucketLocking_NO12 != value)
                {
                    _BucketLocking_NO12 = value;
                    OnPropertyChanged("BucketLocking_NO12");
                }
            }
            get
            {
                return _BucketLocking_NO12;
            }
        }

        bool _BucketLocking_NO13 = true;
        /// <summary>
        /// Lock flag for channel 13, the first of the second dozen.
        /// </summary>
        public bool BucketLocking_NO13
        {
            set
            {
                if (_BucketLocking_NO13 != value)
                {
                    _BucketLocking_NO13 = value;
                    OnPropertyChanged("BucketLocking_NO13");
                }
            }
            get
            {
                return _BucketLocking_NO13;
            }
        }

        bool _BucketLocking_NO14 = true;
        /// <summary>
        /// Lock flag for channel 14.
        /// </summary>
        public bool BucketLocking_NO14
        {
            set
            {
                if (_BucketLocking_NO14 != value)
                {
                    _BucketLocking_NO14 = value;
                    OnPropertyChanged("BucketLocking_NO14");
                }
            }
            get
            {
                return _BucketLocking_NO14;
            }
        }

        bool _BucketLocking_NO15 = true;
        /// <summary>
        /// Lock flag for channel 15.
        /// </summary>
        public bool BucketLocking_NO15
        {
            set
            {
                if (_BucketLocking_NO15 != value)
                {
                    _BucketLocking_NO15 = value;
                    OnPropertyChanged("BucketLocking_NO15");
                }
            }
            get
            {
                return _BucketLocking_NO15;
            }
        }

        bool _BucketLocking_NO16 = true;
        /// <summary>
        /// Lock flag for channel 16.
        /// </summary>
        public bool BucketLocking_NO16
        {
            set
            {
                if (_BucketLocking_NO16 != value)
                {
                    _BucketLocking_NO16 = value;
                    OnPropertyChanged("BucketLocking_NO16");
                }
            }
            get
            {
                return _BucketLocking_NO16;
            }
        }

        bool _BucketLocking_NO17 = true;
        /// <summary>
        /// Lock flag for channel 17.
        /// </summary>
        public bool BucketLocking_NO17
        {
            set
            {
                if (_BucketLocking_NO17 != value)
                {
                    _BucketLocking_NO17 = value;
                    OnPropertyChanged("BucketLocking_NO17");
                }
            }
            get
            {
                return _BucketLocking_NO17;
            }
        }

        bool _BucketLocking_NO18 = true;
        /// <summary>
        /// Lock flag for channel 18.
        /// </summary>
        public bool BucketLocking_NO18
        {
            set
            {
                if (_BucketLocking_NO18 != value)
                {
                    _BucketLocking_NO18 = value;
                    OnPropertyChanged("BucketLocking_NO18");
                }
            }
            get
            {
                return _BucketLocking_NO18;
            }
        }

        bool _BucketLocking_NO19 = true;
        /// <summary>
        /// Lock flag for channel 19.
        /// </summary>
        public bool BucketLocking_NO19
        {
            set
            {
                if (_BucketLocking_NO19 != value)
                {
                    _BucketLocking_NO19 = value;
                    OnPropertyChanged("BucketLocking_NO19");
                }
            }
            get
            {
                return _BucketLocking_NO19;
            }
        }

        bool _BucketLocking_NO20 = true;
        /// <summary>
        /// Lock flag for channel 20.
        /// </summary>
        public bool BucketLocking_NO20
        {
            set
            {
                if (_BucketLocking_NO20 != value)
                {
                    _BucketLocking_NO20 = value;
                    OnPropertyChanged("BucketLocking_NO20");
                }
            }
            get
            {
                return _BucketLocking_NO20;
            }
        }

        bool _BucketLocking_NO21 = true;
        /// <summary>
        /// Lock flag for channel 21.
        /// </summary>
        public bool BucketLocking_NO21
        {
            set
            {
                if (_BucketLocking_NO21 != value)
                {
                    _BucketLocking_NO21 = value;
                    OnPropertyChanged("BucketLocking_NO21");
                }
            }
            get
            {
                return _BucketLocking_NO21;
            }
        }

        bool _BucketLocking_NO22 = true;
        /// <summary>
        /// Lock flag for channel 22.
        /// </summary>
        public bool BucketLocking_NO22
        {
            set
            {
                if (_BucketLocking_NO22 != value)
                {
                    _BucketLocking_NO22 = value;
                    OnPropertyChanged("BucketLocking_NO22");
                }
            }
            get
            {
                return _BucketLocking_NO22;
            }
        }

        bool _BucketLocking_NO23 = true;
        /// <summary>
        /// Lock flag for channel 23.
        /// </summary>
        public bool BucketLocking_NO23
        {
            set
            {
                if (_BucketLocking_NO23 != value)
                {
                    _BucketLocking_NO23 = value;
                    OnPropertyChanged("BucketLocking_NO23");
                }
            }
            get
            {
                return _BucketLocking_NO23;
            }
        }

        bool _BucketLocking_NO24 = true;
        /// <summary>
        /// Lock flag for channel 24, the last of the set.
        /// </summary>
        public bool BucketLocking_NO24
        {
            set
            {
                if (_BucketLocking_NO24 != value)
                {
                    _BucketLocking_NO24 = value;
                    OnPropertyChanged("BucketLocking_NO24");
                }
            }
            get
            {
                return _BucketLocking_NO24;
            }
        }

        /// <summary>
        /// Held as text and starts at "0".
        /// </summary>
        string _NO_BucketQty_1 = "0";
        /// <summary>
        /// Quantity text for channel 1. It stores any string, with no check that the text is
        /// numeric.
        /// </summary>
        public string NO_BucketQty_1
        {
            set
            {
                // String inequality compares content, not references, so a new string with the
                // same text raises nothing, while "0" and "00" differ and do raise.
                if (_NO_BucketQty_1 != value)
                {
                    // Null is accepted and stored, and it counts as a change from "0".
                    _NO_BucketQty_1 = value;
                    OnPropertyChanged("NO_BucketQty_1");
                }
            }
            get
            {
                return _NO_BucketQty_1;
            }
        }

        string _NO_BucketQty_2 = "0";
        /// <summary>
        /// Quantity text for channel 2, with the same content comparison as channel 1.
        /// </summary>
        public string NO_BucketQty_2
        {
            set
            {
                if (_NO_BucketQty_2 != value)
                {
                    _NO_BucketQty_2 = value;
                    OnPropertyChanged("NO_BucketQty_2");
                }
            }
            get
            {
                return _NO_BucketQty_2;
            }
        }

        string _NO_BucketQty_3 = "0";
        /// <summary>
        /// Quantity text for channel 3.
        /// </summary>
        public string NO_BucketQty_3
        {
            set
            {
                if (_NO_BucketQty_3 != value)
                {
                    _NO_BucketQty_3 = value;
                    OnPropertyChanged("NO_BucketQty_3");
                }
            }
            get
            {
                return _NO_BucketQty_3;
            }
        }

        string _NO_BucketQty_4 = "0";
        /// <summary>
        /// Quantity text for channel 4.
        /// </summary>
        public string NO_BucketQty_4
        {
            set
            {
                if (_NO_BucketQty_4 != value)
                {
                    _NO_BucketQty_4 = value;
                    OnPropertyChanged("NO_BucketQty_4");
                }
            }
            get
            {
                return _NO_BucketQty_4;
            }
        }

        string _NO_BucketQty_5 = "0";
        /// <summary>
        /// Quantity text for channel 5.
        /// </summary>
        public string NO_BucketQty_5
        {
            set
            {
                if (_NO_BucketQty_5 != value)
                {
                    _NO_BucketQty_5 = value;
                    OnPropertyChanged("NO_BucketQty_5");
                }
            }
            get
            {
                return _NO_BucketQty_5;
            }
        }

        string _NO_BucketQty_6 = "0";
        /// <summary>
        /// Quantity text for channel 6.
        /// </summary>
        public string NO_BucketQty_6
        {
            set
            {
                if (_NO_BucketQty_6 != value)
                {
                    _NO_BucketQty_6 = value;
                    OnPropertyChanged("NO_BucketQty_6");
                }
            }
            get
            {
                return _NO_BucketQty_6;
            }
        }

        string _NO_BucketQty_7 = "0";
        /// <summary>
        /// Quantity text for channel 7.
        /// </summary>
        public string NO_BucketQty_7
        {
            set
            {
                if (_NO_BucketQty_7 != value)
                {
                    _NO_BucketQty_7 = value;
                    OnPropertyChanged("NO_BucketQty_7");
                }
            }
            get
            {
                return _NO_BucketQty_7;
            }
        }

        string _NO_BucketQty_8 = "0";
        /// <summary>
        /// Quantity text for channel 8.
        /// </summary>
        public string NO_BucketQty_8
        {
            set
            {
                if (_NO_BucketQty_8 != value)
                {
                    _NO_BucketQty_8 = value;
                    OnPropertyChanged("NO_BucketQty_8");
                }
            }
            get
            {
                return _NO_BucketQty_8;
            }
        }

        string _NO_BucketQty_9 = "0";
        /// <summary>
        /// Quantity text for channel 9.
        /// </summary>
        public string NO_BucketQty_9
        {
            set
            {
                if (_NO_BucketQty_9 != value)
                {
                    _NO_BucketQty_9 = value;
                    OnPropertyChanged("NO_BucketQty_9");
                }
            }
            get
            {
                return _NO_BucketQty_9;
            }
        }

        string _NO_BucketQty_10 = "0";
        /// <summary>
        /// Quantity text for channel 10.
        /// </summary>
        public string NO_BucketQty_10
        {
            set
            {
                if (_NO_BucketQty_10 != value)
                {
                    _NO_BucketQty_10 = value;
                    OnPropertyChanged("NO_BucketQty_10");
                }
            }
            get
            {
                return _NO_BucketQty_10;
            }
        }

        string _NO_BucketQty_11 = "0";
        /// <summary>
        /// Quantity text for channel 11.
        /// </summary>
        public string NO_BucketQty_11
        {
            set
            {
                if (_NO_BucketQty_11 != value)
                {
                    _NO_BucketQty_11 = value;
                    OnPropertyChanged("NO_BucketQty_11");
                }
            }
            get
            {
                return _NO_BucketQty_11;
            }
        }

        string _NO_BucketQty_12 = "0";
        /// <summary>
        /// Quantity text for channel 12.
        /// </summary>
        public string NO_BucketQty_12
        {
            set
            {
                if (_NO_BucketQty_12 != value)
                {
                    _NO_BucketQty_12 = value;
                    OnPropertyChanged("NO_BucketQty_12");
                }
            }
            get
            {
                return _NO_BucketQty_12;
            }
        }

        string _NO_BucketQty_13 = "0";
        /// <summary>
        /// Quantity text for channel 13.
        /// </summary>
        public string NO_BucketQty_13
        {
            set
            {
                if (_NO_BucketQty_13 != value)
                {
                    _NO_BucketQty_13 = value;
                    OnPropertyChanged("NO_BucketQty_13");
                }
            }
            get
            {
                return _NO_BucketQty_13;
            }
        }

        string _NO_BucketQty_14 = "0";
        /// <summary>
        /// Quantity text for channel 14.
        /// </summary>
        public string NO_BucketQty_14
        {
            set
            {
                if (_NO_BucketQty_14 != value)
                {
                    _NO_BucketQty_14 = value;
                    OnPropertyChanged("NO_BucketQty_14");
                }
            }
            get
            {
                return _NO_BucketQty_14;
            }
        }

        string _NO_BucketQty_15 = "0";
        /// <summary>
        /// Quantity text for channel 15.
        /// </summary>
        public string NO_BucketQty_15
        {
            set
            {
                if (_NO_BucketQty_15 != value)
                {
                    _NO_BucketQty_15 = value;
                    OnPropertyChanged("NO_BucketQty_15");
                }
            }
            get
            {
                return _NO_BucketQty_15;
            }
        }

        string _NO_BucketQty_16 = "0";
        /// <summary>
        /// Quantity text for channel 16.
        /// </summary>
        public string NO_BucketQty_16
        {
            set
            {
                if (_NO_BucketQty_16 != value)
                {
                    _NO_BucketQty_16 = value;
                    OnPropertyChanged("NO_BucketQty_16");
                }
            }
            get
            {
                return _NO_BucketQty_16;
            }
        }

        string _NO_BucketQty_17 = "0";
        /// <summary>
        /// Quantity text for channel 17.
        /// </summary>
        public string NO_BucketQty_17
        {
            set
            {
                if (_NO_BucketQty_17 != value)
                {
                    _NO_BucketQty_17 = value;
                    OnPropertyChanged("NO_BucketQty_17");
                }
            }
            get
            {
                return _NO_BucketQty_17;
            }
        }

        string _NO_BucketQty_18 = "0";
        /// <summary>
        /// Quantity text for channel 18.
        /// </summary>
        public string NO_BucketQty_18
        {
            set
            {
                if (_NO_BucketQty_18 != value)
                {
                    _NO_BucketQty_18 = value;
                    OnPropertyChanged("NO_BucketQty_18");
                }
            }
            get
            {
                return _NO_BucketQty_18;
            }
        }

        string _NO_BucketQty_19 = "0";
        /// <summary>
        /// Quantity text for channel 19.
        /// </summary>
        public string NO_BucketQty_19
        {
            set
            {
                if (_NO_BucketQty_19 != value)
                {
                    _NO_BucketQty_19 = value;
                    OnPropertyChanged("NO_BucketQty_19");
                }
            }
            get
            {
                return _NO_BucketQty_19;
            }
        }

        string _NO_BucketQty_20 = "0";
        /// <summary>
        /// Quantity text for channel 20.
        /// </summary>
        public string NO_BucketQty_20
        {
            set
            {
                if (_NO_BucketQty_20 != value)
                {
                    _NO_BucketQty_20 = value;
                    OnPropertyChanged("NO_BucketQty_20");
                }
            }
            get
            {
                return _NO_BucketQty_20;
            }
        }

        string _NO_BucketQty_21 = "0";
        /// <summary>
        /// Quantity text for channel 21.
        /// </summary>
        public string NO_BucketQty_21
        {
            set
            {
                if (_NO_BucketQty_21 != value)
                {
                    _NO_BucketQty_21 = value;
                    OnPropertyChanged("NO_BucketQty_21");
                }
            }
            get
            {
                return _NO_BucketQty_21;
            }
        }

        string _NO_BucketQty_22 = "0";
        /// <summary>
        /// Quantity text for channel 22.
        /// </summary>
        public string NO_BucketQty_22
        {
            set
            {
                if (_NO_BucketQty_22 != value)
                {
                    _NO_BucketQty_22 = value;
                    OnPropertyChanged("NO_BucketQty_22");
                }
            }
            get
            {
                return _NO_BucketQty_22;
            }
        }

        string _NO_BucketQty_23 = "0";
        /// <summary>
        /// Quantity text for channel 23.
        /// </summary>
        public string NO_BucketQty_23
        {
            set
            {
                if (_NO_BucketQty_23 != value)
                {
                    _NO_BucketQty_23 = value;
                    OnPropertyChanged("NO_BucketQty_23");
                }
            }
            get
            {
                return _NO_BucketQty_23;
            }
        }

        string _NO_BucketQty_24 = "0";
        /// <summary>
        /// Quantity text for channel 24, the last of the set.
        /// </summary>
        public string NO_BucketQty_24
        {
            set
            {
                if (_NO_BucketQty_24 != value)
                {
                    _NO_BucketQty_24 = value;
                    OnPropertyChanged("NO_BucketQty_24");
                }
            }
            get
            {
                return _NO_BucketQty_24;
            }
        }

        /// <summary>
        /// Target for channels 1 and 2, written in this class by NO_Metering_1 and NO_Metering_2.
        /// It holds 1000 times the recipe SetValue while metering and 0 otherwise. Slot k serves
        /// channels 2k - 1 and 2k.
        /// </summary>
        decimal _NO_SetWeight_1 = 0;       
        /// <summary>
        /// Public, so code outside this class can also assign it. A later metering change on
        /// channel 1 or 2 overwrites such a value.
        /// </summary>
        public decimal NO_SetWeight_1
        {
            set
            {
                // The metering setters assign 0 on most paths. When the slot already holds 0, this
                // check stops a repeated event.
                if (_NO_SetWeight_1 != value)
                {
                    _NO_SetWeight_1 = value;
                    // Raised from inside the metering setters before their own flag event, so
                    // listeners see the target first.
                    OnPropertyChanged("NO_SetWeight_1");
                }
            }
            get
            {
                return _NO_SetWeight_1;
            }
        }

        decimal _NO_SetWeight_2 = 0;
        /// <summary>
        /// Target slot 2, for channels 3 and 4, written by NO_Metering_3 and NO_Metering_4.
        /// </summary>
        public decimal NO_SetWeight_2
        {
            set
            {
                // Loading 1500 while 1500 is held, for example when channel 4 turns on after
                // channel 3 with the same recipe value, raises nothing.
                if (_NO_SetWeight_2 != value)
                {
                    _NO_SetWeight_2 = value;
                    OnPropertyChanged("NO_SetWeight_2");
                }
            }
            get
            {
                return _NO_SetWeight_2;
            }
        }

        decimal _NO_SetWeight_3 = 0;
        /// <summary>
        /// Target slot 3, for channels 5 and 6.
        /// </summary>
        public decimal NO_SetWeight_3
        {
            set
            {
                if (_NO_SetWeight_3 != value)
                {
                    _NO_SetWeight_3 = value;
                    OnPropertyChanged("NO_SetWeight_3");
                }
            }
            get
            {
                return _NO_SetWeight_3;
            }
        }

        decimal _NO_SetWeight_4 = 0;
        /// <summary>
        /// Target slot 4, for channels 7 and 8.
        /// </summary>
        public decimal NO_SetWeight_4
        {
            set
            {
                if (_NO_SetWeight_4 != value)
                {
                    _NO_SetWeight_4 = value;
                    OnPropertyChanged("NO_SetWeight_4");
                }
            }
            get
            {
                return _NO_SetWeight_4;
            }
        }

        decimal _NO_SetWeight_5 = 0;
        /// <summary>
        /// Target slot 5, for channels 9 and 10.
        /// </summary>
        public decimal NO_SetWeight_5
        {
            set
            {
                if (_NO_SetWeight_5 != value)
                {
                    _NO_SetWeight_5 = value;
                    OnPropertyChanged("NO_SetWeight_5");
                }
            }
            get
            {
                return _NO_SetWeight_5;
            }
        }

        decimal _NO_SetWeight_6 = 0;
        /// <summary>
        /// Target slot 6, for channels 11 and 12.
        /// </summary>
        public decimal NO_SetWeight_6
        {
            set
            {
                if (_NO_SetWeight_6 != value)
                {
                    _NO_SetWeight_6 = value;
                    OnPropertyChanged("NO_SetWeight_6");
                }
            }
            get
            {
                return _NO_SetWeight_6;
            }
        }

        decimal _NO_SetWeight_7 = 0;
        /// <summary>
        /// Target slot 7, for channels 13 and 14.
        /// </summary>
        public decimal NO_SetWeight_7
        {
            set
            {
                if (_NO_SetWeight_7 != value)
                {
                    _NO_SetWeight_7 = value;
                    OnPropertyChanged("NO_SetWeight_7");
                }
            }
            get
            {
                return _NO_SetWeight_7;
            }
        }

        decimal _NO_SetWeight_8 = 0;
        /// <summary>
        /// Target slot 8, for channels 15 and 16.
        /// </summary>
        public decimal NO_SetWeight_8
        {
            set
            {
                if (_NO_SetWeight_8 != value)
                {
                    _NO_SetWeight_8 = value;
                    OnPropertyChanged("NO_SetWeight_8");
                }
            }
            get
            {
                return _NO_SetWeight_8;
            }
        }

        decimal _NO_SetWeight_9 = 0;
        /// <summary>
        /// Target slot 9, for channels 17 and 18.
        /// </summary>
        public decimal NO_SetWeight_9
        {
            set
            {
                if (_NO_SetWeight_9 != value)
                {
                    _NO_SetWeight_9 = value;
                    OnPropertyChanged("NO_SetWeight_9");
                }
            }
            get
            {
                return _NO_SetWeight_9;
            }
        }

        decimal _NO_SetWeight_10 = 0;
        /// <summary>
        /// Target slot 10, for channels 19 and 20.
        /// </summary>
        public decimal NO_SetWeight_10
        {
            set
            {
                if (_NO_SetWeight_10 != value)
                {
                    _NO_SetWeight_10 = value;
                    OnPropertyChanged("NO_SetWeight_10");
                }
            }
            get
            {
                return _NO_SetWeight_10;
            }
        }

        decimal _NO_SetWeight_11 = 0;
        /// <summary>
        /// Target slot 11, for channels 21 and 22.
        /// </summary>
        public decimal NO_SetWeight_11
        {
            set
            {
                if (_NO_SetWeight_11 != value)
                {
                    _NO_SetWeight_11 = value;
                    OnPropertyChanged("NO_SetWeight_11");
                }
            }
            get
            {
                return _NO_SetWeight_11;
            }
        }

        decimal _NO_SetWeight_12 = 0;
        /// <summary>
        /// Target slot 12, for channels 23 and 24, loaded only when ScaleIndex has at least twelve
        /// entries.
        /// </summary>
        public decimal NO_SetWeight_12
        {
            set
            {
                if (_NO_SetWeight_12 != value)
                {
                    _NO_SetWeight_12 = value;
                    OnPropertyChanged("NO_SetWeight_12");
                }
            }
            get
            {
                return _NO_SetWeight_12;
            }
        }

        /// <summary>
        /// Unlike the other alarm flags, this one notifies on every assignment, even when the value
        /// is unchanged.
        /// </summary>
        bool _Alarm_NO_1 = false;
        public bool Alarm_NO_1
        {
            set
            {
                // With no comparison, a listener is called even when the same value is assigned
                // again, so it can react to each assignment.
                _Alarm_NO_1 = value;
                OnPropertyChanged("Alarm_NO_1");
            }
            get
            {
                return _Alarm_NO_1;
            }
        }

        bool _Alarm_NO_2 = false;
        /// <summary>
        /// Alarm flag 2, which raises on change only: assigning true twice raises one event, unlike
        /// Alarm_NO_1.
        /// </summary>
        public bool Alarm_NO_2
        {
            set
            {
                if (_Alarm_NO_2 != value)
                {
                    _Alarm_NO_2 = value;
                    OnPropertyChanged("Alarm_NO_2");
                }
            }
            get
            {
                return _Alarm_NO_2;
            }
        }

        bool _Alarm_NO_3 = false;
        /// <summary>
        /// Alarm flag 3, raised on change only.
        /// </summary>
        public bool Alarm_NO_3
        {
            set
            {
                if (_Alarm_NO_3 != value)
                {
                    _Alarm_NO_3 = value;
                    OnPropertyChanged("Alarm_NO_3");
                }
            }
            get
            {
                return _Alarm_NO_3;
            }
        }

        bool _Alarm_NO_4 = false;
        /// <summary>
        /// Alarm flag 4.
        /// </summary>
        public bool Alarm_NO_4
        {
            set
            {
                if (_Alarm_NO_4 != value)
                {
                    _Alarm_NO_4 = value;
                    OnPropertyChanged("Alarm_NO_4");
                }
            }
            get
            {
                return _Alarm_NO_4;
            }
        }

        bool _Alarm_NO_5 = false;
        /// <summary>
        /// Alarm flag 5.
        /// </summary>
        public bool Alarm_NO_5
        {
            set
            {
                if (_Alarm_NO_5 != value)
                {
                    _Alarm_NO_5 = value;
                    OnPropertyChanged("Alarm_NO_5");
                }
            }
            get
            {
                return _Alarm_NO_5;
            }
        }

        bool _Alarm_NO_6 = false;
        /// <summary>
        /// Alarm flag 6.
        /// </summary>
        public bool Alarm_NO_6
        {
            set
            {
                if (_Alarm_NO_6 != value)
                {
                    _Alarm_NO_6 = value;
                    OnPropertyChanged("Alarm_NO_6");
                }
            }
            get
            {
                return _Alarm_NO_6;
            }
        }

        bool _Alarm_NO_7 = false;
        /// <summary>
        /// Alarm flag 7.
        /// </summary>
        public bool Alarm_NO_7
        {
            set
            {
                if (_Alarm_NO_7 != value)
                {
                    _Alarm_NO_7 = value;
                    OnPropertyChanged("Alarm_NO_7");
                }
            }
            get
            {
                return _Alarm_NO_7;
            }
        }

        bool _Alarm_NO_8 = false;
        /// <summary>
        /// Alarm flag 8.
        /// </summary>
        public bool Alarm_NO_8
        {
            set
            {
                if (_Alarm_NO_8 != value)
                {
                    _Alarm_NO_8 = value;
                    OnPropertyChanged("Alarm_NO_8");
                }
            }
            get
            {
                return _Alarm_NO_8;
            }
        }

        bool _Alarm_NO_9 = false;
        /// <summary>
        /// Alarm flag 9.
        /// </summary>
        public bool Alarm_NO_9
        {
            set
            {
                if (_Alarm_NO_9 != value)
                {
                    _Alarm_NO_9 = value;
                    OnPropertyChanged("Alarm_NO_9");
                }
            }
            get
            {
                return _Alarm_NO_9;
            }
        }

        bool _Alarm_NO_10 = false;
        /// <summary>
        /// Alarm flag 10.
        /// </summary>
        public bool Alarm_NO_10
        {
            set
            {
                if (_Alarm_NO_10 != value)
                {
                    _Alarm_NO_10 = value;
                    OnPropertyChanged("Alarm_NO_10");
                }
            }
            get
            {
                return _Alarm_NO_10;
            }
        }

        bool _Alarm_NO_11 = false;
        /// <summary>
        /// Alarm flag 11.
        /// </summary>
        public bool Alarm_NO_11
        {
            set
            {
                if (_Alarm_NO_11 != value)
                {
                    _Alarm_NO_11 = value;
                    OnPropertyChanged("Alarm_NO_11");
                }
            }
            get
            {
                return _Alarm_NO_11;
            }
        }

        bool _Alarm_NO_12 = false;
        /// <summary>
        /// Alarm flag 12, the last of the twelve alarm flags.
        /// </summary>
        public bool Alarm_NO_12
        {
            set
            {
                if (_Alarm_NO_12 != value)
                {
                    _Alarm_NO_12 = value;
                    OnPropertyChanged("Alarm_NO_12");
                }
            }
            get
            {
                return _Alarm_NO_12;
            }
        }

        /// <summary>
        /// Like Alarm_NO_1, this one notifies on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        int _AlarmNum_NO_1 = 0;
        public int AlarmNum_NO_1
        {
            set
            {
                // Any int is stored, including negatives. There is no upper bound and no reset in
                // this class.
                _AlarmNum_NO_1 = value;
                OnPropertyChanged("AlarmNum_NO_1");
            }
            get
            {
                return _AlarmNum_NO_1;
            }
        }

        int _AlarmNum_NO_2 = 0;
        /// <summary>
        /// Alarm count 2: assigning 3 and then 3 again raises one event, unlike AlarmNum_NO_1.
        /// </summary>
        public int AlarmNum_NO_2
        {
            set
            {
                if (_AlarmNum_NO_2 != value)
                {
                    _AlarmNum_NO_2 = value;
                    OnPropertyChanged("AlarmNum_NO_2");
                }
            }
            get
            {
                return _AlarmNum_NO_2;
            }
        }

        int _AlarmNum_NO_3 = 0;
        /// <summary>
        /// Alarm count 3, raised on change only.
        /// </summary>
        public int AlarmNum_NO_3
        {
            set
            {
                if (_AlarmNum_NO_3 != value)
                {
                    _AlarmNum_NO_3 = value;
                    OnPropertyChanged("AlarmNum_NO_3");
                }
            }
            get
            {
                return _AlarmNum_NO_3;
            }
        }

        int _AlarmNum_NO_4 = 0;
        /// <summary>
        /// Alarm count 4.
        /// </summary>
        public int AlarmNum_NO_4
        {
            set
            {
                if (_AlarmNum_NO_4 != value)
                {
                    _AlarmNum_NO_4 = value;
                    OnPropertyChanged("AlarmNum_NO_4");
                }
            }
            get
            {
                return _AlarmNum_NO_4;
            }
        }

        int _AlarmNum_NO_5 = 0;
        /// <summary>
        /// Alarm count 5.
        /// </summary>
        public int AlarmNum_NO_5
        {
            set
            {
                if (_AlarmNum_NO_5 != value)
                {
                    _AlarmNum_NO_5 = value;
                    OnPropertyChanged("AlarmNum_NO_5");
                }
            }
            get
            {
                return _AlarmNum_NO_5;
            }
        }

        int _AlarmNum_NO_6 = 0;
        /// <summary>
        /// Alarm count 6.
        /// </summary>
        public int AlarmNum_NO_6
        {
            set
            {
                if (_AlarmNum_NO_6 != value)
                {
                    _AlarmNum_NO_6 = value;
                    OnPropertyChanged("AlarmNum_NO_6");
                }
            }
            get
            {
                return _AlarmNum_NO_6;
            }
        }

        int _AlarmNum_NO_7 = 0;
        /// <summary>
        /// Alarm count 7.
        /// </summary>
        public int AlarmNum_NO_7
        {
            set
            {
                if (_AlarmNum_NO_7 != value)
                {
                    _AlarmNum_NO_7 = value;
                    OnPropertyChanged("AlarmNum_NO_7");
                }
            }
            get
            {
                return _AlarmNum_NO_7;
            }
        }

        int _AlarmNum_NO_8 = 0;
        /// <summary>
        /// Alarm count 8.
        /// </summary>
        public int AlarmNum_NO_8
        {
            set
            {
                if (_AlarmNum_NO_8 != value)
                {
                    _AlarmNum_NO_8 = value;
                    OnPropertyChanged("AlarmNum_NO_8");
                }
            }
            get
            {
                return _AlarmNum_NO_8;
            }
        }

        int _AlarmNum_NO_9 = 0;
        /// <summary>
        /// Alarm count 9.
        /// </summary>
        public int AlarmNum_NO_9
        {
            set
            {
                if (_AlarmNum_NO_9 != value)
                {
                    _AlarmNum_NO_9 = value;
                    OnPropertyChanged("AlarmNum_NO_9");
                }
            }
            get
            {
                return _AlarmNum_NO_9;
            }
        }

        int _AlarmNum_NO_10 = 0;
        /// <summary>
        /// Alarm count 10.
        /// </summary>
        public int AlarmNum_NO_10
        {
            set
            {
                if (_AlarmNum_NO_10 != value)
                {
                    _AlarmNum_NO_10 = value;
                    OnPropertyChanged("AlarmNum_NO_10");
                }
            }
            get
            {
                return _AlarmNum_NO_10;
            }
        }

        int _AlarmNum_NO_11 = 0;
        /// <summary>
        /// Alarm count 11.
        /// </summary>
        public int AlarmNum_NO_11
        {
            set
            {
                if (_AlarmNum_NO_11 != value)
                {
                    _AlarmNum_NO_11 = value;
                    OnPropertyChanged("AlarmNum_NO_11");
                }
            }
            get
            {
                return _AlarmNum_NO_11;
            }
        }

        int _AlarmNum_NO_12 = 0;
        /// <summary>
        /// Alarm count 12, the last of the twelve alarm counts.
        /// </summary>
        public int AlarmNum_NO_12
        {
            set
            {
                if (_AlarmNum_NO_12 != value)
                {
                    _AlarmNum_NO_12 = value;
                    OnPropertyChanged("AlarmNum_NO_12");
                }
            }
            get
            {
                return _AlarmNum_NO_12;
            }
        }


        /// <summary>
        /// Handles the replies from all 25 readers. Channels are told apart by register key, not by
        /// sender. Key n maps to channel n and to ScaleIndex[(n - 1) / 2], so two channels share
        /// one job: channels 7 and 8 both go to ScaleIndex[3].
        /// </summary>
        void FpWeighing_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // One try wraps the whole handler, and the catch at the end keeps any exception from
            // reaching the reader that raised the event.
            try
            {
                // Outside auto mode every reply is dropped: nothing is stored, recorded or
                // refreshed.
                if (!RealTimeValue_2412.AutoManualNotify.AutoModel) return;
                // An empty reply does nothing.
                if (pointValue.Keys.Count > 0)
                {
                    // This variable is reused for every key in the reply, and each case overwrites
                    // it before use.
                    decimal decScaleValue = 0;

                    // Keys not listed below are ignored. One try covers the whole loop, so an
                    // exception on one key skips the remaining keys of the same reply.
                    foreach (string str in pointValue.Keys)
                    {
                        // Keys are compared exactly, so a key in a different case or with
                        // different zero padding falls through the switch and is ignored.
                        switch (str)
                        {
                            // The keys advance by two per channel: DD02300 is channel 1 and
                            // DD02346 is channel 24.
                            case "DD02300":
                                // Without a ScaleIndex entry for this channel pair the reading is
                                // dropped. The check also keeps ScaleIndex[0] in range.
                                if (MicroScale_2412.ScaleIndex.Count() > 0)
                                {
                                    // The raw register text becomes an int and is divided by 10,
                                    // which keeps one decimal place: 12345 gives 1234.5.
                                    int valueDD02300 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    // decimal.Parse of an int's own text gives back the same whole
                                    // number, so only the division by 10 changes the value: 987
                                    // gives 98.7, and -25 gives -2.5.
                                    decScaleValue = decimal.Parse(valueDD02300.ToString()) / 10;
                                    // Channel 1 goes to the job position held in ScaleIndex[0],
                                    // with recipe text "NO.01", and WeighingComplete looks that
                                    // position up in qScaleSchedulingModels.
                                    WeighingComplete(1, MicroScale_2412.ScaleIndex[0], "NO.01", decScaleValue);
                                }
                                // Each case ends with break, so one key leads to at most one
                                // WeighingComplete call.
                                break;
                            // Channel 2 shares its guard and ScaleIndex[0] with channel 1. When a
                            // reply holds both keys, both readings reach the same job one after
                            // the other, and each is followed by a queue refresh.
                            case "DD02302":
                                if (MicroScale_2412.ScaleIndex.Count() > 0)
                                {
                                    int valueDD02302 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    decScaleValue = decimal.Parse(valueDD02302.ToString()) / 10;
                                    WeighingComplete(2, MicroScale_2412.ScaleIndex[0], "NO.02", decScaleValue);
                                }
                                break;
                            // Channel 3 needs a second ScaleIndex entry. With only one, a DD02304
                            // value is dropped without a log entry.
                            case "DD02304":
                                if (MicroScale_2412.ScaleIndex.Count() > 1)
                                {
                                    int valueDD02304 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    decScaleValue = decimal.Parse(valueDD02304.ToString()) / 10;
                                    WeighingComplete(3, MicroScale_2412.ScaleIndex[1], "NO.03", decScaleValue);
                                }
                                break;
                            // Channel 4 is stored under "NO.04" in the job at ScaleIndex[1].
                            case "DD02306":
                                if (MicroScale_2412.ScaleIndex.Count() > 1)
                                {
                                    int valueDD02306 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    decScaleValue = decimal.Parse(valueDD02306.ToString()) / 10;
                                    WeighingComplete(4, MicroScale_2412.ScaleIndex[1], "NO.04", decScaleValue);
                                }
                                break;
                            // Channel 5, the first of the third pair. Count() > 2 keeps
                            // ScaleIndex[2] in range.
                            case "DD02308":
                                if (MicroScale_2412.ScaleIndex.Count() > 2)
                                {
                                    int valueDD02308 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    decScaleValue = decimal.Parse(valueDD02308.ToString()) / 10;
                                    WeighingComplete(5, MicroScale_2412.ScaleIndex[2], "NO.05", decScaleValue);
                                }
                                break;
                            // Channel 6 shares ScaleIndex[2] with channel 5.
                            case "DD02310":
                                if (MicroScale_2412.ScaleIndex.Count() > 2)
                                {
                                    int valueDD02310 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    decScaleValue = decimal.Parse(valueDD02310.ToString()) / 10;
                                    WeighingComplete(6, MicroScale_2412.ScaleIndex[2], "NO.06", decScaleValue);
                                }
                                break;
                            // Channel 7 needs four ScaleIndex entries before ScaleIndex[3] can be
                            // read.
                            case "DD02312":
                                if (MicroScale_2412.ScaleIndex.Count() > 3)
                                {
                                    int valueDD02312 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    decScaleValue = decimal.Parse(valueDD02312.ToString()) / 10;
                                    WeighingComplete(7, MicroScale_2412.ScaleIndex[3], "NO.07", decScaleValue);
                                }
                                break;
                            // Channel 8 shares ScaleIndex[3] with channel 7.
                            case "DD02314":
                                if (MicroScale_2412.ScaleIndex.Count() > 3)
                                {
                                    int valueDD02314 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    decScaleValue = decimal.Parse(valueDD02314.ToString()) / 10;
                                    WeighingComplete(8, MicroScale_2412.ScaleIndex[3], "NO.08", decScaleValue);
                                }
                                break;
                            // Channel 9 needs five ScaleIndex entries and goes to ScaleIndex[4].
                            case "DD02316":
                                if (MicroScale_2412.ScaleIndex.Count() > 4)
                                {
                                    int valueDD02316 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    decScaleValue = decimal.Parse(valueDD02316.ToString()) / 10;
                                    WeighingComplete(9, MicroScale_2412.ScaleIndex[4], "NO.09", decScaleValue);
                                }
                                break;
                            // Channel 10 shares ScaleIndex[4] with channel 9.
                            case "DD02318":
                                if (MicroScale_2412.ScaleIndex.Count() > 4)
                                {
                                    int valueDD02318 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    decScaleValue = decimal.Parse(valueDD02318.ToString()) / 10;
                                    WeighingComplete(10, MicroScale_2412.ScaleIndex[4], "NO.10", decScaleValue);
                                }
                                break;
                            // Channel 11 needs six ScaleIndex entries and goes to ScaleIndex[5].
                            case "DD02320":
                                if (MicroScale_2412.ScaleIndex.Count() > 5)
                                {
                                    int valueDD02320 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    decScaleValue = decimal.Parse(valueDD02320.ToString()) / 10;
                                    WeighingComplete(11, MicroScale_2412.ScaleIndex[5], "NO.11", decScaleValue);
                                }
                                break;
                            // Channel 12 shares ScaleIndex[5] with channel 11.
                            case "DD02322":
                                if (MicroScale_2412.ScaleIndex.Count() > 5)
                                {
                                    int valueDD02322 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    decScaleValue = decimal.Parse(valueDD02322.ToString()) / 10;
                                    WeighingComplete(12, MicroScale_2412.ScaleIndex[5], "NO.12", decScaleValue);
                                }
                                break;
                            // Channel 13 needs seven ScaleIndex entries and goes to ScaleIndex[6].
                            case "DD02324":
                                if (MicroScale_2412.ScaleIndex.Count() > 6)
                                {
                                    int valueDD02324 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    decScaleValue = decimal.Parse(valueDD02324.ToString()) / 10;
                                    WeighingComplete(13, MicroScale_2412.ScaleIndex[6], "NO.13", decScaleValue);
                                }
                                break;
                            // Channel 14 shares ScaleIndex[6] with channel 13.
                            case "DD02326":
                                if (MicroScale_2412.ScaleIndex.Count() > 6)
                                {
                                    int valueDD02326 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    decScaleValue = decimal.Parse(valueDD02326.ToString()) / 10;
                                    WeighingComplete(14, MicroScale_2412.ScaleIndex[6], "NO.14", decScaleValue);
                                }
                                break;
                            // Channel 15 needs eight ScaleIndex entries and goes to ScaleIndex[7].
                            case "DD02328":
                                if (MicroScale_2412.ScaleIndex.Count() > 7)
                                {
                                    int valueDD02328 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    decScaleValue = decimal.Parse(valueDD02328.ToString()) / 10;
                                    WeighingComplete(15, MicroScale_2412.ScaleIndex[7], "NO.15", decScaleValue);
                                }
                                break;
                            // Channel 16 shares ScaleIndex[7] with channel 15.
                            case "DD02330":
                                if (MicroScale_2412.ScaleIndex.Count() > 7)
                                {
                                    int valueDD02330 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    decScaleValue = decimal.Parse(valueDD02330.ToString()) / 10;
                                    WeighingComplete(16, MicroScale_2412.ScaleIndex[7], "NO.16", decScaleValue);
                                }
                                break;
                            // Channel 17 needs nine ScaleIndex entries and goes to ScaleIndex[8].
                            case "DD02332":
                                if (MicroScale_2412.ScaleIndex.Count() > 8)
                                {
                                    int valueDD023032 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    decScaleValue = decimal.Parse(valueDD023032.ToString()) / 10;
                                    WeighingComplete(17, MicroScale_2412.ScaleIndex[8], "NO.17", decScaleValue);
                                }
                                break;
                            // Channel 18 shares ScaleIndex[8] with channel 17.
                            case "DD02334":
                                if (MicroScale_2412.ScaleIndex.Count() > 8)
                                {
                                    int valueDD02334 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    decScaleValue = decimal.Parse(valueDD02334.ToString()) / 10;
                                    WeighingComplete(18, MicroScale_2412.ScaleIndex[8], "NO.18", decScaleValue);
                                }
                                break;
                            // Channel 19 needs ten ScaleIndex entries and goes to ScaleIndex[9].
                            case "DD02336":
                                if (MicroScale_2412.ScaleIndex.Count() > 9)
                                {
                                    int valueDD02336 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    decScaleValue = decimal.Parse(valueDD02336.ToString()) / 10;
                                    WeighingComplete(19, MicroScale_2412.ScaleIndex[9], "NO.19", decScaleValue);
                                }
                                break;
                            // Channel 20 shares ScaleIndex[9] with channel 19.
                            case "DD02338":
                                if (MicroScale_2412.ScaleIndex.Count() > 9)
                                {
                                    int valueDD02338 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    decScaleValue = decimal.Parse(valueDD02338.ToString()) / 10;
                                    WeighingComplete(20, MicroScale_2412.ScaleIndex[9], "NO.20", decScaleValue);
                                }
                                break;
                            // Channel 21 needs eleven ScaleIndex entries and goes to
                            // ScaleIndex[10].
                            case "DD02340":
                                if (MicroScale_2412.ScaleIndex.Count() > 10)
                                {
                                    int valueDD02340 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    decScaleValue = decimal.Parse(valueDD02340.ToString()) / 10;
                                    WeighingComplete(21, MicroScale_2412.ScaleIndex[10], "NO.21", decScaleValue);
                                }
                                break;
                            // Channel 22 shares ScaleIndex[10] with channel 21.
                            case "DD02342":
                                if (MicroScale_2412.ScaleIndex.Count() > 10)
                                {
                                    int valueDD02342 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    decScaleValue = decimal.Parse(valueDD02342.ToString()) / 10;
                                    WeighingComplete(22, MicroScale_2412.ScaleIndex[10], "NO.22", decScaleValue);
                                }
                                break;
                            // Channel 23 needs twelve ScaleIndex entries and goes to
                            // ScaleIndex[11].
                            case "DD02344":
                                if (MicroScale_2412.ScaleIndex.Count() > 11)
                                {
                                    int valueDD023044 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    decScaleValue = decimal.Parse(valueDD023044.ToString()) / 10;
                                    WeighingComplete(23, MicroScale_2412.ScaleIndex[11], "NO.23", decScaleValue);
                                }
                                break;
                            // Channel 24, the last key, shares ScaleIndex[11] with channel 23.
                            // With twelve entries, a reply carrying all 24 keys leads to 24
                            // WeighingComplete calls and 24 queue refreshes.
                            case "DD02346":
                                if (MicroScale_2412.ScaleIndex.Count() > 11)
                                {
                                    int valueDD02346 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    decScaleValue = decimal.Parse(valueDD02346.ToString()) / 10;
                                    WeighingComplete(24, MicroScale_2412.ScaleIndex[11], "NO.24", decScaleValue);
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged under WEIGHING and not rethrown, so the reader that raised the
                // event is not disturbed.
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.WEIGHING);
            }
        }

        /// <summary>
        /// Weighing completed
        /// </summary>
        void WeighingComplete(int ChannelNo_Sort, int indexScale, string strChannelNo, decimal WeighingValue)
        {
            // Stores one channel reading against the job at position indexScale of the scheduling
            // queue, writes a weighing record, then refreshes the queue. ChannelNo_Sort only
            // reaches the stored entry when the channel is first added; later readings change
            // WeighingValue alone.
            try
            {
                // Holds the first list entry for strChannelNo, or null, and is used only in the
                // branch where it was found.
                FormulaModel FM_Current;
                // A reading for a job position at or beyond the end of the scheduling queue is not
                // stored anywhere. The queue is still refreshed below.
                if (MicroScale_2412.qScaleSchedulingModels.Count > indexScale)
                {
                    // A missing list is created here so the lookup and add below always have a
                    // list to work on.
                    if (MicroScale_2412.qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels == null)
                    {
                        // The new empty list is attached to the same queue item, so the lookup on
                        // the next line finds a list to search.
                        MicroScale_2412.qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels = new List<FormulaModel>();
                    }
                    // The first entry with this channel number is used.
                    FM_Current = MicroScale_2412.qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels.Where(w => w.ChannelNo == strChannelNo).FirstOrDefault();
                    // Null means this job has no line yet for this channel text, so the reading
                    // creates one.
                    if (FM_Current == null)
                    {
                        // The first reading for a channel only creates its entry, and no weighing
                        // record is written for it. Records are written only when the channel
                        // already has an entry, so from the second reading on.
                        MicroScale_2412.qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels.Add(new FormulaModel()
                        {
                            ChannelNo = strChannelNo,
                            ChannelNo_Sort = ChannelNo_Sort,
                            WeighingValue = WeighingValue
                        });
                    }
                    else
                    {
                        // Every entry with this channel number gets the new value, so duplicate
                        // entries stay in step. The record below takes its channel and material
                        // from the first match only.
                        MicroScale_2412.qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels.ForEach(wv =>
                       {
                           // Matching is by exact text, so "NO.1" and "NO.01" count as different
                           // channels.
                           if (wv.ChannelNo == strChannelNo)
                               wv.WeighingValue = WeighingValue;
                       });

                        // This inner catch logs under ERROR and lets the method carry on. A failed
                        // save therefore does not stop the queue refresh below.
                        try
                        {
                            // A fresh record is built for each reading, so one reading never
                            // changes an earlier record.
                            AutoScale.Model.WeighingRecordModel weighingRecordModel = new Model.WeighingRecordModel();
                            // Work order and batch are read from the job at the moment of the
                            // reading. A later batch change does not alter records already
                            // written.
                            weighingRecordModel.WorkOrderNo = MicroScale_2412.qScaleSchedulingModels.ElementAt(indexScale).WorkOrderNo;
                            // CurrentBatch is read at this moment, so two readings taken either
                            // side of a batch change get different batch values.
                            weighingRecordModel.Batch = MicroScale_2412.qScaleSchedulingModels.ElementAt(indexScale).CurrentBatch;
                            // Equal to strChannelNo, because FM_Current was found by that text.
                            weighingRecordModel.ChannelNo = FM_Current.ChannelNo;
                            // MaterialNo is whatever the matched entry holds. An entry that this
                            // method added on an earlier reading never had MaterialNo set, so its
                            // records carry that property's default value.
                            weighingRecordModel.MaterialNo = FM_Current.MaterialNo;
                            // The reading is divided by 1000 before storage, so a live value of
                            // 1234.5 is saved as 1.2345. This is the reverse of the 1000 factor
                            // applied to recipe targets in the metering setters.
                            weighingRecordModel.WeighingValue = WeighingValue / 1000;

                            // Saved before the queue refresh, so a refresh that reorders or
                            // removes jobs does not affect the record already written.
                            bWeighingRecord.AddRealTimeWeighingRecord(weighingRecordModel);
                        }
                        catch (Exception ex)
                        {
                            // Logged under ERROR rather than WEIGHING, which keeps save failures
                            // apart from handling failures in the log.
                            global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.ERROR);
                        }
                    }
                }
                // Runs after every reading that reaches this method. That includes readings whose
                // job position was past the end of the queue and first-time entries that wrote no
                // record.
                MicroScale_2412.UpdateQueue();

            }
            catch (Exception ex)
            {
                // Any other failure is logged under WEIGHING and swallowed, and that reading is
                // lost.
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.WEIGHING);
            }
        }

        /// <summary>
        /// Starts as an empty string, not null, so a binding that reads it before any assignment
        /// gets "".
        /// </summary>
        string _CorrectBarcode = "";
        /// <summary>
        /// Barcode text with change-only notification, independent of the channel properties.
        /// </summary>
        public string CorrectBarcode
        {
            set
            {
                // String comparison here is ordinal and case-sensitive, so "ab" replacing "AB"
                // counts as a change and raises an event.
                if (_CorrectBarcode != value)
                {
                    _CorrectBarcode = value;
                    // Raised after the new text is stored, so listeners read the updated barcode.
                    OnPropertyChanged("CorrectBarcode");
                }
            }
            get
            {
                return _CorrectBarcode;
            }
        }

    }
}
