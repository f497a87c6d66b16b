/*
 * Shows or hides the gdSoftDog grid from a boolean dependency property. A binding to
 * SoftDogPicShow reaches xSoftDogPicShow, whose change callback calls the CLR setter; that setter
 * stores the value in GradeProperty1 and sets the grid's visibility.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace AutoScale.UserControls
{
    public partial class ucSoftDogState : UserControl
    {
        public ucSoftDogState()
        {
            InitializeComponent();
        }

        public bool SoftDogPicShow
        {
            // Reads GradeProperty1, the value stored by the setter, not xSoftDogPicShow.
            get { return (bool)GetValue(ucSoftDogState.GradeProperty1); }
            set
            {
                SetValue(ucSoftDogState.GradeProperty1, value);
                try
                {
                    if (value)
                    {
                        gdSoftDog.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        // Collapsed also removes the grid from layout, not just from view.
                        gdSoftDog.Visibility = Visibility.Collapsed;
                    }
                }
                catch (Exception) { }
            }
        }

        public static readonly DependencyProperty GradeProperty1 = DependencyProperty.RegisterAttached("Grade1", typeof(bool), typeof(ucSoftDogState), new UIPropertyMetadata(false));

        public static readonly DependencyProperty xSoftDogPicShow = DependencyProperty.Register("SoftDogPicShow", typeof(bool), typeof(ucSoftDogState), new PropertyMetadata(false, new PropertyChangedCallback(
            (DependencyObject p, DependencyPropertyChangedEventArgs args) =>
            {
                ucSoftDogState uc = (ucSoftDogState)p;
                uc.SoftDogPicShow = (bool)args.NewValue;
            })));
    }
}
