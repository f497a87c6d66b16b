/*
 * A lookless control with no logic of its own; its look comes from a style keyed by its type.
 */
using System.Windows.Controls;
using System.Windows;

namespace AutoScale.UserControls
{
    public class ccControlButton : Control
    {
        static ccControlButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ccControlButton), new FrameworkPropertyMetadata(typeof(ccControlButton)));
        }
    }
}
