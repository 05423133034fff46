// Part of a stand-in for the barcode scanner hardware (no device can be attached here).
// FrameHandler answers the binary frames that DraraDor builds (MessageBuilder, ConstInfo, the
// hand-built frames of DeviceHelper): STX SEQ VER LEN(2, LE) CLA INS PID P0 DATA BCC ETX, with
// LEN = 4 + data length and BCC = XOR of SEQ..last data byte. A reply echoes SEQ, INS and PID,
// has CLA | 0x80 and the status in place of P0 (0x00 = OK), and its data is computed from the
// ScannerState and the request. Set frames (P0 0x00 and the other set forms) change the state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace ScannerStandIn
{
    /// <summary>One parsed binary frame.</summary>
    internal sealed class Frame
    {
        public const byte STX = 0x02, ETX = 0x03, VER = 0x01;
        public byte Seq, Cla, Ins, Pid, P0;
        public byte[] Data = Array.Empty<byte>();
        public bool BccOk;

        /// <summary>XOR of buf[from] .. buf[toExclusive - 1].</summary>
        public static byte Bcc(IReadOnlyList<byte> buf, int from, int toExclusive)
        {
            byte bcc = 0;
            for (int i = from; i < toExclusive; i++) bcc ^= buf[i];
            return bcc;
        }

        public static byte[] Build(byte seq, byte cla, byte ins, byte pid, byte p0, byte[] data)
        {
            data ??= Array.Empty<byte>();
            int len = 4 + data.Length;
            var f = new byte[len + 7];
            f[0] = STX; f[1] = seq; f[2] = VER; f[3] = (byte)len; f[4] = (byte)(len >> 8);
            f[5] = cla; f[6] = ins; f[7] = pid; f[8] = p0;
            Array.Copy(data, 0, f, 9, data.Length);
            f[f.Length - 2] = Bcc(f, 1, f.Length - 2);
            f[f.Length - 1] = ETX;
            return f;
        }

        /// <summary>Parses a complete frame (the caller found STX, VER and ETX at LEN + 7).</summary>
        public static Frame Parse(byte[] f)
        {
            return new Frame
            {
                Seq = f[1], Cla = f[5], Ins = f[6], Pid = f[7], P0 = f[8],
                Data = f.Skip(9).Take(f.Length - 11).ToArray(),
                BccOk = Bcc(f, 1, f.Length - 2) == f[f.Length - 2],
            };
        }

        public override string ToString() =>
            $"SEQ {Seq:X2} CLA {Cla:X2} INS {Ins:X2} PID {Pid:X2} P0 {P0:X2} data {Data.Length}";
    }

    /// <summary>What the transport must do after sending a reply.</summary>
    internal enum FrameEffect { None, StartImageStream, StopImageStream, Trigger, Reboot }

    internal sealed class FrameReply
    {
        public byte[] Bytes;
        public FrameEffect Effect;
        public string Summary;
    }

    internal sealed class FrameHandler
    {
        public const byte StatusOk = 0x00;
        /// <summary>Guess: status for a frame whose BCC is wrong.</summary>
        public const byte StatusBadChecksum = 0x01;
        /// <summary>Guess: status for a frame whose data does not fit the command.</summary>
        public const byte StatusBadParameter = 0x02;
        /// <summary>"Not supported": DeviceHelper.ReadSettings.cs looks for 84-20-00-40.</summary>
        public const byte StatusUnsupported = 0x40;

        private readonly ScannerState _s;

        public FrameHandler(ScannerState state)
        {
            _s = state;
        }

        /// <summary>Computes the reply to one request frame.</summary>
        public FrameReply Handle(Frame f)
        {
            FrameReply r;
            lock (_s.Sync)
            {
                if (!f.BccOk) r = Reply(f, StatusBadChecksum, null, "bad BCC");
                else
                {
                    try
                    {
                        r = f.Cla switch
                        {
                            0x00 => HandleSystem(f),
                            0x04 => HandleConfig(f),
                            _ => Reply(f, StatusUnsupported, null, "unknown CLA"),
                        };
                    }
                    catch (Exception ex) when (!(ex is OutOfMemoryException))   // malformed data: index, format, JSON, ...
                    {
                        r = Reply(f, StatusBadParameter, null, "bad data: " + ex.Message);
                    }
                }
            }
            return r;
        }

        private static FrameReply Reply(Frame f, byte status, byte[] data, string summary, FrameEffect effect = FrameEffect.None)
        {
            return new FrameReply
            {
                Bytes = Frame.Build(f.Seq, (byte)(f.Cla | 0x80), f.Ins, f.Pid, status, data),
                Effect = effect,
                Summary = summary + (status == StatusOk ? "" : $" (status {status:X2})"),
            };
        }

        private static FrameReply Ack(Frame f, string summary, FrameEffect effect = FrameEffect.None) =>
            Reply(f, StatusOk, null, summary, effect);

        // ---------------- CLA 0x00: system ----------------
        private FrameReply HandleSystem(Frame f)
        {
            switch (f.Ins)
            {
                case 0x4F:
                    return Reply(f, StatusOk, IdentityTlv(), "device information");
                case 0x94:
                    return HandleSensor(f);
                case 0x0B:
                    if (f.Data.Length < 1 || f.Data[0] > 2) return Reply(f, StatusBadParameter, null, "mode switch");
                    _s.Mode = f.Data[0];
                    return Ack(f, "mode switch to " + new[] { "APP", "BOOT", "UVC" }[_s.Mode], FrameEffect.StopImageStream);
                case 0x0C:
                    if (f.P0 == 0x00) _s.ApplyFactoryDefaults();
                    return Ack(f, f.P0 == 0x00 ? "reboot with factory defaults" : "reboot", FrameEffect.Reboot);
                case 0xB8:
                    if (f.Data.Length == 0) return Reply(f, StatusBadParameter, null, "set UART parameters");
                    return Ack(f, "set UART parameters " + Hex(f.Data));
                default:
                    return Reply(f, StatusUnsupported, null, "unknown system INS");
            }
        }

        /// <summary>TLV read by DeviceHelper.SettingChanges.cs ParseTlvData: 00 mode, 21 a.b.c, 22 model, 23 Arg, 20 u16 BE.</summary>
        private byte[] IdentityTlv()
        {
            var t = new List<byte> { 0x00, 0x01, _s.Mode, 0x21, 0x03 };
            t.AddRange(_s.HardwareVersion.Take(3));
            AddText(t, 0x22, _s.ModelTextInMode);
            AddText(t, 0x23, _s.Arg);
            // The numeric tag goes last so that no letter follows the Arg text (the program joins
            // regex matches over the whole reply, BCC included).
            t.AddRange(new byte[] { 0x20, 0x02, (byte)(_s.ProductCode >> 8), (byte)_s.ProductCode });
            return t.ToArray();
        }

        private static void AddText(List<byte> t, byte tag, string text)
        {
            var b = Encoding.ASCII.GetBytes(text);
            t.Add(tag); t.Add((byte)b.Length); t.AddRange(b);
        }

        private FrameReply HandleSensor(Frame f)
        {
            switch (f.P0)
            {
                case 0x00: _s.LightMode = 1; return Ack(f, "manual lighting");
                case 0x01: _s.LightMode = 0; return Ack(f, "automatic lighting");
                case 0x02:
                    return Reply(f, StatusOk, Words(_s.Exposure, _s.GainRaw, _s.Brightness),
                                 $"get sensor: exposure {_s.Exposure}, gain {_s.GainRaw:X4}, brightness {_s.Brightness}");
                case 0x03: _s.Exposure = Word(f.Data); return Ack(f, "set exposure " + _s.Exposure);
                case 0x04: _s.GainRaw = Word(f.Data); return Ack(f, $"set gain {_s.GainRaw:X4}");
                case 0x05: _s.Brightness = Word(f.Data); return Ack(f, "set brightness " + _s.Brightness);
                case 0x08: return Reply(f, StatusOk, new[] { _s.LightMode }, "get lighting mode " + _s.LightMode);
                default: return Reply(f, StatusUnsupported, null, "unknown sensor P0");
            }
        }

        // ---------------- CLA 0x04: configuration (P0 0x00 set, 0x01 get) ----------------
        private FrameReply HandleConfig(Frame f)
        {
            switch (f.Ins)
            {
                case 0x11:
                    if (f.Data.Length > 0 && f.Data[0] == 1) return Ack(f, "trigger on", FrameEffect.Trigger);
                    return Ack(f, "trigger off");
                case 0x12:
                    if (f.P0 == 0x01) return Reply(f, StatusOk, AllSettingsBlock(), "get all settings");
                    break;
                case 0x0E:
                    if (f.P0 == 0x00) return Ack(f, $"set prefix/suffix ({WriteAffixes(f.Data)} symbologies)");
                    break;
                case 0x20:
                    return HandleBarcodeParams(f);
                case 0x0C:
                    if (f.P0 == 0x01)
                        return Reply(f, StatusOk, FormatBytes(_s.DataFormat, false, 0), "get data format");
                    if (f.P0 == 0x00)
                    {
                        _s.DataFormat = ReadFormat(f.Data, 0);
                        return Ack(f, $"set data format {_s.DataFormat.Enabled}/{_s.DataFormat.Head}/{_s.DataFormat.Tail}");
                    }
                    break;
                case 0x0D:
                    if (f.P0 == 0x01) return Reply(f, StatusOk, MaskBytes(), $"get masks ({_s.Masks.Count})");
                    break;
                case 0x0F:
                    if (f.P0 == 0x01) return Reply(f, StatusOk, CodeFormatBytes(), "get per-code data format");
                    if (f.P0 == 0x00) return Ack(f, $"set per-code data format ({WriteCodeFormats(f.Data)} groups)");
                    break;
                case 0x14:
                    if (f.P0 == 0x01)
                        return Reply(f, StatusOk, new[] { _s.GrabMode, _s.GrabCount }, "read grab image: start stream", FrameEffect.StartImageStream);
                    if (f.P0 == 0x00 && f.Data.Length >= 1)
                    {
                        _s.GrabMode = f.Data[0];
                        _s.GrabCount = f.Data.Length > 1 ? f.Data[1] : (byte)0;
                        return Ack(f, $"set grab mode {_s.GrabMode} count {_s.GrabCount}",
                                   _s.GrabMode == 0 ? FrameEffect.StopImageStream : FrameEffect.None);
                    }
                    break;
                case 0x15:
                    if (f.P0 == 0x01) return Reply(f, StatusOk, OemJson(), "get OEM information");
                    break;
                case 0x43:
                    if (f.Data.Length >= 1 && f.Data[0] >= '0' && f.Data[0] <= '3')
                    {
                        int i = f.Data[0] - '0';
                        if (f.P0 == 0x01)
                            return Reply(f, StatusOk, new[] { f.Data[0] }.Concat(Encoding.ASCII.GetBytes(_s.Dfm[i])).ToArray(), "get DFM" + i);
                        if (f.P0 == 0x00)
                        {
                            _s.Dfm[i] = Encoding.ASCII.GetString(f.Data, 1, f.Data.Length - 1);
                            return Ack(f, $"set DFM{i} \"{_s.Dfm[i]}\"");
                        }
                    }
                    return Reply(f, StatusBadParameter, null, "DFM index");
            }
            return HandleSingleItem(f);
        }

        /// <summary>Any other INS is one item: a tag of the all-settings block or a stand-alone item.</summary>
        private FrameReply HandleSingleItem(Frame f)
        {
            bool inBlock = _s.ConfigTags.TryGetValue(f.Ins, out var value);
            if (!inBlock) _s.Items.TryGetValue(f.Ins, out value);
            if (f.P0 == 0x01)
            {
                return value != null ? Reply(f, StatusOk, value, $"get item {f.Ins:X2} = {Hex(value)}")
                                     : Reply(f, StatusUnsupported, null, $"get unknown item {f.Ins:X2}");
            }
            if (f.P0 == 0x00)
            {
                if (inBlock) _s.ConfigTags[f.Ins] = f.Data; else _s.Items[f.Ins] = f.Data;
                return Ack(f, $"set item {f.Ins:X2} = {Hex(f.Data)}");
            }
            return Reply(f, StatusUnsupported, null, $"item {f.Ins:X2} P0 {f.P0:X2}");
        }

        /// <summary>
        /// Data of the all-settings reply: header tag 00 holding the block length (1 byte, or 2
        /// bytes LE when the block is over 255 bytes, as DeviceConfiguration writes it), then the
        /// tags in ascending order with 1-byte lengths; tag 0x0E has a 2-byte LE length
        /// (DynamicSettingItemFactory reads it so when ApduParser reports width 2).
        /// </summary>
        private byte[] AllSettingsBlock()
        {
            var tags = _s.ConfigTags.Where(kv => kv.Key != 0x00 && kv.Key != 0x0E && kv.Value.Length <= 255)
                                    .Select(kv => kv.Key).ToList();
            tags.Add(0x0E);
            var body = new List<byte>();
            foreach (byte tag in tags.OrderBy(t => t))
            {
                if (tag == 0x0E)
                {
                    byte[] rec = AffixRecords();
                    body.AddRange(new byte[] { 0x0E, (byte)rec.Length, (byte)(rec.Length >> 8) });
                    body.AddRange(rec);
                }
                else
                {
                    byte[] v = _s.ConfigTags[tag];
                    body.Add(tag); body.Add((byte)v.Length); body.AddRange(v);
                }
            }
            var block = new List<byte> { 0x00 };
            if (body.Count + 3 > 255)
            {
                int total = body.Count + 4;
                block.AddRange(new byte[] { 0x02, (byte)total, (byte)(total >> 8) });
            }
            else block.AddRange(new byte[] { 0x01, (byte)(body.Count + 3) });
            block.AddRange(body);
            return block.ToArray();
        }

        /// <summary>21 records: [id][flag][42 bytes LV] (firmware > 2.19) or [flag][42 bytes LV].</summary>
        private byte[] AffixRecords()
        {
            var all = new List<byte>();
            for (int i = 0; i < 21; i++)
            {
                var a = _s.Affixes[i];
                var rec = new List<byte>();
                if (_s.UsesLongRecords) rec.Add((byte)i);
                rec.Add(a.Flag);
                var lv = new List<byte>();
                if (a.Flag == 1 || a.Flag == 3) { lv.Add((byte)a.Prefix.Length); lv.AddRange(a.Prefix); }
                if (a.Flag == 2 || a.Flag == 3) { lv.Add((byte)a.Suffix.Length); lv.AddRange(a.Suffix); }
                while (lv.Count < 42) lv.Add(0);
                rec.AddRange(lv.Take(42));
                all.AddRange(rec);
            }
            return all.ToArray();
        }

        /// <summary>
        /// Parses prefix/suffix blocks as DeviceHelper.WriteSettings.cs SetDeviceAllSettingValue (and
        /// SettingDialogViewModel.PrefixSuffixAndQrImage GenerateBarcodePrefixSuffixBlock) build them:
        /// [type][flag][lenP P][lenS S].
        /// </summary>
        private int WriteAffixes(byte[] d)
        {
            int count = 0;
            int i = 0;
            while (i + 2 <= d.Length && d[i] < 21 && ParseAffix(d, ref i, d[i++])) count++;
            return count;
        }

        private bool ParseAffix(byte[] d, ref int i, int type)
        {
            byte flag = d[i++];
            if (flag != 1 && flag != 2 && flag != 3 && flag != 0x83) return false;
            var a = new AffixRecord { Flag = flag };
            if (flag == 1 || flag == 3) a.Prefix = ReadLv(d, ref i);
            if (flag == 2 || flag == 3) a.Suffix = ReadLv(d, ref i);
            _s.Affixes[type] = a;
            return true;
        }

        private static byte[] ReadLv(byte[] d, ref int i)
        {
            int len = d[i++];
            if (len > 20 || i + len > d.Length) throw new ArgumentException("prefix/suffix longer than 20 bytes or cut short");
            var v = d.Skip(i).Take(len).ToArray();
            i += len;
            return v;
        }

        private FrameReply HandleBarcodeParams(Frame f)
        {
            var d = f.Data;
            switch (f.P0)
            {
                case 0x05:
                {
                    // [count][GG II]...: one value byte per pair, in request order.
                    int n = d.Length > 0 ? Math.Min(d[0], (d.Length - 1) / 2) : 0;
                    var values = new byte[n];
                    for (int k = 0; k < n; k++)
                        values[k] = _s.CodeParams.TryGetValue((ushort)(d[1 + 2 * k] << 8 | d[2 + 2 * k]), out var v) ? v : (byte)0;
                    return Reply(f, StatusOk, values, $"get {n} barcode parameters by id");
                }
                case 0x04:
                {
                    // [GG II len value]...
                    int n = 0;
                    for (int i = 0; i + 3 < d.Length; n++)
                    {
                        ushort id = (ushort)(d[i] << 8 | d[i + 1]);
                        int len = d[i + 2];
                        if (len < 1 || i + 3 + len > d.Length) throw new ArgumentException("barcode record cut short");
                        _s.CodeParams[id] = d[i + 3];
                        i += 3 + len;
                    }
                    return Ack(f, $"set {n} barcode parameters by id");
                }
                case 0x07:
                {
                    // "NAME;NAME;" -> "NAMEvalue;NAMEvalue;"
                    var names = Names(d);
                    var sb = new StringBuilder();
                    foreach (var name in names)
                        sb.Append(name).Append(_s.AsciiParams.TryGetValue(name, out int v) ? v : 0).Append(';');
                    return Reply(f, StatusOk, Encoding.ASCII.GetBytes(sb.ToString()), $"get {names.Count} barcode parameters by name");
                }
                case 0x06:
                {
                    var entries = Names(d);
                    foreach (var e in entries)
                    {
                        if (e.Length <= 6) throw new ArgumentException($"\"{e}\" has no value");
                        _s.AsciiParams[e.Substring(0, 6)] = int.Parse(e.Substring(6));
                    }
                    return Ack(f, $"set {entries.Count} barcode parameters by name");
                }
            }
            return Reply(f, StatusUnsupported, null, $"barcode parameters P0 {f.P0:X2}");
        }

        private static List<string> Names(byte[] d) =>
            Encoding.ASCII.GetString(d).Split(';').Select(x => x.Trim()).Where(x => x.Length > 0).ToList();

        private static byte[] FormatBytes(CodeFormat c, bool withId, int id)
        {
            var b = new List<byte>();
            if (withId) b.Add((byte)id);
            b.Add(c.Enabled);
            b.AddRange(BitConverter.GetBytes(c.Head));
            b.AddRange(BitConverter.GetBytes(c.Tail));
            return b.ToArray();
        }

        private static CodeFormat ReadFormat(byte[] d, int o)
        {
            if (d.Length < o + 5) throw new ArgumentException("data format needs 5 bytes");
            return new CodeFormat { Enabled = d[o], Head = BitConverter.ToInt16(d, o + 1), Tail = BitConverter.ToInt16(d, o + 3) };
        }

        /// <summary>21 groups: [id][on][head][tail] when firmware > 2.19, else [on][head][tail].</summary>
        private byte[] CodeFormatBytes() =>
            Enumerable.Range(0, 21).SelectMany(i => FormatBytes(_s.CodeFormats[i], _s.UsesLongRecords, i)).ToArray();

        private int WriteCodeFormats(byte[] d)
        {
            int size = _s.UsesLongRecords ? 6 : 5;
            if (d.Length % size != 0) size = size == 6 ? 5 : 6;
            if (d.Length % size != 0 || d.Length / size > 21) throw new ArgumentException("groups of 5 or 6 bytes expected");
            for (int g = 0; g < d.Length / size; g++)
            {
                int o = g * size;
                int id = size == 6 ? d[o++] : g;
                if (id < 21) _s.CodeFormats[id] = ReadFormat(d, o);
            }
            return d.Length / size;
        }

        /// <summary>[count] then [len][ASCII] per mask, as DeviceHelper.ReadSettings.cs reads it.</summary>
        private byte[] MaskBytes()
        {
            var b = new List<byte> { (byte)_s.Masks.Count };
            foreach (var m in _s.Masks) { var t = Encoding.ASCII.GetBytes(m); b.Add((byte)t.Length); b.AddRange(t); }
            return b.ToArray();
        }

        /// <summary>UTF-8 JSON read by ScanSerialPortModel: DevType, HWVer, FWVer, FactoryDesc, SerialNo.</summary>
        private byte[] OemJson()
        {
            using var ms = new MemoryStream();
            using (var w = new Utf8JsonWriter(ms))
            {
                w.WriteStartObject();
                w.WriteString("DevType", _s.DeviceType);
                w.WriteString("HWVer", _s.HardwareText);
                w.WriteString("FWVer", _s.FirmwareText);
                w.WriteString("FactoryDesc", _s.FactoryDesc);
                w.WriteString("SerialNo", _s.SerialNumber);
                w.WriteEndObject();
            }
            return ms.ToArray();
        }

        // ---------------- helpers ----------------
        private static ushort Word(byte[] d)
        {
            if (d.Length < 2) throw new ArgumentException("a 16-bit value is needed");
            return BitConverter.ToUInt16(d, 0);
        }

        private static byte[] Words(params ushort[] w) => w.SelectMany(BitConverter.GetBytes).ToArray();

        internal static string Hex(byte[] b) => b.Length == 0 ? "-" : BitConverter.ToString(b);
    }
}
