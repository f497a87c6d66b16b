/*
 * Shows one hopper cell made of a number cell, a material-name cell and two lock icons, and
 * restyles those child controls as its properties change. Bound boolean properties enter through
 * registered dependency properties. Their change callbacks call the CLR setters, which store the
 * value in a second attached property and then update an image or the colour. The number cell's
 * colour comes from ChangeBucketColor, where the weighing flag overrides the status colour. Border
 * layout and the number text are applied only in UserControl_Loaded, so TbStyle and Bucket_No must
 * be set before the control loads, while the material name can be reapplied later through
 * BindData.
 */
using Common;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using static AutoScale.UserControls.uc;
using System.Windows.Media.Imaging;

namespace AutoScale.UserControls
{
    /// <summary>
    /// ucBucketMS.xaml 的交互逻辑
    /// </summary>
    public partial class ucBucketMS : UserControl
    {
        //控件边框样式
        private UserControlStyles _tbStyle;
        //自定义背景颜色
        private BucketsColor _bColor = BucketsColor.Default;
        // 斗号
        private string _Bucket_No;
        // 物料名称
        private string _Bucket_PN;
        // 状态
        private string _Bucket_ST;

        /// <summary>
        /// Set through isWeighing; while true, the number cell uses the Blue case regardless of
        /// BucketStatusColor.
        /// </summary>
        private bool _isWeighing = false;

        public ucBucketMS()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Shared by both lock indicators: true shows this image, false the one below. The pack
        /// URIs resolve inside the AutoScale assembly, and each control instance creates its own
        /// pair.
        /// </summary>
        BitmapImage LockBucketImageSource = new BitmapImage(new Uri("/AutoScale;component/Images/Lock2.png", UriKind.Relative));
        BitmapImage UnLockBucketImageSource = new BitmapImage(new Uri("/AutoScale;component/Images/UnLock2.png", UriKind.Relative));

        #region Grade定义

        //开启/停止称量
        public bool MeteringValue
        {
            get
            {
                // Reads the attached Grade value written by the setter, not the value held by
                // xMeteringValue.
                return ((bool)GetValue(GradeProperty));

            }

            // Besides storing the value, pushes it into isWeighing so the number cell recolours at
            // once.
            set
            {
                SetValue(GradeProperty, value);
                try
                {
                    isWeighing = value;
                }
                catch (Exception exc)
                {
                }
            }
        }
        //配方称量状态
        public static readonly DependencyProperty GradeProperty =
                DependencyProperty.RegisterAttached("Grade",
                                                    typeof(Boolean),
                                                    typeof(ucBucketMS),
                                                    new UIPropertyMetadata(false));
        /// <summary>
        /// Binding target registered as MeteringValue; the callback forwards each changed value to
        /// the CLR setter so the recolouring runs. It fires only on a change, so the default false
        /// never triggers it.
        /// </summary>
        public static readonly DependencyProperty xMeteringValue =
             DependencyProperty.Register("MeteringValue", typeof(bool),
                 typeof(ucBucketMS), new PropertyMetadata(false, (p, args) =>
                 {
                     ucBucketMS tb = p as ucBucketMS;
                     tb.MeteringValue = (bool)args.NewValue;
                 }));


        public string BucketQtyValue
        {
            get
            {
                return ((string)GetValue(xBucketQtyValue));
            }
            set
            {
                SetValue(xBucketQtyValue, value);
            }
        }
        /// <summary>
        /// Registered without metadata, so the default is null and no callback runs; setting it
        /// only stores the value for XAML bindings to read.
        /// </summary>
        public static readonly DependencyProperty xBucketQtyValue =
             DependencyProperty.Register("BucketQtyValue", typeof(string),
                 typeof(ucBucketMS));

        #region BucketLock

