/*
 * Implements CommBase over one TcpClient to a configurable remote endpoint. Received bytes go to
 * the base class through OnReceivedData from the RecDataThread loop, which StartRecData, Start and
 * ConnectDisconnect launch. The loop ends when _stopRecData is set, when a newer thread replaces
 * it, or when the connection drops. Both ReadBytes overloads instead poll the socket directly with
 * 5 ms sleeps. ConnectDisconnect drives the UI's connect button and sets IsWorking from the
 * socket's Connected state.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace DraraDor.Models.Comm
{
    public class TcpClientComm : CommBase
    {
        public TcpClientComm()
        {
            ConnectDisconnectCmd = new Utils.Mvvm.RelayCommand(ConnectDisconnect);
        }


        /// <summary>
        /// Polls every 5 ms until _stopRecData is set or a newer loop started. It ends on the first
        /// socket error or when the peer closes the connection.
        /// </summary>
        private void RecDataThread()
        {
            while (true)
            {
                System.Threading.Thread.Sleep(5);
                if (_stopRecData || Thread.CurrentThread != _recDataThread) break;
                if (TcpClient != null)
                {
                    if (TcpClient.Client != null)
                    {
                        try
                        {//socket连接
                            // Poll waits up to 1000 microseconds and reports readable both when
                            // data is waiting and when the connection was closed, so readable with
                            // nothing Available means the peer has gone. The throw then routes
                            // that case into the same catch as socket errors, which clears
                            // IsWorking and resets the caption. The client is nulled here, so
                            // other members see no connection afterwards.
                            if ((TcpClient.Client.Poll(1000, SelectMode.SelectRead) && (TcpClient.Client.Available == 0)) || !TcpClient.Client.Connected)//
                            {
                                System.Console.WriteLine("关闭");
                                TcpClient.Client.Close();
                                TcpClient.Close();
                                TcpClient.Dispose(); TcpClient = null;
                                
                                throw new Exception();//主动执行异常
                            }
                            else
                            {//客户端未关闭且获取数据
								if (TcpClient.Available > 0)
								{
									// Takes everything available in one call and passes it on as
									// one block, so one message may arrive over several blocks, or
									// several messages in one.
									byte[] recBytes = new byte[TcpClient.Available];
									TcpClient.Client.Receive(recBytes, SocketFlags.None);
									OnReceivedData(this, recBytes);//收到数据
                                    foreach (byte b in recBytes)
                                    {
                                        Console.Write(b.ToString() + " ");
                                    }
								}
							}
                        }
                        catch (Exception)
                        {
                               IsWorking = false;
								ConnectDisconnectBtnText = "连接";
                            System.Console.WriteLine("Exception");
                            break;
						}
                    }
                }
            }
        }

        /// <summary>
        /// Drains only what has already arrived, in a single Receive; errors, including a null
        /// client, are ignored.
        /// </summary>
        public override void ClearBuffer()
        {
            try
            {
                if (TcpClient.Available > 0)
                {
                    byte[] bytes = new byte[TcpClient.Available];
                    TcpClient.Client.Receive(bytes, SocketFlags.None);
                }
            }
            catch { }
        }
        /// <summary>
        /// Sends the first cnt bytes; 0 means success, and -1 puts the exception message in msg.
        /// </summary>
        public override int WriteBytes(byte[] buf, int cnt, out string msg)
        {
            msg = "";
            try
            {
                TcpClient.Client.Send(buf, 0, cnt, SocketFlags.None);
                return 0;
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                return -1;
            }
        }
        /// <summary>
        /// The timeout becomes a count of 5 ms polls: timeout 100 gives 20 polls, and a timeout
        /// under 5 gives none, so the method returns 0 at once. The counter falls on every poll
        /// whether data came or not, so the timeout bounds the whole call apart from receive time.
        /// It returns early once cnt bytes are in, or on any error with the count so far.
        /// </summary>
        public override int ReadBytes(ref byte[] buf, int cnt, int timeout, out string msg)
        {
            int totalRead = 0;
            msg = "";
            int pollsLeft = timeout / 5;
            while (totalRead != cnt)
            {
                try
                {
                    if (pollsLeft-- <= 0) break;
                    System.Threading.Thread.Sleep(5);
                    if (TcpClient.Available > 0)
                    {
                        // Takes no more than cnt in all; the rest stays on the socket for the
                        // next read.
                        byte[] inputData = new byte[Math.Min(TcpClient.Available, cnt - totalRead)];
                        int rcvCnt = TcpClient.Client.Receive(inputData, SocketFlags.None);
                        Array.Copy(inputData, 0, buf, totalRead, rcvCnt);
                        totalRead += rcvCnt;
                    }

                }
                catch (Exception ex)
                {
                    msg = ex.Message;
                    return totalRead;
                }
            }


            return totalRead;
        }
        /// <summary>
        /// Same polling read as the overload above, but the error text is dropped.
        /// </summary>
        public override int ReadBytes(ref byte[] buf, int cnt, int timeout)
        {
            int totalRead = 0;
            int pollsLeft = timeout / 5;
            while (totalRead != cnt)
            {
                try
                {
                    if (pollsLeft-- <= 0) break;
                    System.Threading.Thread.Sleep(5);
                    if (TcpClient.Available > 0)
                    {
                        byte[] inputData = new byte[Math.Min(TcpClient.Available, cnt - totalRead)];
                        int rcvCnt = TcpClient.Client.Receive(inputData, SocketFlags.None);
                        Array.Copy(inputData, 0, buf, totalRead, rcvCnt);
                        totalRead += rcvCnt;
                    }

                }
                catch (Exception)
                {
                    return totalRead;
                }
            }
            return totalRead;
        }

        /// <summary>
        /// Also clears the stop flag for any older loop, which keeps running until it notices it
        /// was replaced.
        /// </summary>
        public override void StartRecData()
        {
            _stopRecData = false;
            Console.WriteLine("StartRecData()");
            // Each call starts a new thread; the previous loop ends when it sees it was replaced.
            var recDataThread = _recDataThread = new Thread(RecDataThread) { IsBackground = true };
            recDataThread.Start();
        }
        public override void StopRecData()
        {
            _stopRecData = true;
        }

        /// <summary>
        /// Connects synchronously and starts the receive loop; IsWorking turns true only when both
        /// succeed, otherwise mess carries "error:" and the exception text.
        /// </summary>
        public override void Start(out string mess)
        {
            try
            {
                TcpClient = new TcpClient();
                TcpClient.Connect(RemoteIp, RemotePort);
                StartRecData();
                IsWorking = true;
                mess = "success";
            }
            catch (Exception er)
            {
                mess = "error:" + er.Message;
            }
        }

        /// <summary>
        /// Stops the loop by flag, then closes and drops the client; exceptions, such as a client
        /// already nulled by the receive loop, are discarded.
        /// </summary>
        public override void Stop()
        {
            try
            {
                IsWorking = false;
                StopRecData();
                TcpClient.Client.Close();
                TcpClient.Close();
                TcpClient.Dispose(); TcpClient = null;
            }
            catch { }
        }

        public TcpClient? TcpClient { get; set; }
        /// <summary>
        /// Set from the caller or UI thread and read by the receive loop every 5 ms.
        /// </summary>
        private bool _stopRecData = false;
        /// <summary>
        /// The newest receive loop; a loop running on any other thread exits on its next pass.
        /// </summary>
        private Thread? _recDataThread;
        #region property ---------------------------------------

        public string RemoteIp
        {
            get { return _remoteIp; }
            set { SetProperty(ref _remoteIp, value); }
        }
        public int RemotePort
        {
            get { return _remotePort; }
            set { SetProperty(ref _remotePort, value); }
        }
        public string ConnectDisconnectBtnText
        {
            get { return _connectDisconnectBtnText; }
            set { SetProperty(ref _connectDisconnectBtnText, value); }
        }
        private string _connectDisconnectBtnText = "连接";//"连接"

        private string _remoteIp = "192.168.3.7";
        private int _remotePort = 8887;
        public Utils.Mvvm.RelayCommand ConnectDisconnectCmd { get; set; }
        /// <summary>
        /// Connecting races ConnectAsync against a 2 second delay. Task.WhenAny returns whichever
        /// finishes first, including a connect that failed, so the branch taken alone does not
        /// prove the socket is up. The finally block sets IsWorking from TcpClient.Connected, or
        /// false if reading it throws, and picks the disconnect or connect caption to match.
        /// Disconnecting sets the stop flag and closes the client, and errors are shown in a
        /// message box over the main window.
        /// </summary>
        private async void ConnectDisconnect(object? obj)
        {
            try
            {
                if (!IsWorking)//连接方法
                {
                    _stopRecData = false;
                    TcpClient = new System.Net.Sockets.TcpClient();
                    // 尝试连接到远程主机
                    var connectTask = TcpClient.ConnectAsync(RemoteIp, RemotePort);

                    // 设置超时
                    var timeoutTask = Task.Delay(TimeSpan.FromSeconds(2));

                    // 等待连接或超时
                    if (await Task.WhenAny(connectTask, timeoutTask) == connectTask)
                    {
                        Console.WriteLine($"==========================={RemoteIp}{RemotePort}");
                        var recDataThread = _recDataThread = new Thread(RecDataThread) { IsBackground = true };
                        recDataThread.Start();

                    }
                    else
                    {
                        // 连接超时
                        System.Windows.MessageBox.Show(System.Windows.Application.Current.MainWindow, $"连接失败，请检查网络", "提示信息", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                else
                {
                    _stopRecData = true;
                    TcpClient.Close();

                }
            }
            catch (Exception er)
            {

                System.Windows.MessageBox.Show(System.Windows.Application.Current.MainWindow, er.Message, "提示信息", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                try
                {
                    IsWorking = TcpClient!.Connected;
                }
                catch
                {
                    IsWorking = false;
                }
                ConnectDisconnectBtnText = IsWorking ? "断开" : "连接";

            }

        }

        /// <summary>
        /// Sends all of bytes and does nothing when there is no client; a send error is shown in a
        /// message box.
        /// </summary>
        public override void SendData(byte[] bytes)
        {
            try
            {
                TcpClient?.Client.Send(bytes);
            }
            catch (Exception er)
            {
                System.Windows.MessageBox.Show(System.Windows.Application.Current.MainWindow, er.Message, "提示信息", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public override string GetPortName()
        {
            // The device's endpoint, as a network link has no serial port.
            return $"{RemoteIp}:{RemotePort}";
        }

        public override void DisconnectComm()
        {
        }
        #endregion -------------------------------------------------
    }


}
