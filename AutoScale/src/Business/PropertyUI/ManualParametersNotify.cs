/*
 * Keeps a set of flags, a decimal value and a MachineNO string for binding. Four setters raise
 * PropertyChanged on every assignment, equal value or not, while the two ready flags raise
 * nothing.
 */
using System;
using System.ComponentModel;

namespace AutoScale.Business.PropertyUI
{
    public class ManualParametersNotify : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        
        private Boolean _PCReady = false;
        public Boolean PCReady
        {
            get { return _PCReady; }
            // No notification here, so a binding on PCReady or PLCReady shows a new value only
            // when it reads the property again.
            set { _PCReady = value; }
        }

        private Boolean _PLCReady = false;
        public Boolean PLCReady
        {
            get { return _PLCReady; }
            set { _PLCReady = value; }
        }

        /// <summary>
        /// Starts true, so bindings show the abnormal state until something sets it to false.
        /// </summary>
        private Boolean _CommunicationAbnormal = true;
        public Boolean CommunicationAbnormal
        {
            get { return _CommunicationAbnormal; }
            set { _CommunicationAbnormal = value; OnPropertyChanged("CommunicationAbnormal"); }
        }

        private decimal _ScaleRealValue = 0M;
        public decimal ScaleRealValue
        {
            get { return _ScaleRealValue; }
            set { _ScaleRealValue = value; OnPropertyChanged("ScaleRealValue"); }
        }

        private Boolean _PLCState = false;
        public Boolean PLCState
        {
            get { return _PLCState; }
            set { _PLCState = value; OnPropertyChanged("PLCState"); }
        }

        private string _MachineNO = "";
        public string MachineNO
        {
            get { return _MachineNO; }
            set { _MachineNO = value; OnPropertyChanged("MachineNO"); }
        }
    }
}
