/*
 * Runs a TCP listener for a device link. OpenClosePort or Start binds LocalIp:LocalPort and starts
 * two background loops: one accepts clients, the other polls SelectedClient for incoming bytes and
 * raises OnReceivedData. An accepted client either replaces SelectedClient when RemoteIp names its
 * host, or is listed in Clients on the UI thread, where a reconnect from the same host takes the
 * old entry's place. WriteBytes, ReadBytes, SendData and ClearBuffer all work on SelectedClient
 * alone. Both loops share the _stopRecData flag, and each exits by itself once the flag is set or
 * a newer loop replaces it.
 */
using DraraDor.Utils.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows;

namespace DraraDor.Models.Comm
{
    public class TcpServerComm : CommBase
    {
        /// <summary>
        /// Start and OpenClosePort recreate it, and it is set to null when they tear it down.
        /// AcceptClientStart reads it on every pass and skips the pass while it is null.
        /// </summary>
        public TcpListener Listener { get; set; }

        private TcpClient _selectedClient;
        /// <summary>
        /// The single client that every read and write uses. Setting it raises a property change so
        /// it can be picked from Clients, and the receive loop reads it afresh on each pass.
        /// </summary>
        public TcpClient SelectedClient
        {
            get => _selectedClient;
            set => SetProperty(ref _selectedClient, value);
        }

        /// <summary>
        /// Filled only when RemoteIp is null, and only on the dispatcher thread. A reconnect from a
        /// host that is already listed takes the old entry's place.
        /// </summary>
        public ObservableCollection<TcpClient> Clients { get; set; } = new ObservableCollection<TcpClient>();

        private string _localIp = "127.0.0.1";
        private int _localPort = 5000;
        private string _openCloseBtnText = "打开";
        /// <summary>
        /// Shared by the accept loop and the receive loop, so StopRecData ends both loops, not only
        /// receiving.
        /// </summary>
        private bool _stopRecData;
        // The loops started last; an older loop ends when it is replaced, even if the stop flag
        // was set and cleared again before it looked.
        private Thread _acceptThread, _recThread;

        /// <summary>
        /// Only the command is wired here; no socket is opened until OpenClosePort or Start runs.
        /// </summary>
        public TcpServerComm()
        {
            OpenClosePortCmd = new RelayCommand(OpenClosePort);
        }

