/*
 * Holds machine-level operating flags and two status images for binding, raising PropertyChanged
 * only when a value actually changes. Pause and Manual also raise AttributeChange with the
 * matching MachineParametersChangeEnum member and the new value, before PropertyChanged.
 * PlatformUp and PlatformDn switch the platform image when either turns true. ConveyorJogLight
 * picks one of two conveyor arrow images on every change. The two connection flags are plain
 * stored values that notify nobody, and Dispose does nothing.
 */
using System;
using System.ComponentModel;
using SystemEnum = CustomScale.Business.Common.SystemManage.SystemEnum;
using System.Windows.Media.Imaging;
using System.Windows.Media;

namespace CustomScale.Business.PropertyUI
{
    public class MachineParametersNotify : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// 机器参数变更事件处理
        /// </summary>
        /// <param name="MachineParametersType"></param>
        /// <param name="Flag"></param>
        public delegate void AttributeChangeEventArgs(SystemEnum.MachineParametersChangeEnum MachineParametersType, bool Flag);
        /// <summary>
        /// Raised only by Pause and Manual. Auto, ManualMeasurement and the platform and conveyor
        /// flags never raise it.
        /// </summary>
        public event AttributeChangeEventArgs AttributeChange;


        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private bool _Pause = false;
        public bool Pause
        {
            set
            {
                if (_Pause != value)
                {
                    // The field is updated before the event, so a handler that reads Pause back
                    // sees the new value.
                    _Pause = value;
                    if (AttributeChange != null)
                    {
                        AttributeChange(SystemEnum.MachineParametersChangeEnum.Pause, value);
                    }
                    this.OnPropertyChanged("Pause");
                }
            }
            get
            { return _Pause; }
        }

        /// <summary>
        /// Starts true while Manual starts false. Neither setter changes the other, so keeping the
        /// two modes consistent is left to callers.
        /// </summary>
        private bool _Auto = true;
        public bool Auto
        {
            set
            {
                if (_Auto != value)
                {
                    _Auto = value;
                    this.OnPropertyChanged("Auto");
                }
            }
            get
            { return _Auto; }
        }

        private bool _Manual = false;
        public bool Manual
        {
            set
            {
                if (_Manual != value)
                {
                    _Manual = value;
                    // Same order as Pause: field first, then AttributeChange, then
                    // PropertyChanged, and nothing when the value is unchanged.
                    if(AttributeChange != null)
                    {
                        AttributeChange(SystemEnum.MachineParametersChangeEnum.Manual, value);
                    }
                    this.OnPropertyChanged("Manual");
                }
            }
            get
            { return _Manual; }
        }

        private bool _PlatformUp = false;
        public bool PlatformUp
        {
            set
            {
                if (_PlatformUp != value)
                {
                    _PlatformUp = value;
                    // Only a rising edge changes the image. Example: Up true shows the up image,
                    // Up false still shows the up image, and Dn true shows the down image.
                    if (value)
                    {
                        PlatformState = UpPlatformState;
                    }
                    this.OnPropertyChanged("PlatformUp");
                }
            }
            get
            { return _PlatformUp; }
        }

        private bool _PlatformDn = false;
        public bool PlatformDn
        {
            set
            {
                if (_PlatformDn != value)
                {
                    _PlatformDn = value;
                    // Because both flags are independent, they can be true together; PlatformState
                    // then shows whichever became true last.
                    if (value)
                    {
                        PlatformState = DnPlatformState;
                    }
                    this.OnPropertyChanged("PlatformDn");
                }
            }
            get
            { return _PlatformDn; }
        }

        private bool _ConveyorJogLight = false;
        public bool ConveyorJogLight
        {
            set
            {
                if (_ConveyorJogLight != value)
                {
                    _ConveyorJogLight = value;
                    
                    // True selects ConveyorJogg and false selects ConveyorJogw. The guard above
                    // skips unchanged writes, so the image only moves on a real toggle.
                    ConveyorJog = value ? ConveyorJogg : ConveyorJogw;
                    this.OnPropertyChanged("ConveyorJogLight");
                }
            }
            get
            { return _ConveyorJogLight; }
        }

        private bool _ManualMeasurement = false;
        public bool ManualMeasurement
        {
            set
            {
                if (_ManualMeasurement != value)
                {
                    _ManualMeasurement = value;
                    this.OnPropertyChanged("ManualMeasurement");
                }
            }
            get
            { return _ManualMeasurement; }
        }
        /// <summary>
        /// Created once per instance and reused. PlatformState's != check compares object
        /// references, so it sees a change only when switching to a different image object.
        /// </summary>
        private BitmapImage UpPlatformState = new BitmapImage(new Uri("../../Images/PlatUp.png", UriKind.Relative));
        private BitmapImage DnPlatformState = new BitmapImage(new Uri("../../Images/PlatDown.png", UriKind.Relative));
        /// <summary>
        /// The starting image is a separate object from DnPlatformState with the same file, so the
        /// first PlatformDn = true still counts as a change and notifies.
        /// </summary>
        public ImageSource _PlatformState = new BitmapImage(new Uri("../../Images/PlatDown.png", UriKind.Relative));
        public ImageSource PlatformState { get { return _PlatformState; } set { if (_PlatformState != value) { _PlatformState = value; this.OnPropertyChanged("PlatformState"); } } }

        private BitmapImage ConveyorJogg = new BitmapImage(new Uri("../../Images/Arrow9g.png", UriKind.Relative));
        private BitmapImage ConveyorJogw = new BitmapImage(new Uri("../../Images/Arrow9w.png", UriKind.Relative));
        /// <summary>
        /// Likewise separate from ConveyorJogw, so the first toggle to true and back to false swaps
        /// to the cached objects and notifies both times.
        /// </summary>
        public ImageSource _ConveyorJog = new BitmapImage(new Uri("../../Images/Arrow9w.png", UriKind.Relative));
        public ImageSource ConveyorJog { get { return _ConveyorJog; } set { if (_ConveyorJog != value) { _ConveyorJog = value; this.OnPropertyChanged("ConveyorJog"); } } }

        /// <summary>
        /// Raises no PropertyChanged, so a view bound to this flag does not update when it is
        /// written.
        /// </summary>
        private bool _isConnection;
        public bool isConnection
        {
            set{
                _isConnection = value;
            }
            get
            {
                return _isConnection;
            }
        }

        private bool _isNetPingConnection;
        public bool isNetPingConnection
        {
            set
            {
                _isNetPingConnection = value;
            }
            get
            {
                return _isNetPingConnection;
            }
        }

        /// <summary>
        /// Empty: handlers on AttributeChange and PropertyChanged stay attached and all flags keep
        /// their values.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
