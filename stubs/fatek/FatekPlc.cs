// Stand-in for a Fatek FBs PLC behind its Ethernet module: a loopback TCP peer that answers FBs frames
// (STX + station + command + data + 2-character byte sum + ETX) from an in-memory store of relays and
// registers: 44/45 read/write continuous discretes, 46/47 read/write continuous registers, 48/49 mixed
// read/write, 4E loop-back. A frame whose sum does not match is answered with error code 5.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs.Fatek
{
    /// <summary>
    /// Each accepted connection gets its own background thread, which collects bytes up to ETX
    /// (starting over at each STX) and sends back the reply Answer builds. All threads share one
    /// store under a lock, so a write from one client shows in the next read from any other. A
    /// point never written reads as "0" for a 5-character discrete and "0000" otherwise. A
    /// 7-character 32-bit point is kept as its two 16-bit halves, so DD00100 and D00100/D00101 are
    /// the same data. Dispose stops the listener, which ends the accept loop.
    /// </summary>
    public class FatekPlc : IDisposable
    {
        TcpListener listener;

        /// <summary>
        /// Discretes (M0100) hold "0"/"1", 16-bit registers (D00100) 4 hex digits; a 32-bit register
        /// (DD00100) is the pair D00101 (high word) and D00100 (low word).
        /// </summary>
        Dictionary<string, string> store = new Dictionary<string, string>();

        List<TcpClient> clients = new List<TcpClient>();

        /// <summary>
        /// Listens on 127.0.0.1; port 0 takes a free one (see Port).
        /// </summary>
        public FatekPlc(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public string Get(string point)
        {
            lock (store)
            {
                if (point.Length == 7)
                {
                    string low = point.Substring(1);
                    return Get(Next(low, 1)) + Get(low);
                }
                string value;
                return store.TryGetValue(point, out value) ? value : (point.Length == 5 ? "0" : "0000");
            }
        }

        public void Set(string point, string value)
        {
            lock (store)
            {
                if (point.Length == 7)
                {
                    string low = point.Substring(1);
                    Set(Next(low, 1), value.Substring(0, 4));
                    Set(low, value.Substring(4, 4));
                    return;
                }
                store[point] = value;
            }
        }

        void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    lock (clients) { clients.Add(client); }
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            catch (InvalidOperationException) { }
        }

        void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    StringBuilder frame = new StringBuilder();
                    int b;
                    while ((b = stream.ReadByte()) >= 0)
                    {
                        if (b == 0x02) { frame.Clear(); }
                        frame.Append((char)b);
                        if (b == 0x03)
                        {
                            byte[] reply = Encoding.ASCII.GetBytes(Answer(frame.ToString()));
                            stream.Write(reply, 0, reply.Length);
                            frame.Clear();
                        }
                    }
                }
                catch (Exception) { }
            }
        }

        string Answer(string frame)
        {
            string head = frame.Substring(1, 4);
            string body = frame.Substring(0, frame.Length - 3);
            if (Sum(body) != frame.Substring(frame.Length - 3, 2))
            {
                return Frame(head, "5");
            }
            string data = frame.Substring(5, frame.Length - 8);
            int count = data.Length >= 2 ? Convert.ToInt32(data.Substring(0, 2), 16) : 0;
            StringBuilder answer = new StringBuilder("0");
            int pos = 2;
            switch (head.Substring(2))
            {
                case "44":
                case "46":
                    string start = data.Substring(2);
                    for (int i = 0; i < count; i++) { answer.Append(Get(Next(start, i))); }
                    break;
                case "45":
                case "47":
                    string first = ReadAddress(data, ref pos);
                    for (int i = 0; i < count; i++)
                    {
                        int width = Width(first);
                        Set(Next(first, i), data.Substring(pos, width));
                        pos += width;
                    }
                    break;
                case "48":
                    for (int i = 0; i < count; i++) { answer.Append(Get(ReadAddress(data, ref pos))); }
                    break;
                case "49":
                    for (int i = 0; i < count; i++)
                    {
                        string point = ReadAddress(data, ref pos);
                        Set(point, data.Substring(pos, Width(point)));
                        pos += Width(point);
                    }
                    break;
                case "4E":
                    answer.Append(data);
                    break;
                default:
                    return Frame(head, "4");
            }
            return Frame(head, answer.ToString());
        }

        /// <summary>
        /// An address is its letters and 5 digits after R or D (R00100, DD00100), else 4 (M0100, WM0000).
        /// </summary>
        static string ReadAddress(string data, ref int pos)
        {
            int end = pos;
            while (char.IsLetter(data[end])) { end++; }
            end += "RD".IndexOf(data[end - 1]) >= 0 ? 5 : 4;
            string point = data.Substring(pos, end - pos);
            pos = end;
            return point;
        }

        static int Width(string point)
        {
            return point.Length == 5 ? 1 : (point.Length == 6 ? 4 : 8);
        }

        static string Next(string point, int index)
        {
            int letters = 0;
            while (char.IsLetter(point[letters])) { letters++; }
            string number = point.Substring(letters);
            return point.Substring(0, letters) + (int.Parse(number) + index * (point.Length == 7 ? 2 : 1)).ToString(new string('0', number.Length));
        }

        static string Sum(string text)
        {
            return (Encoding.ASCII.GetBytes(text).Sum(b => (int)b) % 256).ToString("X2");
        }

        static string Frame(string head, string answer)
        {
            string body = "\u0002" + head + answer;
            return body + Sum(body) + "\u0003";
        }

        /// <summary>
        /// Stops listening and drops the open connections, as a PLC that goes away.
        /// </summary>
        public void Dispose()
        {
            listener.Stop();
            lock (clients) { clients.ForEach(c => c.Close()); }
        }
    }
}
