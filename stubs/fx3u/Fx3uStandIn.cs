// Stand-in for a Mitsubishi FX3U PLC with its Ethernet module: a loopback TCP peer that answers
// MC protocol 1E frames (binary: 00 bit read, 01 word read, 02 bit write, 03 word write,
// 04 random bit write) from an in-memory store of bits and words, keyed by device code and number.
// A word read or write of more than 64 points gets the abnormal end code 5B instead of data.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Stubs.Fx3u
{
    public class Fx3uStandIn : IDisposable
    {
        private readonly TcpListener listener;
        private readonly Dictionary<long, int> store = new Dictionary<long, int>();
        private readonly List<TcpClient> clients = new List<TcpClient>();

        public int Port { get; private set; }

        public Fx3uStandIn(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public int Get(int code, int number)
        {
            lock (store)
            {
                int v;
                return store.TryGetValue(Key(code, number), out v) ? v : 0;
            }
        }

        public void Set(int code, int number, int value)
        {
            lock (store)
            {
                store[Key(code, number)] = value;
            }
        }

        private static long Key(int code, int number)
        {
            return ((long)code << 32) | (uint)number;
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    lock (clients) clients.Add(client);
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                NetworkStream s = client.GetStream();
                while (true)
                {
                    byte sub = ReadExactly(s, 1)[0];
                    byte[] reply;
                    if (sub == 0x04)
                    {
                        byte[] h = ReadExactly(s, 5);
                        int n = h[3] == 0 ? 256 : h[3];
                        byte[] body = ReadExactly(s, n * 7);
                        for (int i = 0; i < n; i++)
                        {
                            Set(BitConverter.ToUInt16(body, i * 7 + 4), BitConverter.ToInt32(body, i * 7), body[i * 7 + 6] == 0 ? 0 : 1);
                        }
                        reply = new byte[] { 0x84, 0x00 };
                    }
                    else
                    {
                        byte[] h = ReadExactly(s, 11);
                        int head = BitConverter.ToInt32(h, 3);
                        int code = BitConverter.ToUInt16(h, 7);
                        int n = h[9] == 0 ? 256 : h[9];
                        reply = Answer(s, sub, head, code, n);
                    }
                    s.Write(reply, 0, reply.Length);
                }
            }
            catch (Exception) { }
            finally
            {
                client.Close();
            }
        }

        private byte[] Answer(NetworkStream s, byte sub, int head, int code, int n)
        {
            List<byte> reply = new List<byte>();
            reply.Add((byte)(sub | 0x80));
            reply.Add(0x00);
            if ((sub == 0x01 || sub == 0x03) && n > 64)
            {
                if (sub == 0x03) ReadExactly(s, n * 2);
                return new byte[] { (byte)(sub | 0x80), 0x5B, 0x00, 0x00 };
            }
            switch (sub)
            {
                case 0x00:
                    // Two points a byte, the first in the high half.
                    for (int i = 0; i < n; i += 2)
                    {
                        reply.Add((byte)((Get(code, head + i) << 4) | (i + 1 < n ? Get(code, head + i + 1) : 0)));
                    }
                    break;
                case 0x01:
                    // Each code and number keeps one value here, so a word read or write of a bit
                    // device code gives or sets one stored point per word. An FX3U handles bit
                    // devices in word units as sixteen points a word.
                    for (int i = 0; i < n; i++)
                    {
                        reply.AddRange(BitConverter.GetBytes((ushort)Get(code, head + i)));
                    }
                    break;
                case 0x02:
                    byte[] bits = ReadExactly(s, (n + 1) / 2);
                    for (int i = 0; i < n; i++)
                    {
                        Set(code, head + i, ((i % 2 == 0 ? bits[i / 2] >> 4 : bits[i / 2]) & 0x0F) == 0 ? 0 : 1);
                    }
                    break;
                case 0x03:
                    byte[] words = ReadExactly(s, n * 2);
                    for (int i = 0; i < n; i++)
                    {
                        Set(code, head + i, BitConverter.ToUInt16(words, i * 2));
                    }
                    break;
                default:
                    throw new InvalidOperationException("subheader " + sub);
            }
            return reply.ToArray();
        }

        private static byte[] ReadExactly(NetworkStream s, int count)
        {
            byte[] b = new byte[count];
            int got = 0;
            while (got < count)
            {
                int r = s.Read(b, got, count - got);
                if (r == 0) throw new SocketException((int)SocketError.ConnectionReset);
                got += r;
            }
            return b;
        }

        public void Dispose()
        {
            listener.Stop();
            lock (clients)
            {
                foreach (TcpClient c in clients) c.Close();
            }
        }
    }
}