        //料斗加料锁状态
        public bool BucketLockStatus
        {
            get
            {
                return ((bool)GetValue(GradeProperty1));

            }

            // Stores the value, then swaps the feed-lock icon: true shows the Lock2 image, false
            // the UnLock2 image.
            set
            {
                SetValue(GradeProperty1, value);
                try
                {
                    BucketLock.Source = value ? LockBucketImageSource : UnLockBucketImageSource;
                }
                catch (Exception exc)
                {
                }
            }
        }
        /// <summary>
        /// Backing store used by the BucketLockStatus getter and setter; the bound value itself
        /// lives in xBucketLockStatus.
        /// </summary>
        public static readonly DependencyProperty GradeProperty1 =
             DependencyProperty.RegisterAttached("Grade1",
                                                 typeof(Boolean),
                                                 typeof(ucBucketMS),
                                                 new UIPropertyMetadata(false));
        //绑定
        public static readonly DependencyProperty xBucketLockStatus =
             DependencyProperty.Register("BucketLockStatus", typeof(bool),
                 typeof(ucBucketMS), new PropertyMetadata(false, (p, args) =>
                 {
                     // Forwards a changed binding value to the CLR setter so the icon follows the
                     // bound state.
                     ucBucketMS tb = p as ucBucketMS;
                     tb.BucketLockStatus = (bool)args.NewValue;
                 }));

        //卸料锁状态
        public bool DischargeBucketLockStatus
        {
            get
            {
                return ((bool)GetValue(GradeProperty2));

            }

            // Same pattern as BucketLockStatus, but drives the discharge-lock icon.
            set
            {
                SetValue(GradeProperty2, value);
                try
                {
                    DischargeBucketLock.Source = value ? LockBucketImageSource : UnLockBucketImageSource;
                }
                catch (Exception exc)
                {
                }
            }
        }
        public static readonly DependencyProperty GradeProperty2 =
             DependencyProperty.RegisterAttached("Grade2",
                                                 typeof(Boolean),
                                                 typeof(ucBucketMS),
                                                 new UIPropertyMetadata(false));
        //绑定
        public static readonly DependencyProperty xDischargeBucketLockStatus =
             DependencyProperty.Register("DischargeBucketLockStatus", typeof(bool),
                 typeof(ucBucketMS), new PropertyMetadata(false, (p, args) =>
                 {
                     ucBucketMS tb = p as ucBucketMS;
                     tb.DischargeBucketLockStatus = (bool)args.NewValue;
                 }));

