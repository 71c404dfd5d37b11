using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ObviRo;
using Xunit;

namespace ElectronicJournalView.Tests
{
    /// <summary>
    /// Reading a register through CommunicationHelper against the stand-in register
    /// (stubs/FakeRegister, a copy of its sample journal per test) over UDP on loopback; the
    /// serial line is read in MainWindowTests. NetworkCom's exchanges are tried against a UDP
    /// peer in the test that answers as each case needs.
    /// </summary>
    public class CommunicationTests : IDisposable
    {
        /// <summary>
        /// The metadata is set at build time and First throws without it; the value is joined
        /// directly to file names, so it must end with a directory separator.
        /// </summary>
        private static readonly string stubDir = typeof(CommunicationTests).Assembly
            .GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "FakeRegisterDir").Value;
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own folder and
        /// journal copy.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ejv-com-" + Guid.NewGuid().ToString("N"));
        private readonly string journal;
        private readonly List<Process> processes = new List<Process>();
        private readonly List<IDisposable> links = new List<IDisposable>();
        /// <summary>
        /// This is taken at construction so Dispose can undo tests that install a
        /// WindowsFormsSynchronizationContext.
        /// </summary>
        private readonly SynchronizationContext oldContext = SynchronizationContext.Current;

        /// <summary>
        /// The test host keeps the thread pool's minimum of threads busy, and Mono adds one only
        /// about every half second beyond it; each exchange of a read needs a pool thread.
        /// </summary>
        static CommunicationTests()
        {
            ThreadPool.SetMinThreads(32, 32);
        }

        public CommunicationTests()
        {
            Directory.CreateDirectory(dir);
            journal = Path.Combine(dir, "journal.txt");
            File.Copy(stubDir + "journal.txt", journal);
        }

        public void Dispose()
        {
            SynchronizationContext.SetSynchronizationContext(oldContext);
            foreach (IDisposable link in links)
                link.Dispose();
            foreach (Process process in processes)
            {
                // The register loops forever; Kill on a process that has already exited would
                // throw.
                if (!process.HasExited)
                    process.Kill();
                process.Dispose();
            }
            // The folder goes only after the registers are stopped, so none is still writing the
            // journal.
            Directory.Delete(dir, true);
        }

        [Fact]
        public void UdpReadGivesTheJournalWithSerialNumberAndFormatsFromTheRegister()
        {
            // Port 0 lets the system choose a free port; startRegister reads the one actually
            // used.
            int port = startRegister("--udp 127.0.0.1:0");

            CommunicationHelper.ComReturnValue result = load(helper => helper.loadFromRegister("127.0.0.1", port, 1000, false, "", ""));

            Assert.Empty(result.errorMessageList);
            Assert.Equal(6, result.eJournalElementList.Count);
            EJournalElement element = result.eJournalElementList[2];
            Assert.Equal("20240117", element.registerSerialNumber);
            Assert.Equal(new DateTime(2024, 3, 15, 11, 2, 0), element.date);
            Assert.Equal(1234.5, element.amount);
        }

        [Fact]
        public void RuzLeavesTheRegisterJournalEmpty()
        {
            int port = startRegister("--udp 127.0.0.1:0 --password 1234");

            // The first read clears the journal, so the second must find nothing and still report
            // no error.
            Assert.Equal(6, load(helper => helper.loadFromRegister("127.0.0.1", port, 1000, true, "", "1234")).eJournalElementList.Count);
            CommunicationHelper.ComReturnValue again = load(helper => helper.loadFromRegister("127.0.0.1", port, 1000, false, "", "1234"));

            Assert.Empty(again.errorMessageList);
            Assert.Empty(again.eJournalElementList);
        }

        [Fact]
        public void WrongPasswordGivesTheLoginError()
        {
            int port = startRegister("--udp 127.0.0.1:0 --password 1234");

            CommunicationHelper.ComReturnValue result = load(helper => helper.loadFromRegister("127.0.0.1", port, 1000, false, "", "4321"));

            Assert.Contains("Communication ended with error code 58 (Login error)", result.errorMessageList);
            Assert.Empty(result.eJournalElementList);
        }

