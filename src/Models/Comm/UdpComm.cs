/*
 * Links to one device over UDP. Start or OpenClosePort binds a UdpClient to LocalIp:LocalPort and
 * starts a receive loop that keeps only datagrams from RemoteIp:RemotePort. Each kept datagram is
 * raised through OnReceivedData and also stored in _deviceRecBuf, where ReadBytes polls for it and
 * ClearBuffer drops it. WriteBytes and SendData send to the remote endpoint through the same
 * socket. Stop and the closing path set _stopRecData and close the socket, which ends the blocked
 * Receive so the loop can see the flag.
 */
using DraraDor.Utils.Mvvm;
using System;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows;

namespace DraraDor.Models.Comm
{
    public class UdpComm : CommBase
    {
        /// <summary>
        /// Holds the last datagram from the device until ReadBytes copies it or ClearBuffer drops
        /// it; each new datagram replaces the one before.
        /// </summary>
        private byte[] _deviceRecBuf;
        private bool _stopRecData;
        // The loop started last; an older loop ends when it is replaced.
        private Thread _recThread;
        /// <summary>
        /// Created by Start or OpenClosePort and null before that, in which case the other methods
        /// fail inside their try blocks.
        /// </summary>
        public UdpClient UdpClient { get; set; }

        public string RemoteIp
        {
            get => _remoteIp;
            set => SetProperty(ref _remoteIp, value);
        }

        public int RemotePort
        {
            get => _remotePort;
            set => SetProperty(ref _remotePort, value);
        }

        /// <summary>
        /// Defaults that stay in use until the caller or UdpManager sets the device's endpoint.
        /// </summary>
        private string _remoteIp = "192.168.3.7";
        private int _remotePort = 8887;

        private string _localIp = "127.0.0.1";
        private int _localPort = 6000;
        private string _openCloseBtnText = "打开";

        public UdpComm()
        {
            OpenClosePortCmd = new RelayCommand(OpenClosePort);
        }

