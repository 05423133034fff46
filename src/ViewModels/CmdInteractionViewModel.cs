/*
 * Drives a command-interaction page that sends and receives bytes over one of four transports and
 * shows the traffic as colored runs in a FlowDocument. Each transport's ReceivedData event is
 * queued onto the UI thread and rendered by AddRecDataToRecDoc. Manual sends, quick messages and a
 * background auto-send loop all go through SendStrCheck to turn SendDataText into bytes. They then
 * go through AddSendStrToRecDoc to echo and frame those bytes, and finally to
 * SelectedComm.SendData. Control bytes 0–31 are shown and typed as backslash names whose position
 * in EscapeCharactersArr is the byte value. Both directions update byte counters and, when
 * real-time saving is on, append the new text to RecDataFilePath.
 */
using DraraDor.Models;
using DraraDor.Models.Comm;
using DraraDor.Utils.Helpers;
using DraraDor.Utils.Mvvm;
using MaterialDesignThemes.Wpf;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace DraraDor.ViewModels
{
    /// <summary>
    /// 命令交互页面的 ViewModel
    /// </summary>
    public class CmdInteractionViewModel : ObservableObject
    {
        /// <summary>
        /// 数据显示区域最大字符数，超过则清除
        /// </summary>
        private const int MaxTextLength = 50000;

        public MainViewModel MainViewModel { get; set; }

        /// <summary>
        /// Display options for a quick message's type; AddQuickMessage writes these same two
        /// strings, and SendQuickMessage tests for the "ASCII" one.
        /// </summary>
        public string[] QuickMsgTypes { get; set; } = new string[] { "ASCII", "HEX" };

        /// <summary>
        /// 以ASCII格式接收
        /// </summary>
        private bool _isRecvAscii = true;
        /// <summary>
        /// 显示接收标签
        /// </summary>
        private bool _showRecvTimeLabel = true;
        /// <summary>
        /// 数据换行显示
        /// </summary> 
        private bool _addLineFeeds = true;
        /// <summary>
        /// 实时保存接收的数据
        /// </summary>
        private bool _realTimeSaveRecData = false;
        /// <summary>
        /// 接收数据显示对象
        /// </summary>
        private FlowDocument _recDataDocument = new FlowDocument()
        {
            FontWeight = FontWeights.Bold
        };

        /// <summary>
        /// The index of each entry is the control byte it names, so receive display looks names up
        /// by byte value and SendStrCheck turns a name back into a byte with Array.IndexOf.
        /// Matching uses StartsWith in array order, so for input "\SOH" the entry at index 1 is
        /// found before "\SO" at index 14.
        /// </summary>
        private readonly string[] EscapeCharactersArr = new string[]{
            "\\NUL","\\SOH","\\STX", "\\ETX", "\\EOT", "\\ENQ", "\\ACK", "\\BEL",
            "\\BS", "\\HT", "\\LF", "\\VT", "\\FF", "\\CR", "\\SO", "\\SI",
            "\\DLE", "\\DC1", "\\DC2", "\\DC3", "\\DC4", "\\NAK", "\\SYN", "\\TB",
            "\\CAN", "\\EM", "\\SUB", "\\ESC", "\\FS", "\\GS", "\\RS", "\\US"
        };

        /// <summary>
        /// 接收数据保存
        /// </summary>
        private string _recDataFilePath = @"data\123.cidata";

        /// <summary>
        /// Absolute folder that the relative "data\" prefix of RecDataFilePath stands for;
        /// NewRecDataFile rewrites chosen paths under it to that prefix, and WriteDataToRecFile
        /// expands the prefix again.
        /// </summary>
        private readonly string _defaultDataDir = AppDomain.CurrentDomain.BaseDirectory + @"data\";

        /// <summary>
        /// Order matters: InitComm sets SelectedComm before InitDataSendArea starts the auto-send
        /// thread that reads it, and InitDataRecArea creates the data folder before any real-time
        /// write can happen.
        /// </summary>
        public CmdInteractionViewModel(MainViewModel mainViewModel)
        {
            MainViewModel = mainViewModel;
            InitComm();
            InitDataRecArea();
            InitDataSendArea();
            InitByteCntStatistics();
            InitQuickMessage();
        }

        /// <summary>
        /// 通信初始化
        /// </summary>

        #region 通信初始化

        private void InitComm()
        {
            UdpComm = new UdpComm();
            // All four transports share this one handler, so data raised by any of them lands in
            // the same document and the same RecvBytesCnt.
            UdpComm.ReceivedData += Comm_ReceivedData;

            SerialPortComm = new SerialPortComm();
            SerialPortComm.ReceivedData += Comm_ReceivedData;

            TcpClientComm = new TcpClientComm();
            TcpClientComm.ReceivedData += Comm_ReceivedData;

            TcpServerComm = new TcpServerComm();
            TcpServerComm.ReceivedData += Comm_ReceivedData;

            // Starts on the serial transport; later switches go through the CommType setter.
            SelectedComm = SerialPortComm;
        }

        private void Comm_ReceivedData(object sender, byte[] bytes)
        {
            // The FlowDocument belongs to the UI thread, so rendering and counting are queued with
            // BeginInvoke from whichever thread raised the event; that thread does not wait for
            // them to finish.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                AddRecDataToRecDoc(bytes);
                RecvBytesCnt += bytes.Length;
            }));
        }

        #endregion 通信初始化

        private CommType _commType;

        /// <summary>
        /// 通信类型
        /// </summary>
        public CommType CommType
        {
            get { return _commType; }
            set
            {
                // Assigning the current value does nothing, so SelectedComm is re-picked only on
                // an actual change.
                if (_commType != value)
                {
                    SetProperty(ref _commType, value);
                    switch (_commType)
                    {
                        // Both serial kinds share the one SerialPortComm instance; a CommType not
                        // listed here leaves SelectedComm as it was.
                        case CommType.USB虚拟串口:
                            SelectedComm = SerialPortComm;
                            break;
                        case CommType.RS232:
                            SelectedComm = SerialPortComm;
                            break;
                        case CommType.TCP客户端:
                            SelectedComm = TcpClientComm;
                            break;
                        case CommType.TCP服务端:
                            SelectedComm = TcpServerComm;
                            break;
                        case CommType.Udp:
                            SelectedComm = UdpComm;
                            break;
                    }
                }
            }
        }

        public UdpComm UdpComm { get; set; }
        public SerialPortComm SerialPortComm { get; set; }
        public TcpClientComm TcpClientComm { get; set; }
        public TcpServerComm TcpServerComm { get; set; }
        private CommBase _selectedComm;

        /// <summary>
        /// 被选中的通信对象
        /// </summary>
        public CommBase SelectedComm
        {
            get { return _selectedComm; }
            set { SetProperty(ref _selectedComm, value); }
        }

        #region 数据接收区

        private void InitDataRecArea()
        {
            ClearRecvDataCmd = new RelayCommand(ClearRecvData);
            NewRecDataFileCmd = new RelayCommand(NewRecDataFile);
            SaveRecDataCmd = new RelayCommand(SaveRecData);
            // The folder is created only when missing, so the default data\ path used by real-time
            // saving and by the file dialog's starting folder exists.
            if (!Directory.Exists(_defaultDataDir))
            {
                Directory.CreateDirectory(_defaultDataDir);
            }
        }

        /// <summary>
        /// 以ASCII格式接收
        /// </summary>
        public bool IsRecvAscii
        {
            get { return _isRecvAscii; }
            set { SetProperty(ref _isRecvAscii, value); }
        }

        public bool ShowRecvTimeLabel
        {
            get { return _showRecvTimeLabel; }
            set { SetProperty(ref _showRecvTimeLabel, value); }
        }

        public bool AddLineFeeds
        {
            get { return _addLineFeeds; }
            set { SetProperty(ref _addLineFeeds, value); }
        }

        /// <summary>
        /// 接收数据显示对象
        /// </summary>
        public FlowDocument RecDataDocument
        {
            get { return _recDataDocument; }
            set { SetProperty(ref _recDataDocument, value); }
        }

        /// <summary>
        /// 添加收到的数据
        /// </summary>
        /// <param name="bytes"></param>
        private void AddRecDataToRecDoc(byte[] bytes)
        {
            // Builds the colored runs for one received chunk: an optional black timestamp label,
            // then the payload in ASCII or hex form.
            List<Run> runs = new List<Run>();
            if (ShowRecvTimeLabel)
            {
                string timeLabel = DateTime.Now.ToString("[yyyy-MM-dd HH:mm:ss]");
                timeLabel += "Recv:";
                //Label
                runs.Add(new Run()
                {
                    Foreground = Brushes.Black,
                    Text = timeLabel
                });
            }
            if (IsRecvAscii)
            {
                // Printable bytes are buffered and flushed as one blue run whenever a control byte
                // (value below the table length of 32) interrupts them; each control byte becomes
                // its own pink run holding its table name. Example: bytes 0x41 0x0D 0x0A 0x42 give
                // the runs "A", "\CR", "\LF", "B".
                List<byte> bytesTemp = new List<byte>();
                foreach (var byteTemp in bytes)
                {
                    if(byteTemp < this.EscapeCharactersArr.Length)
                    {
                        if (bytesTemp.Count > 0)
                        {
                            runs.Add(new Run()
                            {
                                Foreground = Brushes.Blue,
                                Text = Encoding.ASCII.GetString(bytesTemp.ToArray()),
                            });
                            bytesTemp.Clear();
                        }
                        runs.Add(new Run()
                        {
                            Foreground = Brushes.Pink,
                            Text = this.EscapeCharactersArr[byteTemp],
                        });
                    }
                    else
                    {
                        bytesTemp.Add(byteTemp);
                    }
                }
                // Flushes the printable bytes left after the last control byte.
                if (bytesTemp.Count > 0)
                {
                    runs.Add(new Run()
                    {
                        Foreground = Brushes.Blue,
                        Text = Encoding.ASCII.GetString(bytesTemp.ToArray())
                    });
                }
            }
            else
            {
                // Hex mode shows the whole chunk as a single blue run.
                string str = BytesHelper.BytesToHexString(bytes);
                //Value
                runs.Add(new Run()
                {
                    Foreground = Brushes.Blue,
                    Text = str
                });
            }
            Paragraph paragraph;
            // Without line feeds, the runs continue the last paragraph so consecutive chunks read
            // as one line; a new paragraph is made only when the document has none, for example
            // after it was cleared.
            if (AddLineFeeds == false)//不换行的情况
            {
                if (RecDataDocument.Blocks.LastBlock is Paragraph par)
                {
                    paragraph = par;
                    //一段中增加
                    paragraph.Inlines.AddRange(runs);
                }
                else
                {
                    paragraph = new Paragraph()
                    {
                        Margin = new Thickness(0, 2, 0, 2),
                    };
                    paragraph.Inlines.AddRange(runs);
                    RecDataDocument.Blocks.Add(paragraph);
                }
            }
            else//换行情况，需要分100分组
            {
                // With line feeds, each chunk gets its own paragraph, and its runs are added in
                // groups of up to 100, all into that same paragraph. Example: 250 runs are added
                // as 100, 100 and 50.
                int pageSize = 100;
                int totalCount = runs.Count;
                paragraph = new Paragraph()
                {
                    Margin = new Thickness(0, 2, 0, 2),
                };
                for (int pos = 0; pos < totalCount; pos += pageSize)
                {
                    // The Take count is the smaller of 100 and the runs left, e.g. 50 at pos 200
                    // of 250.
                    List<Run> newRuns = runs.Skip(pos).Take(pageSize <= totalCount - pos ? pageSize : totalCount - pos).ToList();
                    paragraph.Inlines.AddRange(newRuns);
                    // The paragraph is added to the document only once, on the first group. With
                    // no runs the loop never runs, and the paragraph is never added and nothing
                    // is written to file.
                    if (paragraph.Parent == null)
                    {
                        RecDataDocument.Blocks.Add(paragraph);
                    }
                }


            }
            // Only this chunk's runs are written, after they have been placed in the document.
            if (RealTimeSaveRecData)
            {
                WriteDataToRecFile(runs);
            }
            // Length is measured over the whole document after adding. Once it passes
            // MaxTextLength, everything is removed, including the chunk just shown, while the file
            // and RecvBytesCnt still include it.
            int docTextLen = new TextRange(RecDataDocument.ContentStart, RecDataDocument.ContentEnd).Text.Length;
            if (docTextLen > MaxTextLength)
            {
                RecDataDocument.Blocks.Clear();
            }
        }

        /// <summary>
        /// 数据是否校验过
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        private bool SendStrCheck(out List<byte> bytes, out string err)
        {
            // Converts SendDataText to bytes and reports failure through err instead of throwing:
            // each failure is raised inside the try, and the catch turns it into err and false.
            // When false is returned, bytes may still hold a partial result.
            bool result = true;
            bytes = new List<byte>();
            err = null;
            try
            {
                // Empty text is rejected in both modes; a null text would also fail here and end
                // up as err.
                if (SendDataText.Length == 0)
                {
                    throw new Exception("发送长度不能为0");
                }
                if (IsSendAscii)
                {
                    // ASCII mode collects plain characters in tempStr and encodes them in bulk,
                    // and each backslash must begin a table name, which becomes the byte at that
                    // index. Example: "AB\CR\LF" gives 0x41 0x42 0x0D 0x0A. A lone backslash or an
                    // unknown name such as "\XY" fails the whole text.
                    var tempStr = string.Empty;
                    for (int i = 0; i < SendDataText.Length;)
                    {
                        if (SendDataText[i]=='\\')
                        {
                            
                            if (tempStr.Length > 0)
                            {
                                // Pending plain text is flushed first so that byte order follows
                                // text order.
                                bytes.AddRange(Encoding.ASCII.GetBytes(tempStr));
                                tempStr = string.Empty;
                            }

                            string remainingStr = SendDataText.Substring(i);
                            bool notFound = true;
                            foreach (var escape in this.EscapeCharactersArr)
                            {
                                if (remainingStr.StartsWith(escape))
                                {
                                    // IndexOf gives the byte value, and i skips the whole name so
                                    // scanning resumes right after it.
                                    bytes.Add((byte)Array.IndexOf(this.EscapeCharactersArr, escape));
                                    i += escape.Length;
                                    notFound = false;
                                    break;
                                }
                            }
                            if (notFound == true)
                            {
                                throw new Exception("含有非法ASCII字符");
                            }
                        }
                        else
                        {
                            tempStr += SendDataText[i];
                            i++;
                        }
                            
                    }
                    if (tempStr.Length>0)
                    {
                        // Flushes plain text left after the last escape name.
                        bytes.AddRange(Encoding.ASCII.GetBytes(tempStr));
                    }
                }
                else
                {
                    // Hex input must have an even length once its spaces are removed. Other
                    // characters are left to HexStringToBytes.
                    if (SendDataText.Replace(" ", "").Length % 2 != 0)
                    {
                        throw new Exception("非法16进制字符串");
                    }
                    // HexStringToBytes receives the original text, spaces included.
                    bytes.AddRange(BytesHelper.HexStringToBytes(SendDataText));
                }
            }
            catch (Exception e)
            {
                err = e.Message;
                result = false;
            }
            return result;
        }
        /// <summary>
        /// 添加发送的数据
        /// </summary>
        /// <param name="bytes"></param>
        private void AddSendStrToRecDoc(List<byte> bytes)
        {
            // Echoes an outgoing frame into the document and also frames the caller's list: with
            // SendWithHeadTail, STX is inserted at the front and ETX appended. Callers therefore
            // call this before counting and sending, so the frame bytes are counted and go out.
            List<Run> runs = new List<Run>();
            if (ShowRecvTimeLabel)
            {
                string timeLabel = DateTime.Now.ToString("[yyyy-MM-dd HH:mm:ss]");
                timeLabel += "Send:";
                //Label
                runs.Add(new Run()
                {
                    Foreground = Brushes.Black,
                    Text = timeLabel
                });
            }
            if (SendWithHeadTail)
            {
                bytes.Insert(0, ConstInfo.STX);
                bytes.Add(ConstInfo.ETX);
            }
            if (IsSendAscii)
            {
                var str = SendDataText;
                if (SendWithHeadTail)
                {
                    // The ASCII echo is rebuilt from SendDataText rather than from the bytes, so
                    // the frame bytes appear as the table names at indexes ConstInfo.STX and
                    // ConstInfo.ETX.
                    str = EscapeCharactersArr[ConstInfo.STX] + str + EscapeCharactersArr[ConstInfo.ETX];
                }
                var tempStr = string.Empty;
                // This is the same split as in SendStrCheck but for display: plain text goes into
                // green runs and each escape name into its own light blue run. The scan relies on
                // every backslash starting a table name, which SendStrCheck has already required
                // of SendDataText.
                for (int i = 0; i < str.Length;)
                {
                   
                    
                        if (str[i] == '\\')
                        {
                        if (tempStr.Length > 0)
                        {

                            runs.Add(new Run()
                            {
                                Foreground = Brushes.Green,
                                Text = tempStr,
                            });
                            tempStr = string.Empty;
                        }
                        string remainingStr = str.Substring(i);
                        foreach (var escape in this.EscapeCharactersArr)
                            {
                                if (remainingStr.StartsWith(escape))
                                {
                                    runs.Add(new Run()
                                    {
                                        Foreground = Brushes.LightBlue,
                                        Text = escape,
                                    });
                                    i += escape.Length;
                                    break;
                                }
                            }
                           

                        }
                    else
                        {
                            
                            tempStr += str[i].ToString();
                            i++;
                        }
                  
                    
                }
                if (tempStr!=string.Empty)
                {
                    runs.Add(new Run()
                    {
                        Foreground = Brushes.Green,
                        Text = tempStr,
                    });
                }
            }
            else
            {
                // The hex echo is built from the already framed bytes, so the frame bytes appear
                // in it.
                string str = BytesHelper.BytesToHexString(bytes.ToArray());
                //Value
                runs.Add(new Run()
                {
                    Foreground = Brushes.Blue,
                    Text = str,
                });
            }
            Paragraph paragraph;
            // Paragraph placement mirrors AddRecDataToRecDoc, except that with line feeds all runs
            // go straight into one new paragraph; the MaxTextLength check is made only when data
            // is received.
            if (AddLineFeeds == false)
            {
                if (RecDataDocument.Blocks.LastBlock is Paragraph par)
                {
                    paragraph = par;
                    //一段中增加
                    paragraph.Inlines.AddRange(runs);

                }
                else
                {
                    //增加段落
                    paragraph = new Paragraph()
                    {
                        Margin = new Thickness(0, 2, 0, 2),
                    };
                    paragraph.Inlines.AddRange(runs);
                    RecDataDocument.Blocks.Add(paragraph);
                }
            }
            else
            {
                paragraph = new Paragraph()
                {
                    Margin = new Thickness(0, 2, 0, 2),
                    Foreground = Brushes.Black
                };
                //一段中增加
                paragraph.Inlines.AddRange(runs);
                RecDataDocument.Blocks.Add(paragraph);
            }
            if (RealTimeSaveRecData)
            {
                // Sent text goes to the same file as received text, interleaved in the order it
                // happens.
                WriteDataToRecFile(runs);
            }
        }

        /// <summary>
        /// 将接收数据写入到文件: only the runs just added, since without line feeds they join the
        /// last paragraph, whose earlier text is already in the file.
        /// </summary>
        /// <param name="runs"></param>
        private void WriteDataToRecFile(List<Run> runs)
        {
            try
            {
                // Run texts are joined with no separator, so the file holds timestamps and
                // payloads back to back, without the document's paragraph breaks.
                string text = string.Concat(runs.Select(run => run.Text));
                string recDataFilePath;
                // A path in the relative "data\" form is anchored to the application base
                // directory, so "data\123.cidata" becomes <base>\data\123.cidata; any other path
                // is used as given.
                if (RecDataFilePath.StartsWith(@"data\"))
                {
                    recDataFilePath = AppDomain.CurrentDomain.BaseDirectory + RecDataFilePath;
                }
                else
                {
                    recDataFilePath = RecDataFilePath;
                }

                // The file is opened in append mode for each receive or send, so a log keeps
                // growing across sessions. Any write error is silently ignored.
                using (StreamWriter writer = new StreamWriter(recDataFilePath, true)) //创建StreamWriter对象实例，继续写
                {
                    writer.Write(text);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// 清空接收数据命令
        /// </summary>
        public RelayCommand ClearRecvDataCmd { get; set; }

        private void ClearRecvData(object obj)
        {
            // Clears only the display; the data file and the byte counters are left as they are.
            RecDataDocument.Blocks.Clear();
        }

        /// <summary>
        /// 实时保存接收的数据
        /// </summary>
        public bool RealTimeSaveRecData
        {
            get { return _realTimeSaveRecData; }
            set { SetProperty(ref _realTimeSaveRecData, value); }
        }

        /// <summary>
        /// 保存接收数据文件路径
        /// </summary>
        public string RecDataFilePath
        {
            get { return _recDataFilePath; }
            set { SetProperty(ref _recDataFilePath, value); }
        }

        /// <summary>
        /// 新建保存的数据文件命令
        /// </summary>
        public RelayCommand NewRecDataFileCmd { get; set; }

        private void NewRecDataFile(object obj)
        {
            // Only picks the target file for real-time saving and writes nothing; a choice inside
            // the default folder is stored in the relative "data\" form.
            Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog()
            {
                Filter = "命令交互数据文件(*.cidata)|*.cidata",
                InitialDirectory = _defaultDataDir
            };
            if(saveFileDialog.ShowDialog() == true)
            {
                // Replace swaps the default folder text wherever it appears in the chosen path; a
                // path outside that folder stays absolute.
                RecDataFilePath = saveFileDialog.FileName.Replace(_defaultDataDir, @"data\");
            }
        }

        /// <summary>
        /// 保存数据命令
        /// </summary>
        public RelayCommand SaveRecDataCmd { get; set; }

        private void SaveRecData(object obj)
        {
            // Writes the whole document once as plain text to a file of the user's choice,
            // separately from RecDataFilePath.
            Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog()
            {
                Filter = "命令交互数据文件(*.cidata)|*.cidata"
            };
            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    TextRange textRange = new TextRange(RecDataDocument.ContentStart, RecDataDocument.ContentEnd);
                    // FileMode.Create truncates an existing file, so the saved text replaces its
                    // contents.
                    FileStream fileStream = new FileStream(saveFileDialog.FileName, FileMode.Create);
                    textRange.Save(fileStream, DataFormats.Text);
                    fileStream.Close();
                    MessageBox.Show(Application.Current.MainWindow, "保存成功!", "提示信息", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
                catch
                {
                    // A failure while building the range, opening the file or writing ends up
                    // here.
                    MessageBox.Show(Application.Current.MainWindow, "保存失败!", "提示信息", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }

        #endregion 数据接收区

        #region 数据发送区

        /// <summary>
        /// 数据发送区初始化
        /// </summary>
        private void InitDataSendArea()
        {
            // SendDataCmd is disabled while AutoSend is on. The auto-send thread is a background
            // thread, so it does not keep the process alive, and its loop never exits.
            SendDataCmd = new RelayCommand(SendData, CanSendData);
            ClearSendDataCmd = new RelayCommand(ClearSendData);
            new Thread(AutoSendStart) { IsBackground = true }.Start();
        }

        /// <summary>
        /// 以ASCII格式发送
        /// </summary>
        private bool _isSendAscii = true;

        public bool IsSendAscii
        {
            get { return _isSendAscii; }
            // Switching mode converts the existing text (hex to ASCII or ASCII to hex) before
            // storing the flag; if the conversion throws, the text is kept and the flag still
            // changes.
            set
            {
                try
                {
                    if (_isSendAscii != value)
                    {
                        if (!string.IsNullOrEmpty(SendDataText))
                        {
                            if (value)
                            {
                                SendDataText = Utils.Helpers.BytesHelper.HexToAscii(SendDataText);
                            }
                            else
                            {
                                SendDataText = Utils.Helpers.BytesHelper.AsciiToHex(SendDataText);
                            }
                        }
                    }
                }
                catch { }
                SetProperty(ref _isSendAscii, value);
            }
        }

        /// <summary>
        /// 自动发送
        /// </summary>
        private bool _autoSend = false;



        /// <summary>
        /// 带首尾帧发送
        /// </summary>
        private bool _sendWithHeadTail = true;

        /// <summary>
        /// 带首尾帧发送
        /// </summary>
        public bool SendWithHeadTail
        {
            get { return _sendWithHeadTail; }
            set { SetProperty(ref _sendWithHeadTail, value); }
        }

        /// <summary>
        /// 自动发送
        /// </summary>
        public bool AutoSend
        {
            get { return _autoSend; }
            set { SetProperty(ref _autoSend, value); }
        }

        /// <summary>
        /// 自动发送间隔（ms）
        /// </summary>
        private int _autoSendInterval = 1000;

        /// <summary>
        /// 自动发送间隔（ms）
        /// </summary>
        public int AutoSendInterval
        {
            get { return _autoSendInterval; }
            set
            {
                // Values below 5 are ignored and the previous interval is kept, because
                // AutoSendStart sleeps 5 ms and then AutoSendInterval − 5 ms.
                if (value >= 5)
                {
                    SetProperty(ref _autoSendInterval, value);
                }
            }
        }

        /// <summary>
        /// 自动发送线程
        /// </summary>
        private void AutoSendStart()
        {
            // Polls AutoSend every 5 ms and, when it is on, waits out the rest of the interval:
            // with 1000 ms it sleeps 5 + 995 ms before each send, plus the time the UI thread
            // takes. A changed interval takes effect on the next cycle.
            while (true)
            {
                Thread.Sleep(5);
                if (AutoSend)
                {
                    Thread.Sleep(AutoSendInterval - 5);//让检测频率控制在一个相对准确水准
                    try
                    {
                        // Invoke runs the send on the UI thread, which the document and dialogs
                        // need, and blocks this thread until it finishes, so sends cannot pile up.
                        // Exceptions from the send are dropped and the loop continues.
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            // Nothing is sent while the selected transport is not working, but the
                            // loop keeps its timing.
                            if (SelectedComm.IsWorking)
                            {
                                if (!SendStrCheck(out List<byte> bytes, out string err))
                                {
                                    MessageBox.Show(Application.Current.MainWindow, err, "提示信息", MessageBoxButton.OK, MessageBoxImage.Hand);
                                    // A validation error is shown once and turns auto-send off, so
                                    // the message does not repeat every interval.
                                    AutoSend = false;
                                    return;
                                }
                                AddSendStrToRecDoc(bytes);
                                SendBytesCnt += bytes.Count;
                                SelectedComm.SendData(bytes.ToArray());
                            }
                        }));
                    }
                    catch
                    {

                    }
                }
            }
        }

        /// <summary>
        /// 发送数据命令
        /// </summary>
        public RelayCommand SendDataCmd { get; set; }
        private bool CanSendData(object obj)
        {
            // Manual sending is blocked while the auto-send loop is sending.
            return !AutoSend;
        }
        private void SendData(object obj)
        {
            // Same pipeline as auto-send: validate, echo and frame, count the framed bytes, then
            // send.
            if (!this.SendStrCheck(out List<byte> bytes, out string err))
            {
                MessageBox.Show(Application.Current.MainWindow, err, "提示信息", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            AddSendStrToRecDoc(bytes);
            SendBytesCnt += bytes.Count;
            SelectedComm.SendData(bytes.ToArray());
        }

        /// <summary>
        /// 清空发送数据命令
        /// </summary>
        public RelayCommand ClearSendDataCmd { get; set; }
        private void ClearSendData(object obj)
        {
            SendDataText = string.Empty;
        }

        /// <summary>
        /// 发送的数据
        /// </summary>
        private string _sendDataText = string.Empty;

        /// <summary>
        /// 发送的数据
        /// </summary>
        public string SendDataText
        {
            get { return _sendDataText; }
            set { SetProperty(ref _sendDataText, value); }
        }

        #endregion 数据发送区

        #region 收发字节计数

        /// <summary>
        /// 字节计数器初始化
        /// </summary>
        private void InitByteCntStatistics()
        {
            ClearBytesCntCmd = new RelayCommand(ClearBytesCnt);
        }

        /// <summary>
        /// 发送字节数
        /// </summary>
        private int _sendBytesCnt = 0;

        /// <summary>
        /// 接收字节数
        /// </summary>
        private int _recvBytesCnt = 0;

        /// <summary>
        /// 发送字节数
        /// </summary>
        public int SendBytesCnt
        {
            get { return _sendBytesCnt; }
            set { SetProperty(ref _sendBytesCnt, value); }
        }

        /// <summary>
        /// 接收字节数
        /// </summary>
        public int RecvBytesCnt
        {
            get { return _recvBytesCnt; }
            set { SetProperty(ref _recvBytesCnt, value); }
        }

        /// <summary>
        /// 清除字节计数器命令
        /// </summary>
        public RelayCommand ClearBytesCntCmd { get; set; }

        private void ClearBytesCnt(object obj)
        {
            SendBytesCnt = 0;
            RecvBytesCnt = 0;
        }

        #endregion 收发字节计数

        #region 快捷输入区

        /// <summary>
        /// 初始化快捷输入区
        /// </summary>
        private void InitQuickMessage()
        {
            // Quick messages start empty on each construction; nothing here loads or stores them.
            QuickMessages = new ObservableCollection<QuickMessageItem>();
            AddQuickMessageCmd = new RelayCommand(AddQuickMessage);
            RemoveQuickMessageCmd = new RelayCommand(RemoveQuickMessage, CanRemoveQuickMessage);
            ClearQuickMessageCmd = new RelayCommand(ClearQuickMessage);
            SendQuickMessageCmd = new RelayCommand(SendQuickMessage);
        }

        /// <summary>
        /// 是否处于快捷输入编辑状态
        /// </summary>
        private bool _isEditingQuickMsg = false;

        /// <summary>
        /// 是否处于快捷输入编辑状态
        /// </summary>
        public bool IsEditingQuickMsg
        {
            get { return _isEditingQuickMsg; }
            set { SetProperty(ref _isEditingQuickMsg, value); }
        }

        /// <summary>
        /// 快捷输入集合
        /// </summary>
        private ObservableCollection<QuickMessageItem> _quickMessages;

        /// <summary>
        /// 选中的快捷输入对象
        /// </summary>
        private QuickMessageItem _selectedQuickMsg;

        /// <summary>
        /// 快捷输入集合
        /// </summary>
        public ObservableCollection<QuickMessageItem> QuickMessages
        {
            get { return _quickMessages; }
            set { SetProperty(ref _quickMessages, value); }
        }

        /// <summary>
        /// 选中的快捷输入对象
        /// </summary>
        public QuickMessageItem SelectedQuickMsg
        {
            get { return _selectedQuickMsg; }
            set { SetProperty(ref _selectedQuickMsg, value); }
        }

        /// <summary>
        /// 添加快捷消息命令
        /// </summary>
        public RelayCommand AddQuickMessageCmd { get; set; }

        private void AddQuickMessage(object obj)
        {
            // Only text that passes SendStrCheck is stored; the bytes and the error are discarded,
            // so invalid text is ignored without a message.
            if (SendStrCheck(out List<byte> _, out string __))
            {
                QuickMessages.Add(new QuickMessageItem()
                {
                    MsgType = IsSendAscii ? "ASCII" : "HEX",
                    Message = SendDataText
                });
            }
        }

        /// <summary>
        /// 移除快捷消息命令
        /// </summary>
        public RelayCommand RemoveQuickMessageCmd { get; set; }

        private bool CanRemoveQuickMessage(object obj)
        {
            // Enabled through the single SelectedQuickMsg binding, while removal itself uses the
            // grid's whole selection.
            return SelectedQuickMsg != null;
        }

        private void RemoveQuickMessage(object obj)
        {
            // Selected items are copied first so that QuickMessages is not changed while
            // SelectedItems, which follows it, is still being enumerated. A parameter that is not
            // a DataGrid removes nothing.
            if (obj is System.Windows.Controls.DataGrid dg)
            {
                List<QuickMessageItem> toRemoveItems = new List<QuickMessageItem>();
                foreach (var item in dg.SelectedItems)
                {
                    if (item is QuickMessageItem qmItem)
                    {
                        toRemoveItems.Add(qmItem);
                    }
                }
                foreach (var item in toRemoveItems)
                {
                    QuickMessages.Remove(item);
                }
            }
        }

        /// <summary>
        /// 清除快捷消息命令
        /// </summary>
        public RelayCommand ClearQuickMessageCmd { get; set; }

        private void ClearQuickMessage(object obj)
        {
            QuickMessages.Clear();
        }

        /// <summary>
        /// 发送快捷消息命令
        /// </summary>
        public RelayCommand SendQuickMessageCmd { get; set; }

        private void SendQuickMessage(object obj)
        {
            if (obj is QuickMessageItem qmItem)
            {
                // The mode is set before the text: setting IsSendAscii may convert the old
                // SendDataText, and the stored message then overwrites it unconverted. Reversing
                // the order would convert the stored message.
                IsSendAscii = qmItem.MsgType == "ASCII";
                SendDataText = qmItem.Message;
                // Goes through SendData, so the message is validated, framed according to
                // SendWithHeadTail and echoed like a manual send; CanSendData is not consulted.
                SendData(null);
            }
        }

        #endregion 快捷输入区
    }
}
