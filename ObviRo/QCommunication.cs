using System;
using System.IO.Ports;
using System.Threading;

namespace ObviRo
{
    /// <summary>
    /// The link to one cash register, over a serial port or over UDP (NetworkCom). Commands go
    /// out in a QFrame; each block that comes back is checked and raised without its frame, as
    /// text in CommunicationTools' one-byte-per-char form and as bytes. Each command gets one
    /// block back; a block or timeout that comes when a later command has already been sent (the
    /// reply to a login, which is not awaited) is not passed on, so it is never taken for the
    /// reply to the later command.
    /// </summary>
    public class QCommunication
    {
        #region Fields
        public delegate void QCommunicationTimeOutHandler(object sender, EventArgs e);
        public delegate void QCommunicationCRCErrorHandler(object sender, EventArgs e);
        public delegate void QCommunicationReceiveHandler(object sender, TellaTraEventArgs e);
        /// <summary>
        /// Raised when no answer came within the timeout.
        /// </summary>
        public event QCommunicationTimeOutHandler OnTimeOut;
        /// <summary>
        /// Raised when an answer came with a wrong mark, length or check sum.
        /// </summary>
        public event QCommunicationCRCErrorHandler OnCRCError;
        /// <summary>
        /// Raised with each block the register sends.
        /// </summary>
        public event QCommunicationReceiveHandler OnIncomingData;

        private NetworkCom _networkCom;
        private SerialPort _serialPort;
        /// <summary>
        /// Serial answers are read one after the other, in the order the commands went out.
        /// </summary>
        private object _serialReadLock = new object();
        private int _serialCommandsSent;
        private int _serialAnswersRead;
        /// <summary>
        /// UDP commands waiting to go out until the exchange before them has ended, with its
        /// answer or its timeout.
        /// </summary>
        private int _networkCommandsWaiting;
        private AutoResetEvent _networkExchangeEnded = new AutoResetEvent(true);

        /// <summary>
        /// Line speeds in bits per second, as the connection settings list them. BAUD_RATE_0
        /// leaves the port at its preset speed.
        /// </summary>
        public enum BaudRate
        {
            BAUD_RATE_0 = 0,
            BAUD_RATE_1200 = 1200,
            BAUD_RATE_2400 = 2400,
            BAUD_RATE_4800 = 4800,
            BAUD_RATE_9600 = 9600,
            BAUD_RATE_19200 = 19200,
            BAUD_RATE_38400 = 38400,
            BAUD_RATE_57600 = 57600,
            BAUD_RATE_115200 = 115200
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Opens the serial port; timeout in ms.
        /// </summary>
        public QCommunication(string comPortName, BaudRate baudRate, int timeout)
        {
            _serialPort = new SerialPort(comPortName);
            if (baudRate != BaudRate.BAUD_RATE_0)
                _serialPort.BaudRate = (int)baudRate;
            _serialPort.ReadTimeout = timeout;
            _serialPort.Open();
        }

        /// <summary>
        /// Talks UDP to the register at ipAddress (or a host name) and port; timeout in ms.
        /// </summary>
        public QCommunication(string ipAddress, int port, int timeout)
        {
            _networkCom = new NetworkCom(ipAddress, port);
            _networkCom.TimeOutLength = timeout;
            _networkCom.DataReceived += new NetworkCom.ReadingRecordEventHandler(_networkCom_DataReceived);
            _networkCom.TimeOut += new EventHandler(_networkCom_TimeOut);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Sends a command given as one-byte-per-char text and waits for the answer.
        /// </summary>
        public void SendCommand(string command)
        {
            SendCommand(CommunicationTools.stringToByteArray(command));
        }

        /// <summary>
        /// Sends a command and waits for the answer, which comes as OnIncomingData, OnCRCError or
        /// OnTimeOut.
        /// </summary>
        public void SendCommand(byte[] command)
        {
            byte[] frame = QFrame.pack(command);
            if (_networkCom != null)
            {
                Interlocked.Increment(ref _networkCommandsWaiting);
                try
                {
                    // Bounded, in case an exchange ends with neither.
                    _networkExchangeEnded.WaitOne(2 * _networkCom.TimeOutLength);
                    _networkCom.sendData(frame);
                }
                finally
                {
                    Interlocked.Decrement(ref _networkCommandsWaiting);
                }
            }
            else
            {
                Interlocked.Increment(ref _serialCommandsSent);
                _serialPort.Write(frame, 0, frame.Length);
                ThreadPool.QueueUserWorkItem(new WaitCallback(serialReceive));
            }
        }

        public void SendCommandWithoutAnswerWaiting(byte[] command)
        {
            byte[] frame = QFrame.pack(command);
            if (_networkCom != null)
                _networkCom.sendDataWithoutAnswerWaiting(frame);
            else
                _serialPort.Write(frame, 0, frame.Length);
        }

        public void Close()
        {
            if (_networkCom != null)
                _networkCom.Dispose();
            if (_serialPort != null)
                _serialPort.Close();
        }
        #endregion

        #region Private Methods
        private void serialReceive(object state)
        {
            byte[] frame = null;
            bool laterCommandSent;
            lock (_serialReadLock)
            {
                try
                {
                    frame = QFrame.readFrame(_serialPort.BaseStream);
                }
                // A read that times out or fails because the port was closed counts as no answer.
                catch { }
                laterCommandSent = ++_serialAnswersRead < _serialCommandsSent;
            }
            if (laterCommandSent)
                return;
            if (frame == null)
                ThreadSafe.Invoke(OnTimeOut, new object[] { this, EventArgs.Empty });
            else
                received(frame);
        }

        private void received(byte[] frame)
        {
            byte[] data;
            if (QFrame.unpack(frame, out data))
                ThreadSafe.Invoke(OnIncomingData, new object[] { this, new TellaTraEventArgs(CommunicationTools.byteArrayToString(data), data) });
            else
                ThreadSafe.Invoke(OnCRCError, new object[] { this, EventArgs.Empty });
        }

        private void _networkCom_DataReceived(object sender, TellaTraEventArgs e)
        {
            bool laterCommandSent = _networkCommandsWaiting > 0;
            _networkExchangeEnded.Set();
            if (!laterCommandSent)
                received(e.ReceiveMessageByte);
        }

        private void _networkCom_TimeOut(object sender, EventArgs e)
        {
            bool laterCommandSent = _networkCommandsWaiting > 0;
            _networkExchangeEnded.Set();
            if (!laterCommandSent)
                ThreadSafe.Invoke(OnTimeOut, new object[] { this, EventArgs.Empty });
        }
        #endregion
    }
}