        /// <summary>
        /// Receive blocks. Setting _stopRecData alone does not end the loop until a datagram
        /// arrives or the socket is closed. A loop that a newer one replaced ends as well.
        /// </summary>
        private void RecDataThreadStart()
        {
            while (true)
            {
                Thread.Sleep(5);
                if (_stopRecData || Thread.CurrentThread != _recThread)
                {
                    break;
                }

                // Errors are swallowed, including the one Receive throws when the socket is
                // closed, and the loop goes round to check its exit conditions.
                try
                {
                    // Receive fills anyIpe with the sender's endpoint. That endpoint is compared
                    // as text of the form address:port, and datagrams from any other endpoint are
                    // dropped.
                    var anyIpe = new IPEndPoint(IPAddress.Any, 0);
                    var buf = UdpClient.Receive(ref anyIpe);
                    if (anyIpe.ToString() == $"{RemoteIp}:{RemotePort}")
                    {
                        _deviceRecBuf = buf;
                        OnReceivedData(this, buf);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Drops the datagram the receive loop left for ReadBytes.
        /// </summary>
        public override void ClearBuffer()
        {
            _deviceRecBuf = null;
        }

        /// <summary>
        /// Sends the whole of buf as one datagram to RemoteIp:RemotePort and returns 0, or returns
        /// -1 with the exception text in msg.
        /// </summary>
        public override int WriteBytes(byte[] buf, int cnt, out string msg)
        {
            msg = "";
            try
            {
                var iPEndPoint = new IPEndPoint(IPAddress.Parse(RemoteIp), RemotePort);
                UdpClient.Send(buf, buf.Length, iPEndPoint);
                return 0;
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Data is taken only from _deviceRecBuf, which the receive loop sets to the last datagram,
        /// and the buffer is cleared after each copy. Timing works as in TcpServerComm: timeout/5 polls of 5 ms each.
        /// </summary>
        public override int ReadBytes(ref byte[] buf, int cnt, int timeout, out string msg)
        {
            var readLength = 0;
            msg = "";

            var timeCount = timeout / 5;
            while (readLength != cnt && timeCount > 0)
            {
                try
                {
                    timeCount--;
                    Thread.Sleep(5);
                    if (_deviceRecBuf != null)
                    {
                        // The whole datagram is appended at readLength; with cnt 8, a single
                        // 8-byte datagram ends the loop on that pass. If buf is too short,
                        // Array.Copy throws and the count so far is returned with the message.
                        Array.Copy(_deviceRecBuf, 0, buf, readLength, _deviceRecBuf.Length);
                        readLength += _deviceRecBuf.Length;
                        _deviceRecBuf = null;
                    }
                }
                catch (Exception ex)
                {
                    msg = ex.Message;
                    return readLength;
                }
            }

            return readLength;
        }

        /// <summary>
        /// Works like the overload above, without reporting the error text.
        /// </summary>
        public override int ReadBytes(ref byte[] buf, int cnt, int timeout)
        {
            var readLength = 0;

            var timeCount = timeout / 5;
            while (readLength != cnt && timeCount > 0)
            {
                try
                {
                    timeCount--;
                    Thread.Sleep(5);
                    if (_deviceRecBuf != null)
                    {
                        Array.Copy(_deviceRecBuf, 0, buf, readLength, _deviceRecBuf.Length);
                        readLength += _deviceRecBuf.Length;
                        _deviceRecBuf = null;
                    }
                }
                catch (Exception)
                {
                    return readLength;
                }
            }

            return readLength;
        }

        public override void StartRecData()
        {
            _stopRecData = false;
            // The new thread is stored in _recThread before it starts, so any older loop exits
            // once its Receive returns.
            var t = _recThread = new Thread(RecDataThreadStart)
            {
                IsBackground = true
            };
            t.Start();
        }

        public override void StopRecData()
        {
            _stopRecData = true;
        }

        /// <summary>
        /// Binds the socket and starts receiving. If binding fails, for example because the port is
        /// taken, IsWorking stays as it was and mess carries "error:" plus the message.
        /// </summary>
        public override void Start(out string mess)
        {
            try
            {
                var iPEndPoint = new IPEndPoint(IPAddress.Parse(LocalIp), LocalPort);
                UdpClient = new UdpClient(iPEndPoint);
                StartRecData();
                IsWorking = true;
                mess = "success";
            }
            catch (Exception ex)
            {
                mess = "error:" + ex.Message;
            }
        }

        public override void Stop()
        {
            try
            {
                IsWorking = false;
                StopRecData();
                // Closing the socket makes a blocked Receive throw, so the loop gets to check the
                // stop flag and exit.
                UdpClient.Close();
            }
            catch
            {
            }
        }

        public string LocalIp
        {
            get => _localIp;
            set => SetProperty(ref _localIp, value);
        }

        public int LocalPort
        {
            get => _localPort;
            set => SetProperty(ref _localPort, value);
        }

#region Controls
        public string OpenCloseBtnText
        {
            get => _openCloseBtnText;
            set => SetProperty(ref _openCloseBtnText, value);
        }

        public RelayCommand OpenClosePortCmd { get; set; }
#endregion

        /// <summary>
        /// The toggle behind OpenClosePortCmd. When IsWorking is false it opens the socket and
        /// starts a receive loop; otherwise it stops the loop and closes the socket. Errors go to a
        /// message box.
        /// </summary>
        private void OpenClosePort(object obj)
        {
            try
            {
                if (!IsWorking)
                {
                    _stopRecData = false;
                    var iPEndPoint = new IPEndPoint(IPAddress.Parse(LocalIp), LocalPort);
                    UdpClient = new UdpClient(iPEndPoint);
                    // Set only after the socket exists, so a bind failure leaves the link closed.
                    IsWorking = true;

                    var thread = _recThread = new Thread(RecDataThreadStart)
                    {
                        IsBackground = true
                    };
                    thread.Start();
                }
                else
                {
                    _stopRecData = true;
                    UdpClient.Close();
                    IsWorking = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Application.Current.MainWindow, ex.Message, "提示信息", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                // Runs after success or failure, so the caption matches the final IsWorking value.
                OpenCloseBtnText = IsWorking ? "关闭" : "打开";
            }
        }

        /// <summary>
        /// RemoteIp is parsed on every call; a bad address or a closed socket is reported in a
        /// message box.
        /// </summary>
        public override void SendData(byte[] bytes)
        {
            try
            {
                var iPEndPoint = new IPEndPoint(IPAddress.Parse(RemoteIp), RemotePort);
                UdpClient.Send(bytes, bytes.Length, iPEndPoint);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Application.Current.MainWindow, ex.Message, "提示信息", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public override void DisconnectComm()
        {
        }

        // The device's endpoint, as a network link has no serial port.
        public override string GetPortName() => $"{RemoteIp}:{RemotePort}";
    }
}
