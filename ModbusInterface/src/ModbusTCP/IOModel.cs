/*
 * Holds one Modbus point as an array of 16-bit words and gives typed views over those same words,
 * so setting any view changes what the others return. The server reads and writes the raw words
 * directly, and the rest of the program uses the typed properties.
 */
using System;
using System.Text;

namespace ModbusTCP.DTC
{
    /// <summary>
    /// 一个Modbus点: IOAddress 为起始地址(0起). 寄存器点占 Length 个寄存器:
    /// Int16Value 1个, IntValue/FloatValue 2个(高字在前), StringValue 每个寄存器2个字符(先高字节);
    /// 线圈/输入状态点用 BitValue
    /// </summary>
    public class IOModel
    {
        /// <summary>
        /// Raw register contents. The size is fixed at construction and is the point's register
        /// count.
        /// </summary>
        private ushort[] words;

        public IOModel(string title, string ioAddress, int length)
        {
            Title = title;
            IOAddress = ioAddress;
            words = new ushort[length];
        }

        public string Title { get; set; }

        public string IOAddress { get; set; }

        public bool BitValue { get; set; }

        public int Length
        {
            get { return words.Length; }
        }

        public ushort GetWord(int index)
        {
            return words[index];
        }

        public void SetWord(int index, ushort value)
        {
            words[index] = value;
        }

        public string StringValue
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (ushort w in words)
                {
                    // Zero bytes are skipped instead of ending the string, so words {0x4142,
                    // 0x4300} read as "ABC".
                    if ((w >> 8) != 0) sb.Append((char)(w >> 8));
                    if ((w & 0xFF) != 0) sb.Append((char)(w & 0xFF));
                }
                return sb.ToString();
            }
            set
            {
                byte[] b = Encoding.ASCII.GetBytes(value);
                // Every word is written. Missing characters become zero bytes, and characters past
                // Length*2 are dropped: with Length 2, "HELLO" becomes 0x4845, 0x4C4C.
                for (int i = 0; i < words.Length; i++)
                {
                    int high = i * 2 < b.Length ? b[i * 2] : 0;
                    int low = i * 2 + 1 < b.Length ? b[i * 2 + 1] : 0;
                    words[i] = (ushort)(high * 256 + low);
                }
            }
        }

        public Int16 Int16Value
        {
            get { return (Int16)words[0]; }
            set { words[0] = (ushort)value; }
        }

        public int IntValue
        {
            // The first word goes into the upper half, so words 0x1234, 0x5678 read as 0x12345678,
            // and 0xFFFF, 0xFFFF read as -1.
            get { return (words[0] << 16) | words[1]; }
            set
            {
                words[0] = (ushort)(value >> 16);
                words[1] = (ushort)value;
            }
        }

        public float FloatValue
        {
            // The 32 bits are reinterpreted, not converted numerically. For example, 1.0f is
            // stored as 0x3F80, 0x0000.
            get { return BitConverter.ToSingle(BitConverter.GetBytes(IntValue), 0); }
            set { IntValue = BitConverter.ToInt32(BitConverter.GetBytes(value), 0); }
        }
    }
}