        [Fact]
        public void NoRegisterListeningGivesTheTimeoutError()
        {
            int port;
            // The port was free a moment ago and nothing listens on it now, so no reply comes; the
            // 300 ms timeout keeps the test short.
            using (UdpClient unused = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                port = ((IPEndPoint)unused.Client.LocalEndPoint).Port;

            CommunicationHelper.ComReturnValue result = load(helper => helper.loadFromRegister("127.0.0.1", port, 300, false, "", ""));

            Assert.Contains("Timeout while trying to access the register", result.errorMessageList);
        }

        [Fact]
        public void UdpReadOverIpv6GivesTheJournal()
        {
            // The register splits at the last colon, which gives host ::1 and port 0.
            int port = startRegister("--udp ::1:0");

            CommunicationHelper.ComReturnValue result = load(helper => helper.loadFromRegister("::1", port, 1000, false, "", ""));

            Assert.Empty(result.errorMessageList);
            Assert.Equal(6, result.eJournalElementList.Count);
        }

        [Fact]
        public void SendAfterCloseGivesATimeout()
        {
            List<string> events = new List<string>();
            NetworkCom com = connect(startPeer((i, request, send) => send(i, "re:" + request)), 2000, events);
            // sendData runs on a pool thread and returns before the reply, so pump waits for the
            // event.
            Task.Run(() => com.sendData("A")).Wait();
            pump(() => events.Count == 1);

            // A send after close must raise a timeout, not throw.
            com.close();
            Task.Run(() => com.sendData("B")).Wait();
            pump(() => events.Count == 2);

            Assert.Equal(new[] { "re:A", "timeout" }, events);
        }

        /// <summary>
        /// On a UI thread each exchange reports through the message loop, which does not run
        /// while the thread sends.
        /// </summary>
        [Fact]
        public void TwoSendsInARowOnAUiThreadGoOutAtOnceAndEachReplyComesOnce()
        {
            // With this context the test thread counts as a UI thread: replies are posted to it
            // and arrive only while pump runs DoEvents.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            List<string> events = new List<string>();
            NetworkCom com = connect(startPeer((i, request, send) => send(i, "re:" + request)), 5000, events);

            Stopwatch watch = Stopwatch.StartNew();
            com.sendData("A");
            com.sendData("B");
            long sending = watch.ElapsedMilliseconds;
            pump(() => events.Count == 2);
            // The extra 300 ms would catch a reply that is delivered twice.
            pump(() => false, 300);

            // The bound lies well below the 5000 ms timeout, so the second send must not have
            // waited for the first reply.
            Assert.InRange(sending, 0, 2500);
            Assert.Equal(new[] { "re:A", "re:B" }, events);
        }

        [Fact]
        public void SendDuringAnUnansweredExchangeGoesOutAfterItsTimeoutAndGetsItsOwnReply()
        {
            List<string> events = new List<string>();
            NetworkCom com = connect(startPeer((i, request, send) =>
            {
                // Request 0 is never answered; later ones are logged under the same lock as the
                // events, which keeps their order.
                if (i > 0)
                {
                    lock (events) events.Add("sent " + request);
                    send(i, "re:" + request);
                }
            }), 1000, events);

            // Both sends run in a row on one thread; the expected order says B leaves only after
            // A's 1000 ms timeout.
            Task.Run(() => { com.sendData("A"); com.sendData("B"); }).Wait();
            pump(() => events.Count == 3);
            pump(() => false, 300);

            Assert.Equal(new[] { "timeout", "sent B", "re:B" }, events);
        }

        [Fact]
        public void ReplyAfterTheTimeoutIsNotTakenForTheNextRequest()
        {
            List<string> events = new List<string>();
            NetworkCom com = connect(startPeer((i, request, send) =>
            {
                if (i == 1)
                {
                    // The late answer goes to A's sender just before B's reply; the 50 ms pause
                    // keeps it ahead, and it must be dropped instead of being taken for B's reply.
                    send(0, "late");
                    Thread.Sleep(50);
                    send(1, "re:" + request);
                }
            }), 1000, events);

            Task.Run(() => com.sendData("A")).Wait();
            pump(() => events.Count == 1);
            Task.Run(() => com.sendData("B")).Wait();
            pump(() => events.Count == 2);
            pump(() => false, 300);

            Assert.Equal(new[] { "timeout", "re:B" }, events);
        }

        [Fact]
        public void TimeoutOnOneLinkKeepsTheReplyOnAnother()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            List<string> silentEvents = new List<string>();
            List<string> events = new List<string>();
            NetworkCom silent = connect(startPeer((i, request, send) => { }), 300, silentEvents);
            NetworkCom com = connect(startPeer((i, request, send) => send(i, "re:" + request)), 2000, events);

            silent.sendData("A");
            com.sendData("B");
            // The timeout is raised on the worker's thread; the reply waits for the message loop.
            Assert.True(SpinWait.SpinUntil(() => silentEvents.Count == 1, 3000));
            pump(() => events.Count == 1);

            Assert.Equal(new[] { "re:B" }, events);
        }

