/*
 * Carries one scale's number, displayed weight text and error flag as bindable properties. Each
 * setter raises PropertyChanged on every assignment, even when the value is unchanged.
 */
using System.ComponentModel;

namespace ElmeRen.MicroScale.Business.PropertyUI
{
    public class ScaleRealWeightNotify : INotifyPropertyChanged
    {
        #region Events
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
        /// <summary>
        /// Both strings are null until assigned. The weight is kept as text, so any formatting
        /// happens before it is set.
        /// </summary>
        private string _ScaleNO;
        private string _RealWeight;
        private bool _IsError;

        public string ScaleNO
        {
            get { return _ScaleNO; }
            set
            {
                _ScaleNO = value;
                this.OnPropertyChanged("ScaleNO");
            }
        }

        public string RealWeight
        {
            get { return _RealWeight; }
            set
            {
                _RealWeight = value;
                this.OnPropertyChanged("RealWeight");
            }
        }

        /// <summary>
        /// False by default. The class does not derive it from RealWeight, so callers set it.
        /// </summary>
        public bool IsError
        {
            get { return _IsError; }
            set
            {
                _IsError = value;
                this.OnPropertyChanged("IsError");
            }
        }
    }

}
