/*
 * Holds machine mode flags, platform and conveyor indicator images, connection flags and license
 * feature text as bindable state. It raises PropertyChanged when a notifying property actually
 * changes. Setting PlatformUp or PlatformDn to true, or changing ConveyorJogLight, also swaps the
 * matching image property, so a bound view gets two notifications in order: first the image, then
 * the flag. The images are loaded once per instance from relative paths and then reused. Dispose
 * does not release them.
 */
using System;
using System.ComponentModel;
using System.Windows.Media.Imaging;
namespace ElmeRen.MicroScale.Business.PropertyUI
{
    public class MachineParametersNotify:INotifyPropertyChanged,IDisposable
    {

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event only when a handler is attached; with no subscribers a changed value is
        /// stored silently.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #region  private fields
        /// <summary>
        /// Auto starts true and Manual false, but the two setters are independent: setting one
        /// never changes the other.
        /// </summary>
        private bool _Auto = true;
        private bool _Manual = false;
        private bool _PlatformUp = false;
        private bool _PlatformDn = false;
        private bool _ConveyorJogLight = false;
        private bool _ManualMeasurement = false;
        
        /// <summary>
        /// Preloaded so that flag changes only swap references instead of loading files each time.
        /// </summary>
        private BitmapImage UpPlatformState = new BitmapImage(new Uri("../../Images/PlatUp.png", UriKind.Relative));
        private BitmapImage DnPlatformState = new BitmapImage(new Uri("../../Images/PlatDown.png", UriKind.Relative));
        /// <summary>
        /// Public field, so writing it directly skips PropertyChanged. It starts as its own
        /// instance rather than DnPlatformState, so the first PlatformDn = true still counts as a
        /// change under the reference comparison in PlatformState, and a notification is raised.
        /// </summary>
        public System.Windows.Media.ImageSource _PlatformState = new BitmapImage(new Uri("../../Images/PlatDown.png", UriKind.Relative));

        private BitmapImage ConveyorJogg = new BitmapImage(new Uri("../../Images/Arrow9g.png", UriKind.Relative));
        private BitmapImage ConveyorJogw = new BitmapImage(new Uri("../../Images/Arrow9w.png", UriKind.Relative));
        public System.Windows.Media.ImageSource _ConveyorJog = new BitmapImage(new Uri("../../Images/Arrow9w.png", UriKind.Relative));
        #endregion

        #region public fields access
        public bool Auto
        {
            get
            {
                return _Auto;
            }
            set
            {

                if (_Auto != value)
                {
                    _Auto = value;
                    OnPropertyChanged("Auto");
                }

            }
        }
        public bool Manual
        {
            get
            {
                return _Manual;
            }
            set
            {

                if (_Manual != value)
                {
                    _Manual = value;
                    OnPropertyChanged("Manual");
                }
            }
        }
        public bool PlatformUp
        {
            get
            {
                return _PlatformUp;
            }
            set
            {
                if (_PlatformUp != value)
                {
                    _PlatformUp = value;
                    // Only a rise to true picks an image; setting PlatformUp to false leaves the
                    // picture as it is. Example: Up true shows the up image, Up false keeps it,
                    // and only PlatformDn true switches to the down image.
                    if (value)
                    {
                        PlatformState = UpPlatformState;
                    }
                    OnPropertyChanged("PlatformUp");
                }

            }
        }
        public bool PlatformDn
        {
            get
            {
                return _PlatformDn;
            }
            set
            {
                if (_PlatformDn != value)
                {
                    _PlatformDn = value;
                    if (value)
                    {
                        PlatformState = DnPlatformState;
                    }
                    OnPropertyChanged("PlatformDn");
                }
            }
        }
        public bool ConveyorJogLight
        {
            get
            {
                return _ConveyorJogLight;
            }
            set
            {
                if (_ConveyorJogLight != value)
                {
                    _ConveyorJogLight = value;
                    // True selects ConveyorJogg and false selects ConveyorJogw, so unlike the
                    // platform flags both directions update the image.
                    ConveyorJog= value ? ConveyorJogg : ConveyorJogw;
                    OnPropertyChanged("ConveyorJogLight"); 

                }
            }
        }
        public bool ManualMeasurement
        {
            get
            {
                return _ManualMeasurement;
            }
            set
            {
                if (_ManualMeasurement != value)
                {
                    _ManualMeasurement = value;
                    OnPropertyChanged("ManualMeasurement");
                }
            }
        }
        

        public System.Windows.Media.ImageSource PlatformState
        {
            get
            {
                return _PlatformState;
            }
            set
            {
                // ImageSource values are compared by reference, so two separately loaded copies of
                // the same file count as different.
                if (_PlatformState != value)
                {
                    _PlatformState = value;
                    
                    OnPropertyChanged("PlatformState");
                }
            }
        }
        public System.Windows.Media.ImageSource ConveyorJog
        {
            get
            {
                return _ConveyorJog;
            }
            set
            {
                if (_ConveyorJog != value)
                {
                    _ConveyorJog = value;

                    OnPropertyChanged("ConveyorJog");
                }
            }
        }

        /// <summary>
        /// Plain auto-properties: changing these raises no PropertyChanged, so bound views do not
        /// refresh from them.
        /// </summary>
        public bool isConnection { get; set; }
        public bool isNetPingConnection { get; set; }
        #endregion


        #region License Info
        private string _LicensedFeatures = "";
        private string _ExpiredFeatures = "";
        private string _TimeLimitedFeatures = "";
        public string LicensedFeatures
        {
            get
            {
                return _LicensedFeatures;
            }

            set
            {
                // Strings are compared by value, so assigning equal text raises nothing.
                if (_LicensedFeatures != value)
                {
                    _LicensedFeatures = value;

                    OnPropertyChanged("LicensedFeatures"); 

                }
            }
        }
        public string ExpiredFeatures
        {
            get
            {
                return _ExpiredFeatures;
            }

            set
            {
                if (_ExpiredFeatures != value)
                {
                    _ExpiredFeatures = value;

                    OnPropertyChanged("ExpiredFeatures"); 

                }
            }
        }
        public string TimeLimitedFeatures
        {
            get
            {
                return _TimeLimitedFeatures;
            }

            set
            {
                if (_TimeLimitedFeatures != value)
                {
                    _TimeLimitedFeatures = value;

                    OnPropertyChanged("TimeLimitedFeatures"); 

                }
            }
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Empty, so event subscribers and the loaded images are not released here.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion

    }
}
