using System.Windows.Controls;

namespace AutoScale.UserControls
{
    /// <summary>
    /// Current order, material, set and live weight of the online manual scale, all bound to the DataContext.
    /// </summary>
    public partial class ucManualScaleInfo : UserControl
    {
        public ucManualScaleInfo()
        {
            InitializeComponent();
        }
    }
}
