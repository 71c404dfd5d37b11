// Stand-in for a cash register device (no register can be had here). It answers what
// ElectronicJournalView's CommunicationHelper sends through ObviRo.QCommunication, framed by
// ObviRo.QFrame (compiled in from ObviRo/), over UDP or a serial line, from a journal file:
//   LI<password>, LO          log in / out; a wrong password gives error 58
//   D15                       the header line (15;...; serial number in field 4)
//   D17                       the system option lines (17;part;flags)
//   RUX103001000              the journal (103;... lines); RUZ103001000 sends it, then clears it
//   ACK / NAK                 next block / the last block again
// Every reply ends with a block of ACK and an error code (0: all went well; 6: unknown command).
// Usage: mono FakeRegister.exe --journal FILE (--udp IP:PORT | --serial DEVICE [--baud N]) [--password PW]
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Text;
using ObviRo;

namespace FakeRegister
{
    internal class Program
    {
        private const int BLOCK_SIZE = 120;
        private const byte ERROR_OK = 0;
        private const byte ERROR_INVALID_FUNCTION = 6;
        private const byte ERROR_LOGIN = 58;

        private static readonly Encoding bytes = Encoding.GetEncoding(28591);

        private readonly string journalFile;
        private readonly string password;
        private bool loggedIn;
        /// <summary>
        /// The blocks of the reply in progress; null when no reply is open.
        /// </summary>
        private Queue<string> reply;
        private bool clearJournalAtEnd;
        private byte[] lastFrame;

        private Program(string journalFile, string password)
        {
            this.journalFile = journalFile;
            this.password = password;
        }

        private static int Main(string[] args)
        {
            Dictionary<string, string> options = new Dictionary<string, string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
                options[args[i]] = args[i + 1];
            string password;
            options.TryGetValue("--password", out password);
            if (!options.ContainsKey("--journal") || options.ContainsKey("--udp") == options.ContainsKey("--serial"))
            {
                Console.Error.WriteLine("Usage: FakeRegister --journal FILE (--udp IP:PORT | --serial DEVICE [--baud N]) [--password PW]");
                return 2;
            }
            Program register = new Program(options["--journal"], password ?? "");
            if (options.ContainsKey("--udp"))
                register.serveUdp(options["--udp"]);
            else
                register.serveSerial(options["--serial"], options.ContainsKey("--baud") ? int.Parse(options["--baud"]) : 9600);
            return 0;
        }

        private void serveUdp(string address)
        {
            int colon = address.LastIndexOf(':');
            UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Parse(address.Substring(0, colon)), int.Parse(address.Substring(colon + 1))));
            Console.WriteLine("Listening on UDP " + udp.Client.LocalEndPoint);
            while (true)
            {
                IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                byte[] answer = answerFrame(udp.Receive(ref remote));
                if (answer != null)
                    udp.Send(answer, answer.Length, remote);
            }
        }

        private void serveSerial(string device, int baudRate)
        {
            SerialPort port = new SerialPort(device, baudRate);
            port.Open();
            Console.WriteLine("Listening on serial " + device);
            while (true)
            {
                byte[] answer = answerFrame(QFrame.readFrame(port.BaseStream));
                if (answer != null)
                    port.Write(answer, 0, answer.Length);
            }
        }

        /// <summary>
        /// The frame to send back for a command frame, or null when nothing is to be sent.
        /// </summary>
        private byte[] answerFrame(byte[] frame)
        {
            byte[] data;
            if (!QFrame.unpack(frame, out data))
            {
                Console.WriteLine("< damaged frame, ignored");
                return null;
            }
            string command = bytes.GetString(data);
            Console.WriteLine("< " + (command == "\u0006" ? "ACK" : command == "\u0015" ? "NAK" : command));
            if (command == "\u0015")
                return lastFrame;
            if (command == "\u0006")
                return nextBlock();
            if (command.StartsWith("LI"))
            {
                loggedIn = password == "" || command.Substring(2) == password;
                return endBlock(loggedIn ? ERROR_OK : ERROR_LOGIN);
            }
            if (command == "LO")
            {
                loggedIn = false;
                return endBlock(ERROR_OK);
            }
            if (password != "" && !loggedIn)
                return endBlock(ERROR_LOGIN);
            switch (command)
            {
                case "D15":
                    return startReply("15;", false);
                case "D17":
                    return startReply("17;", false);
                case "RUX103001000":
                    return startReply("103;", false);
                case "RUZ103001000":
                    return startReply("103;", true);
                default:
                    return endBlock(ERROR_INVALID_FUNCTION);
            }
        }

        /// <summary>
        /// Opens a reply with the journal lines that start with prefix, as many whole lines to a
        /// block as fit in BLOCK_SIZE, and sends its first block.
        /// </summary>
        private byte[] startReply(string prefix, bool clearJournal)
        {
            reply = new Queue<string>();
            string block = "";
            foreach (string line in readJournal())
            {
                if (!line.StartsWith(prefix))
                    continue;
                if (block.Length > 0 && block.Length + 1 + line.Length > BLOCK_SIZE)
                {
                    reply.Enqueue(block);
                    block = "";
                }
                block += (block.Length > 0 ? "\n" : "") + line;
            }
            if (block.Length > 0)
                reply.Enqueue(block);
            clearJournalAtEnd = clearJournal;
            return nextBlock();
        }

        /// <summary>
        /// The next block of the open reply, or its end block (after which a RUZ clears the
        /// journal); null when no reply is open.
        /// </summary>
        private byte[] nextBlock()
        {
            if (reply == null)
                return null;
            if (reply.Count > 0)
                return send(bytes.GetBytes(reply.Dequeue()));
            if (clearJournalAtEnd)
            {
                List<string> kept = new List<string>();
                foreach (string line in readJournal())
                    if (!line.StartsWith("103;"))
                        kept.Add(line + "\n");
                File.WriteAllText(journalFile, string.Concat(kept), bytes);
            }
            return endBlock(ERROR_OK);
        }

        private byte[] endBlock(byte errorCode)
        {
            reply = null;
            return send(new byte[] { QFrame.ACK, errorCode });
        }

        private byte[] send(byte[] data)
        {
            Console.WriteLine("> " + (data[0] == QFrame.ACK ? "ACK, error code " + data[1] : data.Length + " bytes"));
            lastFrame = QFrame.pack(data);
            return lastFrame;
        }

        private List<string> readJournal()
        {
            List<string> lines = new List<string>();
            foreach (string line in File.ReadAllText(journalFile, bytes).Split('\n'))
                if (line.TrimEnd('\r').Length > 0)
                    lines.Add(line.TrimEnd('\r'));
            return lines;
        }
    }
}
