/*
 * Displays one bucket as a WPF control made of a number cell, a part-number cell, a picture and a
 * lock icon, and exposes its weighing, lock and material states as dependency properties. A
 * binding to MeteringValue or BucketLockStatus reaches xMeteringValue or xBucketLockStatus, whose
 * change callback calls the CLR setter; that setter stores the value in a second property and
 * updates the child visuals. Both the weighing flag and the status color go through
 * ChangeBucketColor, which also writes LackMaterialState. The plain Bucket_* strings should be set
 * before Loaded, which applies the edge style, copies them into the children and binds them. A
 * double-click on the picture opens a parameter dialog for the bucket's work order.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using AutoScale.Business.Common;
using AutoScale.Forms;
using static AutoScale.UserControls.uc;
using SystemClass = AutoScale.Business.Common.SystemClass;

namespace AutoScale.UserControls
{
    public partial class ucSBucket : UserControl
    {
        public ucSBucket()
        {
            InitializeComponent();
        }
        /// <summary>
        /// BucketLockStatus writes this: 0 when locked and 1 when unlocked. The default is 0.
        /// </summary>
        public int OpenBucketState { get { return (int)GetValue(OpenBucketStateProperty); } set { SetValue(OpenBucketStateProperty, value); } }
        public static readonly DependencyProperty OpenBucketStateProperty = DependencyProperty.RegisterAttached("OpenBucketState", typeof(int), typeof(ucSBucket), new PropertyMetadata(0));

        /// <summary>
        /// Mirrors the BucketNo cell state written by ChangeBucketColor: 2 for red, 1 while
        /// weighing or blue, 0 otherwise.
        /// </summary>
        public int LackMaterialState { get { return (int)GetValue(LackMaterialStateProperty); } set { SetValue(LackMaterialStateProperty, value); } }
        public static readonly DependencyProperty LackMaterialStateProperty = DependencyProperty.RegisterAttached("LackMaterialState", typeof(int), typeof(ucSBucket), new PropertyMetadata(0));

        /// <summary>
        /// The getter reads GradeProperty, not xMeteringValue. A bound value arrives through
        /// xMeteringValue's change callback, which calls this setter.
        /// </summary>
        public bool MeteringValue
        {
            get { return (bool)GetValue(ucSBucket.GradeProperty); }
            set
            {
                SetValue(ucSBucket.GradeProperty, value);
                try
                {
                    // Goes through the isWeighing setter, so the number cell is recolored at once.
                    isWeighing = value;
                }
                catch (Exception) { }
            }
        }

        public static readonly DependencyProperty GradeProperty = DependencyProperty.RegisterAttached("Grade", typeof(bool), typeof(ucSBucket), new UIPropertyMetadata(false));

        /// <summary>
        /// The callback forwards each change to the CLR setter. Without it, a binding would change
        /// only this property and the cell color would stay as it was.
        /// </summary>
        public static readonly DependencyProperty xMeteringValue = DependencyProperty.Register("MeteringValue", typeof(bool), typeof(ucSBucket), new PropertyMetadata(false, new PropertyChangedCallback(
            (DependencyObject p, DependencyPropertyChangedEventArgs args) =>
            {
                ucSBucket uc = (ucSBucket)p;
                uc.MeteringValue = (bool)args.NewValue;
            })));

        public string BucketQtyValue
        {
            get { return (string)GetValue(ucSBucket.xBucketQtyValue); }
            set { SetValue(ucSBucket.xBucketQtyValue, value); }
        }
        public static readonly DependencyProperty xBucketQtyValue = DependencyProperty.Register("BucketQtyValue", typeof(string), typeof(ucSBucket));

        /// <summary>
        /// Same pattern as MeteringValue: the getter reads GradeProperty1, and bound values come in
        /// through xBucketLockStatus's callback.
        /// </summary>
        public bool BucketLockStatus
        {
            get { return (bool)GetValue(ucSBucket.GradeProperty1); }
            set
            {
                SetValue(ucSBucket.GradeProperty1, value);
                try
                {
                    // Locked shows Lock2.png and unlocked shows Unlock2.png. OpenBucketState below
                    // is set to the opposite sense.
                    BucketLock.Source = value ? new BitmapImage(new Uri("../Images/Lock2.png", UriKind.Relative)) : new BitmapImage(new Uri("../Images/Unlock2.png", UriKind.Relative));
                    if (value)
                    {
                        SetValue(ucSBucket.OpenBucketStateProperty, (int)0);
                    }
                    else
                    {
                        SetValue(ucSBucket.OpenBucketStateProperty, (int)1);
                    }
                }
                catch (Exception) { }
            }
        }

        public static readonly DependencyProperty GradeProperty1 = DependencyProperty.RegisterAttached("Grade1", typeof(bool), typeof(ucSBucket), new UIPropertyMetadata(false));

        public static readonly DependencyProperty xBucketLockStatus = DependencyProperty.Register("BucketLockStatus", typeof(bool), typeof(ucSBucket), new PropertyMetadata(false, new PropertyChangedCallback(
            (DependencyObject p, DependencyPropertyChangedEventArgs args) =>
            {
                ucSBucket uc = (ucSBucket)p;
                uc.BucketLockStatus = (bool)args.NewValue;
            })));

        /// <summary>
        /// Write-only. Collapsed hides the lock icon and also frees its layout space.
        /// </summary>
        public bool ShowBucketLock
        {
            set
            {
                BucketLock.Visibility = (value) ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// These are plain properties, not dependency properties. BindData reads Bucket_PN and
        /// Bucket_Img, so a later change shows only after BindData runs again. Bucket_No is copied
        /// into the cell only in UserControl_Loaded.
        /// </summary>
        public string Bucket_No { get; set; }
        public string Bucket_PN { get; set; }
        public string Bucket_ST { get; set; }
        public string Bucket_Img { get; set; }

        BucketsColor _bColor = BucketsColor.Default;
        public BucketsColor BucketStatusColor
        {
            get { return _bColor; }
            // Recolors with the current weighing flag, so changing the status while weighing still
            // leaves the cell in the weighing color.
            set { _bColor = value; ChangeBucketColor(_isWeighing); }
        }

        bool _isWeighing = false;
        /// <summary>
        /// Write-only. Passes the flag to the number cell, then recolors.
        /// </summary>
        public bool isWeighing
        {
            set
            {
                _isWeighing = value;
                BucketNo.isWeighing = value;
                ChangeBucketColor(_isWeighing);
            }
        }

        /// <summary>
        /// Weighing overrides the status: when b is true the Blue case runs whatever
        /// BucketStatusColor holds. Example: with status Red and b true, the result is RGB
        /// (0,254,0), black text and state 1. Once weighing ends, the same call gives (254,0,0),
        /// white text and state 2. Any status other than Red or Blue falls to the default
        /// (68,77,86) with white text and state 0.
        /// </summary>
        private void ChangeBucketColor(bool b)
        {
            switch (b ? BucketsColor.Blue : this.BucketStatusColor)
            {
                case BucketsColor.Red:
                    BucketNo.uColor = System.Windows.Media.Color.FromRgb(254, 000, 000);
                    BucketNo.FontColor = CellFontColor.White;
                    BucketNo.State = 2;
                    LackMaterialState = 2;
                    break;
                case BucketsColor.Blue:
                    BucketNo.uColor = System.Windows.Media.Color.FromRgb(000, 254, 000);
                    BucketNo.FontColor = CellFontColor.Black;
                    BucketNo.State = 1;
                    LackMaterialState = 1;
                    break;
                default:
                    BucketNo.uColor = System.Windows.Media.Color.FromRgb(068, 077, 086);
                    BucketNo.FontColor = CellFontColor.White;
                    BucketNo.State = 0;
                    LackMaterialState = 0;
                    break;
            }
            // The color, font and state set above take effect on the cell only through BindColor.
            BucketNo.BindColor();
        }

        public UserControlStyles TbStyle { get; set; }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Right-edge styles give bd00 a 2-unit right border and widen bd01's right margin to
            // 3. The other listed styles remove the border and keep 1-unit side margins. Any
            // unlisted style leaves the XAML layout as it is.
            switch (this.TbStyle)
            {
                case UserControlStyles.UpSide:
                    BucketNo.ucStyle = UserControlStyles.NoCorner;
                    BucketPN.ucStyle = UserControlStyles.NoCorner;
                    bd00.BorderThickness = new Thickness(000, 000, 000, 000);
                    bd01.Margin = new Thickness(001, 000, 001, 000);
                    BucketPic.ucStyle = UserControlStyles.NoCornerCenter;
                    break;
                case UserControlStyles.DownSide:
                    BucketNo.ucStyle = UserControlStyles.NoCornerCenter;
                    BucketPN.ucStyle = UserControlStyles.NoCorner;
                    bd00.BorderThickness = new Thickness(000, 000, 000, 000);
                    bd01.Margin = new Thickness(001, 000, 001, 000);
                    BucketPic.ucStyle = UserControlStyles.NoCorner;
                    break;
                case UserControlStyles.BothSide:
                    BucketNo.ucStyle = UserControlStyles.NoCorner;
                    BucketPN.ucStyle = UserControlStyles.NoCorner;
                    bd00.BorderThickness = new Thickness(000, 000, 000, 000);
                    bd01.Margin = new Thickness(001, 000, 001, 000);
                    BucketPic.ucStyle = UserControlStyles.NoCorner;
                    break;
                case UserControlStyles.RightUpCorner:
                    BucketNo.ucStyle = UserControlStyles.RightUpCorner;
                    BucketPN.ucStyle = UserControlStyles.RightSide;
                    bd00.BorderThickness = new Thickness(000, 000, 002, 000);
                    bd01.Margin = new Thickness(001, 000, 003, 000);
                    BucketPic.ucStyle = UserControlStyles.RightSide;
                    break;
                case UserControlStyles.RightDownCorner:
                    BucketNo.ucStyle = UserControlStyles.RightSide;
                    BucketPN.ucStyle = UserControlStyles.RightSide;
                    bd00.BorderThickness = new Thickness(000, 000, 002, 000);
                    bd01.Margin = new Thickness(001, 000, 003, 000);
                    BucketPic.ucStyle = UserControlStyles.RightDownCorner;
                    break;
                case UserControlStyles.RightBothCorner:
                    BucketNo.ucStyle = UserControlStyles.RightUpCorner;
                    BucketPN.ucStyle = UserControlStyles.RightSide;
                    bd00.BorderThickness = new Thickness(000, 000, 002, 000);
                    bd01.Margin = new Thickness(001, 000, 003, 000);
                    BucketPic.ucStyle = UserControlStyles.RightDownCorner;
                    break;
                default:
                    break;
            }
            tb01.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(18, 250, 177));

            // Bucket_No has to be in uText before BindData, which binds BucketNo from that text.
            this.BucketNo.uText = this.Bucket_No;
            // Reapplies the color for flags that were set before the control loaded.
            ChangeBucketColor(_isWeighing);
            BindData();
        }

        /// <summary>
        /// Rebinds the number cell with its current text, and refreshes the part-number and picture
        /// cells from Bucket_PN and Bucket_Img. It can be called again after those properties
        /// change.
        /// </summary>
        public void BindData()
        {
            BucketNo.BindData();
            BucketPN.uText = this.Bucket_PN;
            BucketPN.BindData();
            BucketPic.Img = this.Bucket_Img;
            BucketPic.bindData();
        }

        private void BucketPic_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Returns without action when the cell holds no bucket number.
            if (String.IsNullOrWhiteSpace(this.BucketNo.uText)) return;

            // The text must be an integer, because int.Parse throws on anything else.
            int bkNo = int.Parse(this.BucketNo.uText);
            string wo = SystemClass.SRealTimeValue.GetWorkOrderNo(bkNo);

            // Buckets with no mapped work order open no dialog.
            if (String.IsNullOrWhiteSpace(wo)) return;
            frm_ModifyParameter frm = new frm_ModifyParameter(wo, bkNo);
            // The handler is attached before ShowDialog, which blocks until the dialog closes.
            // When the dialog reports a finished update, the handler reloads that work order's
            // parameters.
            frm.FinishUpdate += () =>
            {
                SystemClass.SRealTimeValue.UpdateWorkOrderParameter(wo);
            };
            frm.ShowDialog();
        }
    }
}
