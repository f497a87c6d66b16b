using System.Windows;

namespace ElmeRen.MicroScale.Business.Common.SystemManage
{
    /// <summary>
    /// 提示框的按钮: only OK (the one kind LogicALay asks for). LogicALay named it under
    /// AutoScale.Common.Enum.MessageEnum: a namespace AutoScale.Common cannot exist in this assembly (it would
    /// hide the root Common from every AutoScale.* file), so it stands here.
    /// </summary>
    public enum NotificationShowType
    {
        OnlyOKButton
    }

    /// <summary>
    /// 提示框: shows the message to the operator and returns the button pressed
    /// </summary>
    public class NotificationWindow
    {
        public MessageBoxResult Open(string message, NotificationShowType type = NotificationShowType.OnlyOKButton)
        {
            return MessageBox.Show(message, "", MessageBoxButton.OK);
        }
    }
}
