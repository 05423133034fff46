using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace DraraDor.Models.Comm
{
    /// <summary>
    /// Listener that raises ClientConnected for each accepted client. The accept thread starts in
    /// the constructor and idles until Start creates a listener; Start after Stop starts it again.
    /// </summary>
    public class TcpServerManager
    {
        public delegate void ClientConnectedHandler(object sender, TcpClient client);

        public event ClientConnectedHandler ClientConnected;

        private bool _isStop;

        private TcpListener _tcpListener;

        private Thread _acceptThread;

        private readonly List<TcpClient> _tcpClients = new List<TcpClient>();

        public string Ip { get; set; }

        public int Port { get; set; }

        public TcpServerManager()
        {
            var t = _acceptThread = new Thread(AcceptClientStart)
            {
                IsBackground = true
            };
            t.Start();
        }

        /// <summary>
        /// Polls every 5 ms and ends once Stop has set _isStop, or when a later Start has replaced
        /// it with a new accept thread.
        /// </summary>
        private void AcceptClientStart()
        {
            while (true)
            {
                Thread.Sleep(5);
                if (_isStop || Thread.CurrentThread != _acceptThread)
                {
                    break;
                }

                if (_tcpListener != null)
                {
                    try
                    {
                        if (_tcpListener.Pending())
                        {
                            var client = _tcpListener.AcceptTcpClient();
                            if (client.Connected)
                            {
                                client.Client.LingerState = new LingerOption(false, 1);
                                // The list is also touched by Start and Stop on another thread.
                                lock (_tcpClients) _tcpClients.Add(client);
                                ClientConnected?.Invoke(this, client);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Rebinds to Ip:Port after closing any previous listener and its clients. Errors are only
        /// written to the console.
        /// </summary>
        public void Start()
        {
            try
            {
                // Stop ended the accept thread, so a restart needs a new one.
                if (_isStop)
                {
                    _isStop = false;
                    (_acceptThread = new Thread(AcceptClientStart) { IsBackground = true }).Start();
                }

                if (_tcpListener != null)
                {
                    _tcpListener.Stop();
                    _tcpListener = null;
                    lock (_tcpClients)
                    {
                        foreach (var tcpClient in _tcpClients)
                        {
                            tcpClient.Client.Close();
                            tcpClient.Close();
                            tcpClient.Dispose();
                        }

                        _tcpClients.Clear();
                    }
                }

                var iPEndPoint = new IPEndPoint(IPAddress.Parse(Ip), Port);
                _tcpListener = new TcpListener(iPEndPoint);
                _tcpListener.Server.NoDelay = true;
                _tcpListener.Start(500);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Message:" + ex.Message);
            }
        }

        public void Stop()
        {
            try
            {
                _isStop = true;
                if (_tcpListener != null)
                {
                    _tcpListener.Stop();
                    _tcpListener = null;
                    lock (_tcpClients)
                    {
                        foreach (var tcpClient in _tcpClients)
                        {
                            tcpClient.Client.Close();
                            tcpClient.Close();
                            tcpClient.Dispose();
                        }

                        _tcpClients.Clear();
                    }
                }
            }
            catch
            {
            }
        }
    }
}
