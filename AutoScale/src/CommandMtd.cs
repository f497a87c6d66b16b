using System.Windows.Input;

namespace AutoScale
{
    /// <summary>
    /// Window commands bound in XAML through {x:Static local:CommandMtd.*}. The handlers tell the
    /// commands apart by their Text, so F8 keeps the text "F8"; the F8 key raises it, as the
    /// windows that bind it declare no KeyBinding of their own.
    /// </summary>
    public static class CommandMtd
    {
        //手工输入条码
        public static readonly RoutedUICommand F8 = new RoutedUICommand("F8", "F8", typeof(CommandMtd),
            new InputGestureCollection() { new KeyGesture(Key.F8) });
    }
}
