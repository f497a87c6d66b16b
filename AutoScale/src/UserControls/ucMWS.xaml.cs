/*
 * Shows a weighing station's formula, batch and weights through dependency properties. It builds
 * eight material cells in code, and their backgrounds follow nine boolean state properties. Each
 * state property's change callback recolours either the station border or one material cell.
 * Material numbers and the three work-order rows are plain setters that write text and colours
 * directly.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace AutoScale.UserControls
{
    /// <summary>
    /// Multi-material weighing station (manualscale, ManualScalePowder, ManualScaleLANVETIX): the
    /// running formula and batch, set and live weight, the eight materials of the station (each
    /// lit while it weighs) and the next three work orders.
    /// </summary>
    public partial class ucMWS : UserControl
    {
        /// <summary>
        /// Bindings use the registered name, for example "Batch", not the field name xBatch.
        /// </summary>
        public static readonly DependencyProperty xBatch = DependencyProperty.Register("Batch", typeof(string), typeof(ucMWS));
        public static readonly DependencyProperty xCurrentBatch = DependencyProperty.Register("CurrentBatch", typeof(string), typeof(ucMWS));
        public static readonly DependencyProperty xFormulaNo = DependencyProperty.Register("FormulaNo", typeof(string), typeof(ucMWS));
        public static readonly DependencyProperty xSetValue = DependencyProperty.Register("SetValue", typeof(string), typeof(ucMWS));
        public static readonly DependencyProperty xRealScaleValue = DependencyProperty.Register("RealScaleValue", typeof(string), typeof(ucMWS));
        /// <summary>
        /// ScaleState drives the station border; ScaleState1 to ScaleState8 drive material cells 1
        /// to 8.
        /// </summary>
        public static readonly DependencyProperty xScaleState = RegisterState("ScaleState", 0);
        public static readonly DependencyProperty xScaleState1 = RegisterState("ScaleState1", 1);
        public static readonly DependencyProperty xScaleState2 = RegisterState("ScaleState2", 2);
        public static readonly DependencyProperty xScaleState3 = RegisterState("ScaleState3", 3);
        public static readonly DependencyProperty xScaleState4 = RegisterState("ScaleState4", 4);
        public static readonly DependencyProperty xScaleState5 = RegisterState("ScaleState5", 5);
        public static readonly DependencyProperty xScaleState6 = RegisterState("ScaleState6", 6);
        public static readonly DependencyProperty xScaleState7 = RegisterState("ScaleState7", 7);
        public static readonly DependencyProperty xScaleState8 = RegisterState("ScaleState8", 8);

        /// <summary>
        /// Static brushes shared by every instance of the control.
        /// </summary>
        static readonly Brush RunningBrush = new SolidColorBrush(Color.FromRgb(0x66, 0xcc, 0x00));
        static readonly Brush WaitingBrush = new SolidColorBrush(Color.FromRgb(0xE6, 0x92, 0x04));
        static readonly Brush IdleBrush = new SolidColorBrush(Color.FromRgb(68, 77, 86));

        // index 0 is the station, 1-8 its materials
        private static DependencyProperty RegisterState(string name, int index)
        {
            // The callback fires only when the value changes, so the starting colours are the
            // IdleBrush set in the constructor.
            return DependencyProperty.Register(name, typeof(bool), typeof(ucMWS), new PropertyMetadata(false, (p, args) =>
            {
                ucMWS m = (ucMWS)p;
                bool on = (bool)args.NewValue;
                if (index == 0) m.bdState.Background = on ? RunningBrush : WaitingBrush;
                else m.bdMaterials[index - 1].Background = on ? RunningBrush : IdleBrush;
            }));
        }

        private Border[] bdMaterials = new Border[8];
        private TextBlock[] tbMaterials = new TextBlock[8];

        public ucMWS()
        {
            InitializeComponent();
            // The cells are appended in order 1 to 8; gdMaterials decides where each one sits.
            for (int i = 0; i < 8; i++)
            {
                tbMaterials[i] = new TextBlock() { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
                bdMaterials[i] = new Border() { Background = IdleBrush, Margin = new Thickness(1), Child = tbMaterials[i] };
                gdMaterials.Children.Add(bdMaterials[i]);
            }
        }

        /// <summary>
        /// Write-only: each setter puts the material number into its own cell.
        /// </summary>
        public string MaterialNo1 { set { tbMaterials[0].Text = value; } }
        public string MaterialNo2 { set { tbMaterials[1].Text = value; } }
        public string MaterialNo3 { set { tbMaterials[2].Text = value; } }
        public string MaterialNo4 { set { tbMaterials[3].Text = value; } }
        public string MaterialNo5 { set { tbMaterials[4].Text = value; } }
        public string MaterialNo6 { set { tbMaterials[5].Text = value; } }
        public string MaterialNo7 { set { tbMaterials[6].Text = value; } }
        public string MaterialNo8 { set { tbMaterials[7].Text = value; } }

        public string WO1_Value { set { tbWO1.Text = value; } }
        public string WO1_Batch { set { tbWO1B.Text = value; } }
        /// <summary>
        /// Each colour setter recolours both the work-order text and its batch text.
        /// </summary>
        public uc.WoScheduleColor WO1_Color { set { SetColor(value, tbWO1, tbWO1B); } }
        public string WO2_Value { set { tbWO2.Text = value; } }
        public string WO2_Batch { set { tbWO2B.Text = value; } }
        public uc.WoScheduleColor WO2_Color { set { SetColor(value, tbWO2, tbWO2B); } }
        public string WO3_Value { set { tbWO3.Text = value; } }
        public string WO3_Batch { set { tbWO3B.Text = value; } }
        public uc.WoScheduleColor WO3_Color { set { SetColor(value, tbWO3, tbWO3B); } }

        // The same colours as the work-order rows of ucSWS.
        private static void SetColor(uc.WoScheduleColor c, TextBlock wo, TextBlock batch)
        {
            // Finished is black and Running is green; any other value gets the orange waiting
            // colour.
            Brush b = c == uc.WoScheduleColor.Finished ? Brushes.Black : (c == uc.WoScheduleColor.Running ? RunningBrush : WaitingBrush);
            wo.Foreground = b;
            batch.Foreground = b;
        }
    }
}
