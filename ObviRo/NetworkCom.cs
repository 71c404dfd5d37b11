using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Net;
using System.ComponentModel;
using System.Threading;

namespace ObviRo
{
    class NetworkCom :IDisposable
    {
        #region Fields
        public delegate void ReadingRecordEventHandler(object sender, TellaTraEventArgs e);
        public event ReadingRecordEventHandler DataReceived;
        public event EventHandler TimeOut;
        /// <summary>
        /// Set when the last exchange ended without a reply.
        /// </summary>
        private bool _isTimeOut = false;
        private bool _noWaiting = false;
        private bool _messageReceived;
        /// <summary>
        /// Set from a waiting send until the end of its DoWork.
        /// </summary>
        private bool _isWorking = false;
        private int _timeOut = 500;
        private byte[] _incomingData;
        private BackgroundWorker _workerThread;
        private UdpClient _udpClient;
        private IPHostEntry _hostEntry;
        private IPAddress[] _ipAdresses;
        private IPEndPoint _ipEndPoint;
        private int _port;
        private string _host;
        public int TimeOutLength { get { return _timeOut; } set { _timeOut = value; } } 
        #endregion

        #region Constructors
        public NetworkCom(string adress, int port)
        {
            _port = port;
            _host = adress;
            generateHostEntrys();
            initWorkerThread();
        }
        #endregion

        #region Destructors
        ~NetworkCom()
        {
            Dispose();
        }
        #endregion

