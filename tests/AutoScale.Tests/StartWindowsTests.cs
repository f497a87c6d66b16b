/*
 * Checks the start windows from the built program without running WPF. The program's g.resources
 * stream provides the pages as BAML and the pictures, and window and control types are loaded
 * reflection-only so that their handlers' IL can be walked. Compiled loads and caches those
 * assemblies. Il turns a method body into offset, opcode and operand triples, Num reads the number
 * an instruction carries, and Reached follows one case of a method's first switch to the calls it
 * makes. The remaining tests drive the MES line receiver over TCP, the work-order queue in the
 * database, and the language dictionaries' keys.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Resources;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Net.Sockets;
using System.Reflection.Emit;
using System.Threading;
using AutoScale.BLL;
using TcpTxRx;
using UserAuthority.dbHelper;
using Xunit;

namespace AutoScale.Tests
{
    /// <summary>
    /// The start windows' parts that run without WPF: the MES message receiver they create when
    /// MESExist is set, and the order queue with its skip (function button WO_Switch).
    /// </summary>
    public class StartWindowsTests
    {
        [Theory]
        [InlineData("ElmeRenMachine.xaml")]
        [InlineData("ElmeRenMachine_OPC.xaml")]
        [InlineData("ElmeRenMachine_MTBS.xaml")]
        public void StartPageOfEachCommTypeIsCompiledIntoTheProgram(string startupUri)
        {
            Assembly exe = typeof(B_MainForm).Assembly;
            // Each startup page must appear under its lowercased .baml key:
            // ElmeRenMachine_OPC.xaml is stored as elmerenmachine_opc.baml.
            using (Stream s = exe.GetManifestResourceStream(exe.GetName().Name + ".g.resources"))
            using (ResourceReader r = new ResourceReader(s))
                Assert.Contains(Path.ChangeExtension(startupUri, ".baml").ToLowerInvariant(), r.Cast<DictionaryEntry>().Select(e => (string)e.Key));
        }

        [Fact]
        public void EveryPictureThePagesAndCodeNameIsAPictureInTheProgramsResources()
        {
            Assembly exe = typeof(B_MainForm).Assembly;
            Dictionary<string, byte[]> res = new Dictionary<string, byte[]>();
            // Every resource is copied into a byte array under its key, so pages can be searched
            // as text and pictures checked by their first bytes.
            using (ResourceReader r = new ResourceReader(exe.GetManifestResourceStream("AutoScale.g.resources")))
                foreach (DictionaryEntry e in r) { MemoryStream m = new MemoryStream(); ((Stream)e.Value).CopyTo(m); res[(string)e.Key] = m.ToArray(); }
            // The code's strings (UTF-16 at either byte alignment) resolve from the program's root, a page's from its own place.
            Regex uri = new Regex(@"[A-Za-z0-9_./;]*Images/[A-Za-z0-9_/]+\.(png|jpg)");
            byte[] b = File.ReadAllBytes(exe.Location);
            // Paths found in the program file resolve from the root, and those found in a page
            // resolve from that page's key. Distinct then drops paths named in several places.
            List<string> named = new[] { 0, 1 }.SelectMany(o => uri.Matches(Encoding.Unicode.GetString(b, o, b.Length - o)).Cast<Match>().Select(m => Resolve("", m.Value)))
                .Concat(res.Where(p => p.Key.EndsWith(".baml")).SelectMany(p => uri.Matches(Encoding.UTF8.GetString(p.Value)).Cast<Match>().Select(m => Resolve(p.Key, m.Value)))).Distinct().ToList();
            // A path known to be used guards against the search finding nothing, which would let
            // Assert.All pass on an empty list.
            Assert.Contains("images/machine/alarmlist2.png", named);
            // Each picture must be a resource whose first bytes are a PNG (0x89, 'P') or JPEG
            // (0xFF, 0xD8) signature. The failing path becomes the assertion's message.
            Assert.All(named, n => Assert.True(res.ContainsKey(n) && (res[n][0] == 0x89 && res[n][1] == (byte)'P' || res[n][0] == 0xFF && res[n][1] == 0xD8), n));
        }

        static string Resolve(string page, string u)
        {
            // Adding 10 rather than 11 keeps the slash after ";component", so
            // "/AutoScale;component/Images/a.png" becomes "/Images/a.png", which resolves from the
            // root to "images/a.png".
            int c = u.IndexOf(";component/");
            // A relative path resolves against the page's key: "../Images/x.png" from
            // "usercontrols/uc.baml" becomes "images/x.png". With an empty page the base is the
            // root.
            return new Uri(new Uri("http://program/" + page), c < 0 ? u : u.Substring(c + 10)).AbsolutePath.TrimStart('/').ToLowerInvariant();
        }

        /// <summary>
        /// The run button hands its click the state BoolMultiConvertEnum folds the line's flags into
        /// (error, pause, running, ready, auto, none); each must reach the start windows' case for it:
        /// standby (auto) the licence check before the start, running the pause, paused the resume, manual
        /// the manual screen, ready and error nothing. In standby the auto/manual button switches to manual.
        /// WPF does not load under Mono, so the converter and the windows are read as compiled.
        /// </summary>
        [Fact]
        public void EachRunStateOfTheRunButtonReachesItsCaseInTheStartWindows()
        {
            MethodInfo convert = Compiled("CustomControl.dll", "CustomControl.UserClass.BoolMultiConvertEnum").GetMethod("Convert");
            // The state is found as the local variable typed SRunEnum in Convert's body, and its
            // slot index is what the stores below are matched against.
            int state = convert.GetMethodBody().LocalVariables.First(l => l.LocalType.Name == "SRunEnum").LocalIndex;
            List<Tuple<int, OpCode, object>> c = Il(convert);
            // Collects each constant loaded just before a store into that slot. Starting at 1
            // keeps c[k - 1] inside the list.
            int[] states = Enumerable.Range(1, c.Count - 1).Where(k => c[k].Item2.Name.StartsWith("stloc") && Num(c[k]) == state && c[k - 1].Item2.Name.StartsWith("ldc.i4"))
                .Select(k => Num(c[k - 1])).ToArray();
            // The last six stores are kept, in the order Convert makes them, so states[4] is the
            // fifth value (auto in the summary's order), the one the standby assertions use.
            states = states.Skip(states.Length - 6).ToArray();
            foreach (string window in new[] { "ElmeRenMachine", "ElmeRenMachine_OPC", "ElmeRenMachine_MTBS" })
            {
                Type w = Compiled("AutoScale.exe", "AutoScale." + window);
                // Each expected string lines up with the state value in the same position, and an
                // empty string means the case makes none of the watched calls.
                Assert.Equal(new[] { "", "ONS_Pause(0)", "ONS_Pause(1)", "", "ct_LicenseEvent ONSystemRun", "ONShowManual" },
                    states.Select(v => Reached(w.GetMethod("ccSRun_ccClick", BindingFlags.NonPublic | BindingFlags.Instance), v)).ToArray());
                Assert.Equal("ONS_SystemAM(0)", Reached(w.GetMethod("FunBtn_AutoManualMode", BindingFlags.NonPublic | BindingFlags.Instance), states[4]));
            }
        }

        /// <summary>The run, pause, manual-screen, restart and auto/manual calls of the case a method's first switch takes for the value, up to the case's first jump or return.</summary>
        static string Reached(MethodInfo m, int v)
        {
            List<Tuple<int, OpCode, object>> il = Il(m);
            // Only the method's first switch is read, and its operand holds the case start offsets
            // produced by Il.
            int sw = il.FindIndex(i => i.Item2 == OpCodes.Switch);
            int[] targets = (int[])il[sw].Item3;
            List<string> calls = new List<string>();
            // A value past the end of the table starts at the instruction after the switch, where
            // the default path begins. The walk stops at an unconditional branch or a return,
            // while conditional branches do not end it.
            for (int k = il.FindIndex(i => i.Item1 == (v < targets.Length ? targets[v] : il[sw + 1].Item1)); il[k].Item2.FlowControl != FlowControl.Branch && il[k].Item2.FlowControl != FlowControl.Return; k++)
            {
                // For call instructions the operand is a metadata token, resolved in the method's
                // module to get the called method's name.
                string name = il[k].Item2.FlowControl == FlowControl.Call ? m.Module.ResolveMethod((int)il[k].Item3).Name : "";
                if (new[] { "ct_LicenseEvent", "ONSystemRun", "ONShowManual", "OnS_SystemRestart" }.Contains(name)) calls.Add(name);
                // These two calls take an int argument, read from the constant loaded just before
                // the call: ONS_Pause(1) means ldc.i4.1 preceded it.
                if (name == "ONS_Pause" || name == "ONS_SystemAM") calls.Add(name + "(" + Num(il[k - 1]) + ")");
            }
            return string.Join(" ", calls);
        }

        [Theory]
        [InlineData("ElmeRenMachine")]
        [InlineData("ElmeRenMachine_OPC")]
        [InlineData("ElmeRenMachine_MTBS")]
        public void TheFunctionButtonsReachTheWindowsHandlers(string window)
        {
            // A control of the program's own joins its events from the page's BAML when the window loads:
            // the page names each handler, a method of the window that fits the event.
            Assembly exe = typeof(B_MainForm).Assembly;
            string baml;
            using (ResourceReader r = new ResourceReader(exe.GetManifestResourceStream("AutoScale.g.resources")))
                baml = new StreamReader((Stream)r.Cast<DictionaryEntry>().First(e => (string)e.Key == window.ToLowerInvariant() + ".baml").Value, Encoding.UTF8).ReadToEnd();
            Type w = Compiled("AutoScale.exe", "AutoScale." + window), fb = Compiled("AutoScale.exe", "AutoScale.UserControls.ucFuncButton");
            foreach (string e in new[] { "ClickReset", "AutoManualMode", "FuntionButtonClick" })
            {
                // Up to 8 non-word bytes may separate an event name from its handler name in the
                // record, such as "ClickReset" followed by "FunBtn_ClickReset".
                Assert.Matches(e + @"\W{1,8}FunBtn_" + e, baml);
                // The handler fits when its parameter types match those of the event delegate's
                // Invoke, position for position.
                Assert.Equal(fb.GetEvent(e).EventHandlerType.GetMethod("Invoke").GetParameters().Select(p => p.ParameterType),
                    w.GetMethod("FunBtn_" + e, BindingFlags.NonPublic | BindingFlags.Instance).GetParameters().Select(p => p.ParameterType));
            }
        }

        /// <summary>A type of the compiled program, read reflection-only against the WPF reference assemblies the build used.</summary>
        static Type Compiled(string file, string type)
        {
            // FrameworkReferences is an assembly metadata entry on the test assembly naming the
            // folder of the WPF reference assemblies.
            string refs = typeof(StartWindowsTests).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "FrameworkReferences").Value;
            // The lock guards the shared cache and the one-time registration of the resolve
            // handler, which happens on the first call while the cache is still empty.
            lock (compiled)
            {
                if (compiled.Count == 0)
                    AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve += (s, e) =>
                    {
                        string name = new AssemblyName(e.Name).Name, local = Path.Combine(Path.GetDirectoryName(typeof(B_MainForm).Assembly.Location), name);
                        // Dependencies are looked up in order: a .dll, then a .exe, in the
                        // program's folder, then the reference folder, then by full name.
                        return File.Exists(local + ".dll") ? Assembly.ReflectionOnlyLoadFrom(local + ".dll") : File.Exists(local + ".exe") ? Assembly.ReflectionOnlyLoadFrom(local + ".exe")
                            : File.Exists(Path.Combine(refs, name + ".dll")) ? Assembly.ReflectionOnlyLoadFrom(Path.Combine(refs, name + ".dll")) : Assembly.ReflectionOnlyLoad(e.Name);
                    };
                if (!compiled.ContainsKey(file))
                    compiled[file] = Assembly.ReflectionOnlyLoadFrom(Path.Combine(Path.GetDirectoryName(typeof(B_MainForm).Assembly.Location), file));
                // GetType with true throws when the type is missing, so a renamed window fails the
                // test instead of giving null.
                return compiled[file].GetType(type, true);
            }
        }
        /// <summary>
        /// Reflection-only assemblies by file name, shared by every test in the class and touched
        /// only inside Compiled's lock.
        /// </summary>
        static readonly Dictionary<string, Assembly> compiled = new Dictionary<string, Assembly>();

        /// <summary>The instructions of a compiled method: offset, opcode, operand (a branch's or switch's target offsets).</summary>
        static List<Tuple<int, OpCode, object>> Il(MethodInfo m)
        {
            // Every OpCodes field keyed by its Value. Two-byte opcodes have negative values, such
            // as 0xFE01 taken as a short.
            Dictionary<short, OpCode> ops = typeof(OpCodes).GetFields().Select(f => (OpCode)f.GetValue(null)).ToDictionary(o => o.Value);
            byte[] b = m.GetMethodBody().GetILAsByteArray();
            List<Tuple<int, OpCode, object>> il = new List<Tuple<int, OpCode, object>>();
            for (int i = 0; i < b.Length;)
            {
                int at = i;
                // A 0xFE byte starts a two-byte opcode, rebuilt into the same negative short the
                // dictionary uses as its key.
                OpCode op = ops[b[i] == 0xFE ? unchecked((short)(0xFE00 | b[i + 1])) : b[i]];
                i += op.Size;
                object arg = null;
                switch (op.OperandType)
                {
                    case OperandType.InlineNone: break;
                    // Branch targets count from the next instruction: a br.s at offset 10 with
                    // operand 5 has i = 11 here, so its target is 11 + 1 + 5 = 17.
                    case OperandType.ShortInlineBrTarget: arg = i + 1 + (sbyte)b[i]; i += 1; break;
                    case OperandType.ShortInlineI: arg = (int)(sbyte)b[i]; i += 1; break;
                    case OperandType.ShortInlineVar: arg = (int)b[i]; i += 1; break;
                    case OperandType.InlineVar: arg = (int)BitConverter.ToUInt16(b, i); i += 2; break;
                    // 8-byte operands are skipped and left null.
                    case OperandType.InlineI8: case OperandType.InlineR: i += 8; break;
                    case OperandType.InlineBrTarget: arg = i + 4 + BitConverter.ToInt32(b, i); i += 4; break;
                    case OperandType.InlineSwitch:
                        // A switch holds a count n and then n offsets, each relative to the end of
                        // the whole instruction: with n = 3 starting at i, end is i + 16.
                        int n = BitConverter.ToInt32(b, i), end = i + 4 + 4 * n;
                        arg = Enumerable.Range(0, n).Select(k => end + BitConverter.ToInt32(b, i + 4 + 4 * k)).ToArray();
                        i = end;
                        break;
                    // Every other operand is 4 bytes (tokens, ldc.i4 values and the like) and is
                    // kept as an int.
                    default: arg = BitConverter.ToInt32(b, i); i += 4; break;
                }
                il.Add(Tuple.Create(at, op, arg));
            }
            return il;
        }

        /// <summary>The number an ldc.i4 / stloc instruction carries, in its operand or its name (ldc.i4.3, stloc.1).</summary>
        static int Num(Tuple<int, OpCode, object> i)
        {
            // Short forms carry the number in an operand. Forms with no operand carry it after the
            // last dot of the name, so "ldc.i4.3" gives 3 and "stloc.1" gives 1.
            return i.Item3 != null ? (int)i.Item3 : int.Parse(i.Item2.Name.Substring(i.Item2.Name.LastIndexOf('.') + 1));
        }

        [Fact]
        public void MesMessageLinesRaiseGetMessageAndUnknownOnesAreRefused()
        {
            using (DR dr = new DR(0))
            {
                List<Function.MessageType> got = new List<Function.MessageType>();
                // Subscribers run on the receiver's thread, so the list is locked both on add and
                // on read.
                dr.GetMessage += mt => { lock (got) got.Add(mt); };
                using (TcpClient client = new TcpClient("127.0.0.1", dr.Port))
                {
                    StreamReader reader = new StreamReader(client.GetStream());
                    StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                    client.ReceiveTimeout = 5000;
                    writer.WriteLine("SendWorkOrder");
                    Assert.Equal("OK", reader.ReadLine());
                    // A line the receiver does not know, such as "refreshwo", is answered NG. So
                    // is the number 99.
                    writer.WriteLine("refreshwo");
                    Assert.Equal("NG", reader.ReadLine());
                    writer.WriteLine("99");
                    Assert.Equal("NG", reader.ReadLine());
                    // The message type's number is accepted in place of its name.
                    writer.WriteLine(((int)Function.MessageType.ManualRefreshWO).ToString());
                    Assert.Equal("OK", reader.ReadLine());
                }
                // Only the two accepted lines raise GetMessage; the refused ones raise nothing.
                lock (got) Assert.Equal(new[] { Function.MessageType.SendWorkOrder, Function.MessageType.ManualRefreshWO }, got.ToArray());
            }
        }

        [Fact]
        public void SkippedOrderGoesBackToWaitingBehindTheOthersInTheQueue()
        {
            DB db = new DB();
            db.ExecuteNonQuery("delete from [t_WorkOrder] where [WorkOrderNo] like 'UW-%'");
            // UW-3 is in state 3, and the queue assertion below leaves it out. UW-1 (state 1,
            // created first) comes ahead of UW-2 (state 0).
            db.ExecuteNonQuery("insert into [t_WorkOrder]([WorkOrderNo],[FormulaCode],[TargetBatchNum],[OrderState],[CreateTime]) values('UW-1','F1',5,1,@t1),('UW-2','F2',3,0,@t2),('UW-3','F3',2,3,@t2)",
                db.CreateParameter("@t1", new DateTime(2020, 1, 1)), db.CreateParameter("@t2", new DateTime(2020, 1, 2)));
            B_MainForm b = new B_MainForm();
            Func<string[]> queue = () => b.GetWorkOrderList().Rows.Cast<DataRow>().Select(r => r["WorkOrderNo"] + ":" + r["OrderState"]).Where(x => x.StartsWith("UW-")).ToArray();
            Assert.Equal(new[] { "UW-1:1", "UW-2:0" }, queue());
            Assert.True(b.CanJumpOrderQueue());

            // Skipping UW-1 puts it back in state 0, behind UW-2, which was already waiting.
            b.UpdateJumpState("UW-1");
            Assert.Equal(new[] { "UW-2:0", "UW-1:0" }, queue());
            db.ExecuteNonQuery("delete from [t_WorkOrder] where [WorkOrderNo] like 'UW-%'");
        }

        [Fact]
        public void EachLanguageMenuFindsItsDictionaryWithEveryZhCnKey()
        {
            // BaseWindow's M025-M028, M053, M061, M062 hand these cultures to ucMenu3._changeLanguage, which merges
            // "Resources/Resources.{culture}.xaml"; the keys are the x:Key strings (BAML string records, 0x20).
            Assembly exe = typeof(B_MainForm).Assembly;
            Dictionary<string, byte[]> baml = new Dictionary<string, byte[]>();
            using (Stream s = exe.GetManifestResourceStream(exe.GetName().Name + ".g.resources"))
            using (ResourceReader r = new ResourceReader(s))
                foreach (DictionaryEntry e in r)
                {
                    MemoryStream m = new MemoryStream();
                    ((Stream)e.Value).CopyTo(m);
                    baml[(string)e.Key] = m.ToArray();
                }
            Func<string, string[]> keys = lang =>
            {
                string page = "resources/resources." + lang.ToLowerInvariant() + ".baml";
                Assert.Contains(page, baml.Keys);
                byte[] b = baml[page];
                // A string record is byte 0x20 followed by a size byte equal to the string length
                // plus 4, then two bytes not checked here, a length byte and the ASCII text.
                // "LoginUser" is 0x20, 13, x, x, 9, then its 9 characters.
                return Enumerable.Range(0, b.Length - 5).Where(i => b[i] == 0x20 && b[i + 1] == b[i + 4] + 4 && i + 5 + b[i + 4] <= b.Length)
                    .Select(i => Encoding.ASCII.GetString(b, i + 5, b[i + 4])).Where(k => Regex.IsMatch(k, @"^\w+$")).ToArray();
            };
            string[] zh = keys("zh-CN");
            Assert.Contains("LoginUser", zh);
            foreach (string lang in new[] { "zh-TW", "en-US", "id-ID", "vi-VN", "th-TH", "ko-KR", "es-ES" })
                Assert.Equal(zh, keys(lang));
        }
    }
}
