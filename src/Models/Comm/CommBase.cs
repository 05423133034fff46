/*
 * Abstract base for a communication channel. Subclasses supply sending, buffered reads and writes,
 * start and stop of the link and of data reception, and port naming. Incoming bytes reach
 * subscribers of ReceivedData when a subclass calls OnReceivedData. IsWorking is an observable
 * flag stored through the inherited SetProperty.
 */
using DraraDor.Utils.Mvvm;


namespace DraraDor.Models.Comm
{
    public abstract class CommBase: ObservableObject
    {
        public delegate void ReceivedDataEventHandler(object sender, byte[] bytes);
        public event ReceivedDataEventHandler ReceivedData;

        public abstract void SendData(byte[] bytes);
        public abstract void ClearBuffer();

        public abstract int WriteBytes(byte[] buf, int cnt, out string msg);
        public abstract int ReadBytes(ref byte[] buf, int cnt, int timeout, out string msg);
        public abstract int ReadBytes(ref byte[] buf, int cnt, int timeout);

        public abstract void Start(out string mess);
        public abstract void Stop();
        public abstract void StartRecData();
        public abstract void StopRecData();

        public abstract string GetPortName();
        public abstract void DisconnectComm();


        /// <summary>
        /// Subclasses call this to raise ReceivedData; the null-conditional invoke makes it a no-op
        /// when nothing is subscribed.
        /// </summary>
        protected void OnReceivedData(object sender, byte[] bytes)
        {
            ReceivedData?.Invoke(sender, bytes);
        }

        private bool _isWorking;
        public bool IsWorking
        {
            get { return _isWorking; }
            set { SetProperty(ref _isWorking, value); }
        }
    }

}
