/*
 * Holds the on/off weighing state of eight scale channels, plus an overall weighing flag and a
 * download-complete flag, for UI binding and event listeners. Each property setter does nothing
 * unless the value actually changes. On a change it first raises PropertyChanged with the property
 * name, and then raises its own typed event if anyone has subscribed. The eight channel properties
 * share one MeterChange event and tell themselves apart by a fixed label from "MS.01" to "MS.08".
 * Dispose only switches the channels off, and the events still fire for that.
 */
using System;
using System.ComponentModel;

namespace AutoScale.Business.StationUI.Manual {
    /// <summary>
    /// Each setter calls its handlers synchronously on the caller's thread, so a slow or throwing
    /// subscriber delays or aborts the assignment that triggered it.
    /// </summary>
    public class MeterFlag:INotifyPropertyChanged,IDisposable {
        #region INotifyPropertyChangedד
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no one has subscribed, so setters stay cheap in that case.
        /// </summary>
        private void OnPropertyChanged(string propertyName) {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
        
        #region ι÷ֵ¼
        /// <summary>
        /// The second argument is the hard-coded label of the channel whose flag changed, so one
        /// handler can serve all eight channels.
        /// </summary>
        public delegate void MeterChangeEventArgs(bool isMetering, string strChannelNO);
        public event MeterChangeEventArgs MeterChange;
        /// <summary>
        /// The field starts false, so assigning false to a new instance raises no event at all.
        /// </summary>
        private bool _Metering_NO_01 = false;

        public bool Metering_NO_01 {
            get { return _Metering_NO_01; }
            set {
                // Change guard: assigning the current value again raises nothing. For example,
                // setting true twice in a row notifies only once.
                if (_Metering_NO_01 != value) {
                    _Metering_NO_01 = value;
                    // PropertyChanged runs before MeterChange, so a bound UI already shows the new
                    // value when MeterChange handlers run.
                    OnPropertyChanged("Metering_NO_01");
                    if (MeterChange != null) {
                        MeterChange(value, "MS.01");
                    }
                }
            }
        }

        private bool _Metering_NO_02 = false;

        public bool Metering_NO_02 {
            get { return _Metering_NO_02; }
            set {
                if (_Metering_NO_02 != value) {
                    _Metering_NO_02 = value;
                    OnPropertyChanged("Metering_NO_02");
                    if (MeterChange != null) {
                        MeterChange(value, "MS.02");
                    }
                }
            }
        }

        private bool _Metering_NO_03 = false;

        public bool Metering_NO_03 {
            get { return _Metering_NO_03; }
            set {
                if (_Metering_NO_03 != value) {
                    _Metering_NO_03 = value;
                    OnPropertyChanged("Metering_NO_03");
                    if (MeterChange != null) {
                        MeterChange(value, "MS.03");
                    }
                }
            }
        }

        private bool _Metering_NO_04 = false;

        public bool Metering_NO_04 {
            get { return _Metering_NO_04; }
            set {
                if (_Metering_NO_04 != value) {
                    _Metering_NO_04 = value;
                    OnPropertyChanged("Metering_NO_04");
                    if (MeterChange != null) {
                        MeterChange(value, "MS.04");
                    }
                }
            }
        }

        private bool _Metering_NO_05 = false;

        public bool Metering_NO_05 {
            get { return _Metering_NO_05; }
            set {
                if (_Metering_NO_05 != value) {
                    _Metering_NO_05 = value;
                    OnPropertyChanged("Metering_NO_05");
                    if (MeterChange != null) {
                        MeterChange(value, "MS.05");
                    }
                }
            }
        }

        private bool _Metering_NO_06 = false;

        public bool Metering_NO_06 {
            get { return _Metering_NO_06; }
            set {
                if (_Metering_NO_06 != value) {
                    _Metering_NO_06 = value;
                    OnPropertyChanged("Metering_NO_06");
                    if (MeterChange != null) {
                        MeterChange(value, "MS.06");
                    }
                }
            }
        }

        private bool _Metering_NO_07 = false;

        public bool Metering_NO_07 {
            get { return _Metering_NO_07; }
            set {
                if (_Metering_NO_07 != value) {
                    _Metering_NO_07 = value;
                    OnPropertyChanged("Metering_NO_07");
                    if (MeterChange != null) {
                        MeterChange(value, "MS.07");
                    }
                }
            }
        }

        private bool _Metering_NO_08 = false;

        public bool Metering_NO_08 {
            get { return _Metering_NO_08; }
            set {
                if (_Metering_NO_08 != value) {
                    _Metering_NO_08 = value;
                    OnPropertyChanged("Metering_NO_08");
                    if (MeterChange != null) {
                        MeterChange(value, "MS.08");
                    }
                }
            }
        }
        #endregion

        #region ȫ֪ͨɨԱ¼
        /// <summary>
        /// This flag is not derived from the eight channel flags in this class, so it must be set
        /// on its own even when channels switch on or off.
        /// </summary>
        public delegate void MeteringChangeEventArgs(bool isMetering);
        public event MeteringChangeEventArgs MeteringChange;
        private bool _Metering = false;
        public bool Metering {
            get { return _Metering; }
            set {
                if (_Metering != value) {
                    _Metering = value;
                    OnPropertyChanged("Metering");
                    if (MeteringChange != null) {
                        MeteringChange(value);
                    }
                }
            }
        }
        #endregion

        #region ɼ׼֪ͨ¼
        public delegate void DownloadCompleteChangeEventArgs(bool isDownloadComplete);
        public event DownloadCompleteChangeEventArgs DownloadCompleteChange;
        /// <summary>
        /// This flag starts true, unlike the others. The first assignment of true is therefore
        /// silent, while the first assignment of false raises both PropertyChanged and
        /// DownloadCompleteChange.
        /// </summary>
        private bool _DownloadComplete = true;
        public bool DownloadComplete {
            get { return _DownloadComplete; }
            set {
                if (_DownloadComplete != value) {
                    _DownloadComplete = value;
                    OnPropertyChanged("DownloadComplete");
                    if (DownloadCompleteChange != null) {
                        DownloadCompleteChange(value);
                    }
                }
            }
        }
        #endregion


        /// <summary>
        /// Resets only the eight channel flags. Each one that was true raises PropertyChanged and
        /// then MeterChange(false, label). Metering, DownloadComplete and all subscriptions are
        /// left as they were, so the object stays usable and calling this again raises nothing.
        /// </summary>
        public void Dispose() {
            Metering_NO_01 = false;
            Metering_NO_02 = false;
            Metering_NO_03 = false;
            Metering_NO_04 = false;
            Metering_NO_05 = false;
            Metering_NO_06 = false;
            Metering_NO_07 = false;
            Metering_NO_08 = false;
        }
    }
}
