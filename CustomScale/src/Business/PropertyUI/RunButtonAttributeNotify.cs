/*
 * Holds the caption, colours, enabled state and font size of a run-status button for binding.
 * Every setter stores the value and raises PropertyChanged unconditionally, even when the value is
 * unchanged. It starts enabled, captioned IDLE, with white text on an RGB 230, 146, 4 background
 * at size 14.
 */
using System.ComponentModel;
using System.Windows.Media;

namespace CustomScale.Business.PropertyUI
{
    /// <summary>
    /// 运行状态按钮参数
    /// </summary>
    public class RunButtonAttributeNotify : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }


        private string _TitleName = "IDLE";
        public string TitleName
        {
            // There is no equality guard: every assignment, including null or the same text, is
            // stored and notified.
            set { 
                _TitleName = value;
                OnPropertyChanged("TitleName");
            }
            get { return _TitleName; }
        }

        /// <summary>
        /// Each instance builds its own brush, so the default brushes are not shared between
        /// buttons. An unfrozen brush belongs to the thread that created the instance.
        /// </summary>
        private Brush _Background = new SolidColorBrush(Color.FromRgb(230, 146, 4));
        public Brush Background
        {
            set
            {
                _Background = value;
                OnPropertyChanged("Background");
            }
            get { return _Background; }
        }

        private Brush _Foreground = new SolidColorBrush(Colors.White);
        public Brush Foreground
        {
            set
            {
                _Foreground = value;
                OnPropertyChanged("Foreground");
            }
            get { return _Foreground; }
        }

        /// <summary>
        /// Stored and notified like the others. This class does not tie the flag to the caption or
        /// colours, so callers set them together.
        /// </summary>
        private bool _Enable = true;
        public bool Enable
        {
            set
            {
                _Enable = value;
                OnPropertyChanged("Enable");
            }
            get { return _Enable; }
        }

        private double _FontSize = 14;
        public double FontSize
        {
            set
            {
                _FontSize = value;
                OnPropertyChanged("FontSize");
            }
            get { return _FontSize; }
        }
    }
}