        /// <summary>
        /// Write-only; Collapsed removes the icon from layout instead of leaving an empty gap.
        /// </summary>
        public bool ShowBucketLock
        {
            set
            {

                BucketLock.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public bool ShowDischargeBucketLock
        {
            set
            {
                DischargeBucketLock.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }
        #endregion

        #endregion

        public string Bucket_No
        {
            get
            {
                return _Bucket_No;
            }
            set
            {
                _Bucket_No = value;
            }
        }

        public string Bucket_PN
        {
            get
            {
                return _Bucket_PN;
            }
            set
            {
                _Bucket_PN = value;
            }
        }

        public string Bucket_ST
        {
            get
            {
                return _Bucket_ST;
            }
            set
            {
                _Bucket_ST = value;
            }
        }

        public uc.BucketsColor BucketStatusColor
        {
            get
            {
                return _bColor;
            }
            // Re-evaluates the colour with the current weighing flag, so while weighing is on a
            // new status colour is stored but stays hidden until weighing turns off.
            set
            {
                _bColor = value;

                ChangeBucketColor(_isWeighing);
            }
        }

        /// <summary>
        /// Write-only; every assignment recolours the number cell, even when the value is
        /// unchanged.
        /// </summary>
        public bool isWeighing
        {
            set
            {
                _isWeighing = value;
                ChangeBucketColor(_isWeighing);
            }
        }

        /// <summary>
        /// Picks the effective colour: b true forces Blue, otherwise the stored status colour is
        /// used. Example: status Red with b false gives RGB(254,0,0) and white text; status Red
        /// with b true takes the Blue case, RGB(0,254,0) with black text. BindColor then applies
        /// the chosen values to the child cell.
        /// </summary>
        private void ChangeBucketColor(bool b)
        {
            BucketsColor mColor = b ? BucketsColor.Blue: BucketStatusColor;
            switch (mColor)
            {
                case BucketsColor.Red:
                    BucketNo.uColor = System.Windows.Media.Color.FromRgb(254, 0, 0);
                    BucketNo.FontColor = CellFontColor.White;
                    break;
                case BucketsColor.Blue:
                    BucketNo.uColor = System.Windows.Media.Color.FromRgb(0, 254, 0);
                    BucketNo.FontColor = CellFontColor.Black;
                    break;
                // Default and any other enum value fall back to dark grey RGB(68,77,86) with white
                // text.
                default:
                    BucketNo.uColor = System.Windows.Media.Color.FromRgb(68, 77, 86);
                    BucketNo.FontColor = CellFontColor.White;
                    break;
            }
            BucketNo.BindColor();
        }

        public uc.UserControlStyles TbStyle
        {
            get
            {
                return _tbStyle;

            }
            set
            {
                _tbStyle = value;
            }
        }

        /// <summary>
        /// Applies layout once per load from TbStyle: the two cells get a matching edge style, and
        /// the outer border bd00 gets a 2-pixel left or right edge plus a bottom edge for the lower
        /// corners. Example: RightDownCorner gives bd00 a thickness of (0,0,2,2) and bd01 a bottom
        /// margin of 4 so it clears that edge.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            switch (TbStyle)
            {
                case UserControlStyles.LeftUpCorner:
                    // Only the number cell takes the corner style; the material cell below it uses
                    // the plain side style.
                    BucketNo.ucStyle = UserControlStyles.LeftUpCorner;
                    BucketPN.ucStyle = UserControlStyles.LeftSide;
                    bd00.BorderThickness = new Thickness(2, 0, 0, 0);
                    bd01.Margin = new Thickness(3, 0, 1, 2);
                    break;
                case UserControlStyles.LeftSide:
                    BucketNo.ucStyle = UserControlStyles.LeftSide;
                    BucketPN.ucStyle = UserControlStyles.LeftSide;
                    bd00.BorderThickness = new Thickness(2, 0, 0, 0);
                    bd01.Margin = new Thickness(3, 0, 1, 2);
                    break;
                case UserControlStyles.LeftDownCorner:
                    // For the lower corners both cells use the side style; the corner shows only
                    // through bd00's bottom edge.
                    BucketNo.ucStyle = UserControlStyles.LeftSide;
                    BucketPN.ucStyle = UserControlStyles.LeftSide;
                    bd00.BorderThickness = new Thickness(2, 0, 0, 2);
                    bd01.Margin = new Thickness(3, 0, 1, 4);
                    break;
                case UserControlStyles.RightUpCorner:
                    BucketNo.ucStyle = UserControlStyles.RightUpCorner;
                    BucketPN.ucStyle = UserControlStyles.RightSide;
                    bd00.BorderThickness = new Thickness(0, 0, 2, 0);
                    bd01.Margin = new Thickness(1, 0, 3, 2);
                    break;
                case UserControlStyles.RightSide:
                    BucketNo.ucStyle = UserControlStyles.RightSide;
                    BucketPN.ucStyle = UserControlStyles.RightSide;
                    bd00.BorderThickness = new Thickness(0, 0, 2, 0);
                    bd01.Margin = new Thickness(1, 0, 3, 2);
                    break;
                case UserControlStyles.RightDownCorner:
                    BucketNo.ucStyle = UserControlStyles.RightSide;
                    BucketPN.ucStyle = UserControlStyles.RightSide;
                    bd00.BorderThickness = new Thickness(0, 0, 2, 2);
                    bd01.Margin = new Thickness(1, 0, 3, 4);
                    break;

                // Any other style leaves borders and margins as defined in XAML.
                default:
                    break;
            }

            this.tb01.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(18, 250, 177));

            // The number text is copied only here, so a Bucket_No set after loading does not reach
            // the cell.
            BucketNo.uText = Bucket_No;
            ChangeBucketColor(_isWeighing);

            BindData();
        }

        /// <summary>
        /// Refreshes both child cells, but re-copies only the material name, so it can be called
        /// after changing Bucket_PN.
        /// </summary>
        public void BindData()
        {
            BucketNo.BindData();
            BucketPN.uText = Bucket_PN;
            BucketPN.BindData();
        }
    }
}
