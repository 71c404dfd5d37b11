/*
 * Two event-argument types: one carries a received message as text and as raw bytes, the other
 * carries a hardware error description. Both expose their values read-only.
 */
using System;
namespace ObviRo
{
    public class TellaTraEventArgs : EventArgs
    {
        string _receiveData;
        byte [] _receiveDataAsByteArray;

        public string ReceiveMessageString
        {
            get { return _receiveData; }
        }

        public byte[] ReceiveMessageByte
        {
            get { return _receiveDataAsByteArray; }
        }

        /// <summary>
        /// Both forms are stored as given, and nothing checks that they describe the same message
        /// or are non-null.
        /// </summary>
        public TellaTraEventArgs(string sMessage, byte[] bMessage)
        {
            _receiveData = sMessage;
            _receiveDataAsByteArray = bMessage;
        }
    }

    public class TellaTraHardwareErrorEventArgs : EventArgs
    {
        string _errorMessage;

        public string ErrorMessage
        {
            get { return _errorMessage; }
        }

        public TellaTraHardwareErrorEventArgs(string eMessage)
        {
            _errorMessage = eMessage;
        }
    }
}
