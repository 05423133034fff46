// Part of a stand-in for the barcode scanner hardware (no device can be attached here).
// The console program: it parses the arguments, starts the links of a Scanner and runs until
// Ctrl+C, SIGTERM, "quit" or the end of standard input (unless standard input is /dev/null).
using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;

namespace ScannerStandIn
{
    internal static class Program
    {
        private const string Usage =
@"ScannerStandIn: plays a barcode scanner for DraraDor (no device can be attached here).
Usage: ScannerStandIn [options]
  --tcp-listen PORT        listen for the program (it connects as TcpClientComm); default 8887 if no link is given
  --tcp-connect HOST:PORT  dial the program's listener (TcpServerComm), again after each disconnect
  --udp PORT               serve UDP on PORT (UdpComm)
  --bind ADDRESS           address for --tcp-listen and --udp (default 127.0.0.1)
  --xmodem-dir DIR         write files received over XMODEM to DIR (default: keep in memory, print size and SHA-256)
  --decode-every MS        send a decode line every MS ms on each idle link
  --no-stdin               do not stop at the end of standard input
Standard input: 'decode' sends a decode line on every idle link, 'quit' stops.";

        public static int Main(string[] args)
        {
            var state = new ScannerState();
            var bind = IPAddress.Loopback;
            int? tcpListen = null, udp = null;
            string connectHost = null;
            int connectPort = 0, decodeEvery = 0;
            string xmodemDir = null;
            bool useStdin = true;
            try
            {
                for (int i = 0; i < args.Length; i++)
                {
                    string Next() => i + 1 < args.Length ? args[++i] : throw new ArgumentException($"{args[i]} needs a value");
                    switch (args[i])
                    {
                        case "--tcp-listen": tcpListen = int.Parse(Next()); break;
                        case "--udp": udp = int.Parse(Next()); break;
                        case "--bind": bind = IPAddress.Parse(Next()); break;
                        case "--tcp-connect":
                            string hp = Next();
                            int colon = hp.LastIndexOf(':');
                            if (colon <= 0) throw new ArgumentException("--tcp-connect needs HOST:PORT");
                            connectHost = hp.Substring(0, colon);
                            connectPort = int.Parse(hp.Substring(colon + 1));
                            break;
                        case "--xmodem-dir": xmodemDir = Next(); break;
                        case "--decode-every": decodeEvery = int.Parse(Next()); break;
                        case "--no-stdin": useStdin = false; break;
                        case "-h": case "--help": Console.WriteLine(Usage); return 0;
                        default: throw new ArgumentException("unknown option " + args[i]);
                    }
                }
            }
            catch (Exception ex) when (ex is ArgumentException || ex is FormatException)
            {
                Console.Error.WriteLine(ex.Message);
                Console.Error.WriteLine(Usage);
                return 2;
            }
            if (tcpListen == null && udp == null && connectHost == null) tcpListen = 8887;

            var scanner = new Scanner(state) { ReceivedFilesFolder = xmodemDir };
            scanner.Log += line => Console.WriteLine($"{DateTime.Now:HH:mm:ss.fff} {line}");
            Console.WriteLine($"ScannerStandIn: a stand-in scanner ({state.ModelText}, Arg {state.Arg}, serial {state.SerialNumber}); no hardware is attached.");
            try
            {
                if (tcpListen != null) scanner.StartTcpListener(bind, tcpListen.Value);
                if (udp != null) scanner.StartUdp(bind, udp.Value);
                if (connectHost != null) scanner.StartTcpConnect(connectHost, connectPort);
            }
            catch (Exception ex) when (ex is System.Net.Sockets.SocketException || ex is ArgumentException)
            {
                Console.Error.WriteLine("cannot start: " + ex.Message);
                scanner.Stop();
                return 1;
            }
            if (decodeEvery > 0)
            {
                scanner.StartDecodeTimer(decodeEvery);
                Console.WriteLine($"decode lines every {decodeEvery} ms on idle links");
            }

            var done = new ManualResetEventSlim();
            Console.CancelKeyPress += (_, e) => { e.Cancel = true; done.Set(); };
            using var term = PosixSignalRegistration.Create(PosixSignal.SIGTERM, ctx => { ctx.Cancel = true; done.Set(); });
            if (useStdin && !StdinIsDevNull())
            {
                new Thread(() =>
                {
                    string line;
                    while ((line = Console.ReadLine()) != null)
                    {
                        line = line.Trim();
                        if (line == "quit" || line == "exit") break;
                        if (line == "decode") Console.WriteLine($"decode line sent on {scanner.SendDecodeLineToAll()} link(s)");
                    }
                    done.Set();
                }) { IsBackground = true }.Start();
            }
            done.Wait();
            scanner.Stop();
            return 0;
        }

        /// <summary>A background job's standard input is often /dev/null: its end must not stop the scanner.</summary>
        private static bool StdinIsDevNull()
        {
            try { return new FileInfo("/proc/self/fd/0").LinkTarget == "/dev/null"; }
            catch (Exception) { return false; }
        }
    }
}