        /// <summary>
        /// Background loop that polls SelectedClient every 5 ms and raises OnReceivedData with
        /// whatever bytes are waiting. It exits when _stopRecData is set or a newer loop started.
        /// </summary>
        private void RecDataStart(object obj)
        {
            while (true)
            {
                Thread.Sleep(5);
                if (_stopRecData || Thread.CurrentThread != _recThread)
                {
                    break;
                }

                if (SelectedClient != null)
                {
                    if (SelectedClient.Client != null)
                    {
                        try
                        {
                            // Poll with a 1000 µs timeout returns true when the socket is
                            // readable. With nothing available, that means the peer has closed or
                            // reset the connection, so the pass is skipped instead of reading zero
                            // bytes.
                            if (SelectedClient.Client.Poll(1000, SelectMode.SelectRead) && SelectedClient.Client.Available == 0)
                            {
                                continue;
                            }

                            if (SelectedClient.Client.Connected && SelectedClient.Available > 0)
                            {
                                // The buffer is sized to what has already arrived, so Receive can
                                // hand it over without waiting for more.
                                var recBytes = new byte[SelectedClient.Available];
                                SelectedClient.Client.Receive(recBytes);
                                OnReceivedData(this, recBytes);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When set, only connections from this address are kept, and each one becomes
        /// SelectedClient; when null, every accepted client is listed in Clients. It is compared
        /// with the address part of the remote endpoint, without the port.
        /// </summary>
        public string RemoteIp { get; set; }

        /// <summary>
        /// Reads and drops whatever is waiting on SelectedClient, so the next ReadBytes starts with
        /// fresh data. A null SelectedClient or a socket error is ignored.
        /// </summary>
        public override void ClearBuffer()
        {
            try
            {
                if (SelectedClient.Available > 0)
                {
                    var buf = new byte[SelectedClient.Available];
                    SelectedClient.Client.Receive(buf);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns 0 once the first cnt bytes of buf are handed to the socket, or -1 with the
        /// exception text in msg; the -1 case also covers a missing SelectedClient.
        /// </summary>
        public override int WriteBytes(byte[] buf, int cnt, out string msg)
        {
            msg = "";
            try
            {
                SelectedClient.Client.Send(buf, 0, cnt, SocketFlags.None);
                return 0;
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Collects up to cnt bytes into buf from index 0 and returns how many arrived. With
        /// timeout 100 the loop makes 20 passes of 5 ms each; if 4 bytes wait on the first pass and
        /// 8 on the next, it takes 4 and then min(8, 6) = 6, which reaches cnt = 10. A timeout
        /// below 5 gives no passes and returns 0, and on an exception the partial count comes back
        /// with the message in msg.
        /// </summary>
        public override int ReadBytes(ref byte[] buf, int cnt, int timeout, out string msg)
        {
            var readLength = 0;
            msg = "";

            var timeCount = timeout / 5;
            // The loop ends when readLength reaches cnt or the timeout runs out.
            while (readLength != cnt && timeCount > 0)
            {
                try
                {
                    timeCount--;
                    Thread.Sleep(5);
                    if (SelectedClient.Available > 0)
                    {
                        // Takes no more than cnt in all; the rest stays on the socket for the
                        // next read.
                        var chunk = new byte[Math.Min(SelectedClient.Available, cnt - readLength)];
                        // Receive may return fewer bytes than the chunk holds, so readLength
                        // advances by the count it returned.
                        var received = SelectedClient.Client.Receive(chunk);

                        Array.Copy(chunk, 0, buf, readLength, received);
                        readLength += received;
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
        /// Polls the same way as the overload above, but an error only ends the read early with the
        /// partial count, without reporting why.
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
                    if (SelectedClient.Available > 0)
                    {
                        var chunk = new byte[Math.Min(SelectedClient.Available, cnt - readLength)];
                        var received = SelectedClient.Client.Receive(chunk);

                        Array.Copy(chunk, 0, buf, readLength, received);
                        readLength += received;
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
            // The thread is stored in _recThread before it starts, so an older receive loop finds
            // it has been replaced and exits, while the new loop passes its own check.
            var t = _recThread = new Thread(RecDataStart)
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
        /// Tears down any previous listener and its listed clients, binds LocalIp:LocalPort and
        /// starts the accept and receive loops. Unlike OpenClosePort it leaves IsWorking as it is.
        /// Failures, such as an unparsable LocalIp or a port already in use, come back in mess as
        /// "error:" plus the message.
        /// </summary>
        public override void Start(out string mess)
        {
            try
            {
                if (Listener != null)
                {
                    Listener.Stop();
                    Listener = null;
                    foreach (var tcpClient in Clients)
                    {
                        tcpClient.Client.Close();
                        tcpClient.Close();
                        tcpClient.Dispose();
                    }

                    Clients.Clear();
                }

                // Cleared before the loops start; a flag left set by an earlier stop would
                // otherwise make both loops exit on their first pass.
                _stopRecData = false;
                var iPEndPoint = new IPEndPoint(IPAddress.Parse(LocalIp), LocalPort);
                Listener = new TcpListener(iPEndPoint);
                Listener.Server.NoDelay = true;
                // 500 is the backlog of connections that may wait before AcceptClientStart takes
                // them.
                Listener.Start(500);
                var t = _acceptThread = new Thread(AcceptClientStart)
                {
                    IsBackground = true
                };
                t.Start();
                StartRecData();
                mess = "success";
            }
            catch (Exception ex)
            {
                mess = "error:" + ex.Message;
            }
        }

        /// <summary>
        /// Sets IsWorking to false and sets the shared stop flag, so both loops exit within about
        /// one 5 ms pass. It then closes the listener and the selected client, and swallows any
        /// exception.
        /// </summary>
        public override void Stop()
        {
            try
            {
                IsWorking = false;
                StopRecData();
                if (Listener != null)
                {
                    Listener.Stop();
                    Listener = null;
                    SelectedClient?.Client?.Close();
                    SelectedClient?.Close();
                    SelectedClient?.Dispose();
                }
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

        public string OpenCloseBtnText
        {
            get => _openCloseBtnText;
            set => SetProperty(ref _openCloseBtnText, value);
        }

        public RelayCommand OpenClosePortCmd { get; set; }

        /// <summary>
        /// The toggle behind OpenClosePortCmd, chosen by IsWorking. Opening repeats the steps of
        /// Start and then sets IsWorking; closing sets the stop flag and closes the listener and
        /// every listed client.
        /// </summary>
        private void OpenClosePort(object obj)
        {
            try
            {
                if (!IsWorking)
                {
                    if (Listener != null)
                    {
                        Listener.Stop();
                        Listener = null;
                        foreach (var tcpClient in Clients)
                        {
                            tcpClient.Client.Close();
                            tcpClient.Close();
                            tcpClient.Dispose();
                        }

                        Clients.Clear();
                    }

                    _stopRecData = false;
                    var iPEndPoint = new IPEndPoint(IPAddress.Parse(LocalIp), LocalPort);
                    Listener = new TcpListener(iPEndPoint);
                    Listener.Server.NoDelay = true;
                    Listener.Start(500);
                    var t = _acceptThread = new Thread(AcceptClientStart)
                    {
                        IsBackground = true
                    };
                    t.Start();

                    var thread = _recThread = new Thread(RecDataStart)
                    {
                        IsBackground = true
                    };
                    thread.Start();
                    // Set last, so a failure while binding leaves IsWorking false and the next
                    // click tries to open again.
                    IsWorking = true;
                }
                else
                {
                    // Both loops read this flag, so each exits on its next 5 ms pass.
                    _stopRecData = true;
                    if (Listener != null)
                    {
                        Listener.Stop();
                        Listener = null;
                        foreach (var tcpClient in Clients)
                        {
                            tcpClient.Client.Close();
                            tcpClient.Close();
                            tcpClient.Dispose();
                        }

                        Clients.Clear();
                    }

                    IsWorking = false;
                }
            }
            catch (Exception ex)
            {
                // Errors go to a message box on the main window instead of to the caller.
                MessageBox.Show(Application.Current.MainWindow, ex.Message, "提示信息", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                // Runs after success or failure, so the caption always matches the final IsWorking
                // value.
                OpenCloseBtnText = IsWorking ? "关闭" : "打开";
            }
        }

        /// <summary>
        /// Accepts clients by polling Pending every 5 ms, so no thread blocks in AcceptTcpClient
        /// while the listener is stopped. It exits when _stopRecData is set or a newer loop started.
        /// </summary>
        private void AcceptClientStart()
        {
            while (true)
            {
                Thread.Sleep(5);
                if (_stopRecData || Thread.CurrentThread != _acceptThread)
                {
                    break;
                }

                if (Listener != null)
                {
                    try
                    {
                        if (Listener.Pending())
                        {
                            var client = Listener.AcceptTcpClient();
                            if (client.Connected)
                            {
                                // Lingering is turned off, so closing this client returns at once.
                                client.Client.LingerState = new LingerOption(false, 1);
                                // Takes the text before the first colon of the endpoint, which for
                                // an IPv4 endpoint is the address.
                                var ip = client.Client.RemoteEndPoint.ToString().Split(':')[0];
                                if (RemoteIp != null)
                                {
                                    // A connection from the fixed host replaces the current
                                    // SelectedClient, whose socket is closed first. Any other host
                                    // is closed at once and never listed.
                                    if (ip == RemoteIp)
                                    {
                                        SelectedClient?.Client?.Close();
                                        SelectedClient?.Close();
                                        SelectedClient?.Dispose();
                                        SelectedClient = client;
                                        IsWorking = true;
                                    }
                                    else
                                    {
                                        client.Client.Close();
                                        client.Close();
                                        client.Dispose();
                                    }
                                }
                                else
                                {
                                    // Clients is an ObservableCollection, so it is changed on the
                                    // dispatcher thread, where its change notifications can reach
                                    // WPF views. Invoke waits for that work before the next poll.
                                    Application.Current.Dispatcher.Invoke(() =>
                                      {
                                          var item = Clients.ToList().Find(x =>
                                          {
                                              // Matching on ip plus ":" keeps one address from
                                              // matching a longer address that begins with the
                                              // same characters, such as one ending in .1 against
                                              // one ending in .12.
                                              return x.Client.RemoteEndPoint.ToString().StartsWith(ip + ":");
                                          });
                                          if (item != null)
                                          {
                                              // The new client is added before the old one is
                                              // removed, and the selection moves to it if the old
                                              // one was selected, so SelectedClient is not left on
                                              // the closed socket.
                                              Clients.Add(client);
                                              if (SelectedClient == item)
                                              {
                                                  SelectedClient = client;
                                              }

                                              Clients.Remove(item);
                                              item.Client.Close();
                                              item.Close();
                                              item.Dispose();
                                          }
                                          else
                                          {
                                              Clients.Add(client);
                                              // A client becomes selected only when nothing is
                                              // selected yet; later clients are only listed.
                                              if (SelectedClient == null)
                                              {
                                                  SelectedClient = client;
                                              }
                                          }
                                      }
                                    );
                                }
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
        /// Sends to SelectedClient only and does nothing when none is set. Socket errors are shown
        /// in a message box instead of being thrown.
        /// </summary>
        public override void SendData(byte[] bytes)
        {
            try
            {
                SelectedClient?.Client.Send(bytes);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Application.Current.MainWindow, ex.Message, "提示信息", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Has no effect for this link; Stop and OpenClosePort do the teardown.
        /// </summary>
        public override void DisconnectComm()
        {
        }

        /// <summary>
        /// The listening endpoint, as a network link has no serial port.
        /// </summary>
        public override string GetPortName() => $"{LocalIp}:{LocalPort}";
    }
}