        /// <summary>
        /// A link to port on loopback that records its replies and timeouts in events.
        /// </summary>
        private NetworkCom connect(int port, int timeout, List<string> events)
        {
            NetworkCom com = new NetworkCom("127.0.0.1", port);
            links.Add(com);
            com.TimeOutLength = timeout;
            // The handlers run on worker threads or from the message loop, hence the lock.
            com.DataReceived += (sender, e) => { lock (events) events.Add(e.ReceiveMessageString); };
            com.TimeOut += (sender, e) => { lock (events) events.Add("timeout"); };
            return com;
        }

        /// <summary>
        /// Starts a UDP peer on loopback that hands each request, numbered from 0, to answer
        /// together with send(n, text), which sends text to the sender of request n.
        /// </summary>
        private int startPeer(Action<int, string, Action<int, string>> answer)
        {
            UdpClient peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            links.Add(peer);
            List<IPEndPoint> senders = new List<IPEndPoint>();
            // text.Length counts the bytes only because ASCII encodes each character as one byte.
            Action<int, string> send = (n, text) => peer.Send(Encoding.ASCII.GetBytes(text), text.Length, senders[n]);
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        IPEndPoint sender = new IPEndPoint(IPAddress.Any, 0);
                        string request = Encoding.ASCII.GetString(peer.Receive(ref sender));
                        // The sender is recorded before answer runs, so send(n) can reach the
                        // current request.
                        senders.Add(sender);
                        answer(senders.Count - 1, request, send);
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
            return ((IPEndPoint)peer.Client.LocalEndPoint).Port;
        }

        /// <summary>
        /// Runs the message loop until done() holds or timeoutMs have passed.
        /// </summary>
        private static void pump(Func<bool> done, int timeoutMs = 3000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < timeoutMs)
            {
                Application.DoEvents();
                // On timeout pump just returns, and the caller's assertions report the failure.
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Reads as MainWindow does: on a worker thread, with the user's formats (which the
        /// register's options replace); bounded in time.
        /// </summary>
        private static CommunicationHelper.ComReturnValue load(Func<CommunicationHelper, CommunicationHelper.ComReturnValue> read)
        {
            CommunicationHelper helper = new CommunicationHelper(true, 5, ".", ",",
                ElectronicJournalConverter.RegisterDateFormat.dd_mm_yyyy, ElectronicJournalConverter.RegisterTimeFormat.hh_mm_ss, Encoding.Default);
            Task<CommunicationHelper.ComReturnValue> task = Task.Run(() => read(helper));
            // A hung read fails the test after 20 s instead of blocking the run.
            Assert.True(task.Wait(20000), "The read did not end.");
            return task.Result;
        }

        /// <summary>
        /// Starts the stand-in register on the journal copy and returns the UDP port it listens on.
        /// </summary>
        private int startRegister(string arguments)
        {
            // The paths are quoted in case they contain spaces; redirecting the output requires
            // UseShellExecute false.
            Process register = Process.Start(new ProcessStartInfo("mono", "\"" + stubDir + "FakeRegister.exe\" --journal \"" + journal + "\" " + arguments) { UseShellExecute = false, RedirectStandardOutput = true });
            processes.Add(register);
            string listening = register.StandardOutput.ReadLine();
            Assert.StartsWith("Listening on", listening);
            // The port follows the last colon, which also holds for an IPv6 endpoint such as
            // [::1]:port.
            return int.Parse(listening.Substring(listening.LastIndexOf(':') + 1));
        }
    }
}
