/*
 * Forwards mouse enter and leave on the menu to two events, passing the menu itself, after the
 * base handling has run.
 */
using System.Windows.Input;

namespace AutoScale.UserControls
{
    /// <summary>
    /// 菜单的鼠标移入/移出通知(M1010 的菜单接这两个事件)
    /// </summary>
    public partial class ucMenu3
    {
        public delegate void MenuMouseEventArgs(object obj);
        public event MenuMouseEventArgs MenuMouseEnter;
        public event MenuMouseEventArgs MenuMouseLeave;

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            // With no subscriber the event is skipped.
            if (MenuMouseEnter != null) MenuMouseEnter(this);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            if (MenuMouseLeave != null) MenuMouseLeave(this);
        }
    }
}