        #region Methods
        #region Public Methods
        /// <summary>
        /// This function sends a byte array to a chosen ip adress and waits for an answer.
        /// </summary>
        /// <param name="data">Bytearray with Data</param>
        public void sendData(byte[] data)
        {
            try
            {
                // RunWorkerCompleted reads this flag when the reply comes in, not when the data is
                // sent.
                _noWaiting = false;
                sending(data);
            }catch(Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// This function sends a string to a chosen ip adress as Msyte and waits for an answer.
        /// </summary>
        /// <param name="data">String with Data</param>
        public void sendData(string data)
        {
            try
            {
                _noWaiting = false;
                sending(CommunicationTools.stringToByteArray(data));
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// This function sends a string without wating for an answer to a chosen ip adress as Myte
        /// </summary>
        /// <param name="data">String with Data</param>
        public void sendDataWithoutAnswerWaiting(string data)
        {
            try
            {
                _noWaiting = true;
                sending(CommunicationTools.stringToByteArray(data));
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// This function sends a byte array without waiting for an answer to a chosen ip adress
        /// </summary>
        /// <param name="data">Bytearray with Data</param>
        public void sendDataWithoutAnswerWaiting(byte[] data)
        {
            try
            {
                _noWaiting = true;
                sending(data);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Close all connections and objects
        /// </summary>
        public void close()
        {
            if (_udpClient != null)
                _udpClient.Close();
        }
        #endregion

        #region Private Methodes
        private void generateHostEntrys()
        {
            _hostEntry = Dns.GetHostEntry(_host);
            _ipAdresses = _hostEntry.AddressList;
            // Only the first address DNS returns for the host is used.
            _ipEndPoint = new IPEndPoint(_ipAdresses[0], _port);
        }
        /// <summary>
        /// implements the sending function
        /// </summary>
        /// <param name="data">Dataarray-Data to send</param>
        private void sending(byte[] data)
        {
            // The client is created and connected at the first send; DoWork replaces it after a
            // timeout. Connect fixes the remote endpoint, so Send needs no address, and only
            // datagrams from that endpoint are received.
            if (_udpClient == null)
            {
                _udpClient = new UdpClient(_ipEndPoint.AddressFamily);
                _udpClient.Connect(_ipEndPoint);
            }
            if (!_noWaiting)
            {
                // Waits in 10 ms steps for the DoWork of the previous exchange to end, so that the
                // two never share the client and the flags. It ends a little over _timeOut ms
                // after it starts, which the thread pool may delay; a TimeOut handler runs inside
                // it and so must not send with waiting. IsBusy would also wait for
                // RunWorkerCompleted, which a UI thread waiting here never runs. RunWorkerAsync
                // throws on a worker that is still busy.
                while (_isWorking)
                {
                    Thread.Sleep(10);
                }
                if (_workerThread.IsBusy)
                {
                    // If the worker is still busy after the wait, it is replaced. It is set to
                    // null first because initWorkerThread only creates a worker when the field is
                    // null.
                    _workerThread.Dispose();
                    _workerThread = null;
                    initWorkerThread();
                }
                _messageReceived = false;
                _isTimeOut = false;
                _isWorking = true;
                _workerThread.RunWorkerAsync(data);
            }
            else if (data != null)
            {
                _udpClient.Send(data, data.Length);
            }

        }
        private void initWorkerThread()
        {
            if (_workerThread == null)
            {
                _workerThread = new BackgroundWorker();
                _workerThread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_workerThread_RunWorkerCompleted);
                _workerThread.DoWork += new DoWorkEventHandler(_workerThread_DoWork);
            }
        }
        private void receiveCallback(IAsyncResult ar)
        {
            try
            {
                // A receive on a client closed at a timeout belongs to an ended exchange and must
                // not touch the reply of the current one.
                if (((UdpState)(ar.AsyncState)).u != _udpClient)
                    return;
                // Cleared first so a failed receive cannot pass on data from an earlier reply.
                _incomingData = null;

                UdpClient c = ((UdpState)(ar.AsyncState)).u;
                IPEndPoint e = ((UdpState)(ar.AsyncState)).e;
                // Any exception from EndReceive, for example after the client is closed, is
                // swallowed and leaves _messageReceived false. The waiting loop then reports a
                // timeout.
                _incomingData = c.EndReceive(ar, ref e);
                _messageReceived = true;
            }catch{}
        }
        #endregion

        #region Thread Methods
        #region BackgroundWorker
        /// <summary>
        /// runs the sending an receiveing in a backgroundworker
        /// </summary>
        /// <param name="sender">the sender object</param>
        /// <param name="e">EventArgs</param>
        private void _workerThread_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                if (_udpClient != null)
                {
                    byte[] data = (byte[])e.Argument;
                    _udpClient.Send(data, data.Length);

                    UdpState s = new UdpState();
                    s.e = _ipEndPoint;
                    s.u = _udpClient;
                    _messageReceived = false;
                    _isTimeOut = false;
                    _udpClient.BeginReceive(receiveCallback, s);

                    // Values below 10 are replaced by 1000 and stored, so TimeOutLength also reads
                    // 1000 from then on.
                    if (_timeOut < 10) _timeOut = 1000;
                    // Polls every 5 ms while i runs from 0 to _timeOut inclusive; with 500 that is
                    // up to 101 sleeps, about 505 ms.
                    for (int i = 0; (!_messageReceived) && (i <= _timeOut); i=i+5)
                    {
                        Thread.Sleep(5);
                    }
                    
                    if (!_messageReceived)
                    {
                        // Closing the client ends the pending receive, so a reply that comes after
                        // the timeout cannot be taken for the next request's; the next exchange
                        // uses a new client.
                        _udpClient.Close();
                        _udpClient = new UdpClient(_ipEndPoint.AddressFamily);
                        _udpClient.Connect(_ipEndPoint);
                        _isTimeOut = true;
                        // DoWork runs on a pool thread, so TimeOut is raised there and not on the
                        // caller's thread.
                        if (TimeOut != null)
                            TimeOut(this, new EventArgs());
                        _messageReceived = false;
                    }
                    else
                    {
                        // Copies the reply so the result does not share the array in
                        // _incomingData, which a later receive clears or replaces.
                        byte[] temp = new byte[_incomingData.Length];
                        _incomingData.CopyTo(temp, 0);
                        e.Result = temp;
                    }
                }
                else
                {
                    // With no client yet, the exchange is reported as a timeout.
                    _isTimeOut = true;
                    if (TimeOut != null)
                        TimeOut(this, new EventArgs());
                    _messageReceived = false;
                }
            }catch
            {
                // A failure, such as a send after close(), is reported as a timeout too, unless the
                // timeout was already raised and its handler threw.
                if ((!_isTimeOut) && (TimeOut != null))
                    TimeOut(this, new EventArgs());
            }
            finally
            {
                _isWorking = false;
            }
        }


        /// <summary>
        /// is called when the backgroundWorker has finished his work
        /// </summary>
        /// <param name="sender">the sender object</param>
        /// <param name="e">EventArgs</param>
        private void _workerThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // DataReceived fires only when a non-empty reply arrived in time and no no-wait send
            // has since set _noWaiting. RunWorkerCompleted runs on the thread that started the
            // worker if it has a synchronization context, such as the Windows Forms UI thread, and
            // may then come after the next exchange has begun; so it goes by its own result, not
            // by the flags, which belong to that exchange by then.
            if ((!_noWaiting) && (e.Result != null) && (((byte[])e.Result).Length > 0))
            {
                string tempResult = CommunicationTools.byteArrayToString((byte[])e.Result);

                if (DataReceived != null)
                {
                    DataReceived(this, new TellaTraEventArgs(tempResult, (byte[])e.Result));

                }
            }
            
        }
        #endregion

        #endregion
        #endregion
    #region IDisposable Members

    public void Dispose()
    {
        if (_workerThread != null)
            _workerThread.Dispose();
        if (_udpClient != null)
            _udpClient.Close();
    }

#endregion
    }
}
