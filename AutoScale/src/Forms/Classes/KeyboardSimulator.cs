/*
 * Synthesizes key events through the Win32 keybd_event function. KeyDown sends a key with the
 * extended-key flag, and KeyUp sends it with extended-key plus key-up, so callers pair the two to
 * press and release a key.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace AutoScale.Forms.Classes
{
    /// <summary>
    /// KeyboardSimulator 的摘要说明
    /// </summary>
    public class KeyboardSimulator
    {
        public KeyboardSimulator()
        {
        }

        public static class KeyboardSend
        {
            private const int KEYEVENTF_EXTENDEDKEY = 1; //扩展键
            private const int KEYEVENTF_KEYUP = 2; //键松开
            [DllImport("user32.dll")]
            private static extern void keybd_event(
            byte bVk, //虚拟键值
            byte bScan,// 一般为0
            int dwFlags, //这里是整数类型 0 为按下，2为释放
            int dwExtraInfo //这里是整数类型 一般情况下设成为 0
            );
            public static void KeyDown(Keys vKey)
            {
                // The cast to byte keeps only the low 8 bits of Keys, which drops modifier bits:
                // Keys.A | Keys.Shift (0x10041) becomes 0x41.
                keybd_event((byte)vKey, 0, KEYEVENTF_EXTENDEDKEY, 0);
            }
            public static void KeyUp(Keys vKey)
            {
                // The combined flags are 1 | 2 = 3, marking an extended-key release.
                keybd_event((byte)vKey, 0, KEYEVENTF_EXTENDEDKEY | KEYEVENTF_KEYUP, 0);
            }
        }
    }
}
