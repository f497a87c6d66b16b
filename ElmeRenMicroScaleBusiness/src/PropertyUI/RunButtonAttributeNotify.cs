/*
 * Holds the display state of a run button as bindable properties: caption, background and
 * foreground brushes, enabled flag and font size. Every setter stores the value and raises
 * PropertyChanged unconditionally, with no equality check, so reassigning the same brush or text
 * still refreshes bound views.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace ElmeRen.MicroScale.Business.PropertyUI
{
    public class RunButtonAttributeNotify : INotifyPropertyChanged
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
        /// Caption shown until a state is assigned.
        /// </summary>
        private string _TitleName = "IDLE";
        public string TitleName
        {
            get { return _TitleName; }
            set
            {
                _TitleName = value;
                this.OnPropertyChanged("TitleName");
            }

        }

        /// <summary>
        /// The default background is a fixed RGB colour. A new brush is built for each instance, so
        /// instances do not share a default brush object.
        /// </summary>
        private Brush _Background = new SolidColorBrush(Color.FromRgb(230, 146, 004));
        public Brush Background
        {
            get { return _Background; }
            set
            {
                _Background = value;
                this.OnPropertyChanged("Background");
            }

        }

        private Brush _Foreground = new SolidColorBrush(Colors.White);
        public Brush Foreground
        {
            get { return _Foreground; }
            set
            {
                _Foreground = value;
                this.OnPropertyChanged("Foreground");
            }

        }


        /// <summary>
        /// True by default. The class applies no rule tying it to TitleName or the brushes.
        /// </summary>
        private bool _Enable = true;
        public bool Enable
        {
            get { return _Enable; }
            set
            {
                _Enable = value;
                this.OnPropertyChanged("Enable");
            }

        }

        /// <summary>
        /// 14 by default. Any double is stored, since the setter does no range check.
        /// </summary>
        private double _FontSize = 14;
        public double FontSize
        {
            get { return _FontSize; }
            set
            {
                _FontSize = value;
                this.OnPropertyChanged("FontSize");
            }

        }
    }
}
