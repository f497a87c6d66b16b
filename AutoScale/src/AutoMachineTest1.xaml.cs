/*
 * Fills a WPF window's list control, dddd, with seven fixed rows and shows a message box when the
 * tank control raises its click event. The rows live in an ObservableCollection that is bound as
 * the control's ItemsSource before any rows are added. Each row is a cTest, which holds plain
 * text, two brushes and a border thickness for the item template to bind to.
 */
using System.Collections.ObjectModel;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using AutoScale.UserControls;
using Common;


namespace AutoScale
{
    /// <summary>
    /// AutoMachineTest1.xaml 的交互逻辑
    /// </summary>
    public partial class AutoMachineTest1 : Window
    {
        /// <summary>
        /// An ObservableCollection raises change notifications, so rows added after it is bound
        /// still appear in the list.
        /// </summary>
        ObservableCollection<cTest> Items2 = new ObservableCollection<cTest>();
        public AutoMachineTest1()
        {
            InitializeComponent();
            // This runs after InitializeComponent because dddd is only created there, and touching
            // it earlier would hit a null reference.
            InitLoad();
        }
        /// <summary>
        /// Shows BucketNO in a modal box, which blocks the UI thread until the user closes it.
        /// </summary>
        private void ccTank_ccClick(string BucketNO, string WorkOrderNo, object obj)
        {
              MessageBox.Show(BucketNO);
        }
        private void InitLoad()
        {
            // The source is bound before the Add calls; this order works only because the
            // collection reports each addition to the control.
            dddd.ItemsSource = Items2;
            // The first row differs from the rest: bb is red, and the thickness (0,1,0,1) draws
            // both top and bottom edges. Every later row uses (0,0,0,1), a bottom edge only, so
            // stacked rows share single dividing lines.
            Items2.Add(new cTest() { Title2 = "1111", Path = "Path12123123123", Value = "qweeqwe", bb = new SolidColorBrush(Colors.Red), borderThickness = new Thickness(0, 1, 0, 1), bbb = new SolidColorBrush(Colors.White) });
            Items2.Add(new cTest() { Title2 = "1111", Path = "Path12123123123", Value = "qweeqwe", bb = new SolidColorBrush(Colors.White), borderThickness = new Thickness(0, 0, 0, 1), bbb = new SolidColorBrush(Colors.White) });
            Items2.Add(new cTest() { Title2 = "1111", Path = "Path12123123123", Value = "qweeqwe", bb = new SolidColorBrush(Colors.White), borderThickness = new Thickness(0, 0, 0, 1), bbb = new SolidColorBrush(Colors.White) });
            Items2.Add(new cTest() { Title2 = "1111", Path = "Path12123123123", Value = "qweeqwe", bb = new SolidColorBrush(Colors.White), borderThickness = new Thickness(0, 0, 0, 1), bbb = new SolidColorBrush(Colors.White) });
            Items2.Add(new cTest() { Title2 = "1111", Path = "Path12123123123", Value = "qweeqwe", bb = new SolidColorBrush(Colors.White), borderThickness = new Thickness(0, 0, 0, 1), bbb = new SolidColorBrush(Colors.White) });
            Items2.Add(new cTest() { Title2 = "1111", Path = "Path12123123123", Value = "qweeqwe", bb = new SolidColorBrush(Colors.White), borderThickness = new Thickness(0, 0, 0, 1), bbb = new SolidColorBrush(Colors.White) });
            Items2.Add(new cTest() { Title2 = "1111", Path = "Path12123123123", Value = "qweeqwe", bb = new SolidColorBrush(Colors.White), borderThickness = new Thickness(0, 0, 0, 1), bbb = new SolidColorBrush(Colors.White) });

        }
    }
    /// <summary>
    /// cTest has no INotifyPropertyChanged, so setting a property after binding does not refresh
    /// the view. Replacing the item in the collection does.
    /// </summary>
    public class cTest
    {
        private string _Title2;
        private string _Path;
        private string _Value;
        private System.Windows.Media.Brush _bb;
        private System.Windows.Thickness _borderThickness;
        private System.Windows.Media.Brush _bbb;
        public string Title2
        {
            get
            {
                return _Title2;
            }

            set
            {
                _Title2 = value;
            }
        }

        public string Path
        {
            get
            {
                return _Path;
            }

            set
            {
                _Path = value;
            }
        }

        public string Value
        {
            get
            {
                return _Value;
            }

            set
            {
                _Value = value;
            }
        }

        public System.Windows.Media.Brush bb
        {
            get
            {
                return _bb;
            }

            set
            {
                _bb = value;
            }
        }

        public System.Windows.Thickness borderThickness
        {
            get
            {
                return _borderThickness;
            }

            set
            {
                _borderThickness = value;
            }
        }

        public System.Windows.Media.Brush bbb
        {
            get
            {
                return _bbb;
            }

            set
            {
                _bbb = value;
            }
        }
    }


}
