// Stand-in for the BPI unit, for tests and trials: not the real device, only its line protocol.
//
// Запуск: mono BPI_Stub.exe <tty-path> [line-file]
// Serves the frames of shared/PROTOCOL.md on <tty-path> (one end of a socat pty pair) for the
// units listed in line-file (default: stubs/line.txt beside the build output).
//
// Line file: one unit a line, '#' starts a comment, fields split by blanks:
//   base  ID1..IDn  B1 B2 B3 B4 B5 B6  Line Priznak Status
//     base              - base address, decimal 0..127
//     ID1..IDn          - 4 to 9 ID bytes, hex (n = number of fields - 10)
//     B1..B6            - EEPROM bytes, hex (B1 should equal base)
//     Line Priznak Status - raw currents, decimal 0..255 (0.196 mA a count; 26..204 = answer)
//   version Major Minor Soft_Ver  - the BPI's own version, decimal (Get_Version)
// A BSA (ID1 high nibble 10) holds base..base+3 (ID2 top bits = offset), a BPKPA (8)
// base..base+1, others base only. Writes change the units in memory only.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;

namespace BPI_Stub
{
    class Unit
    {
        public int Base;
        public byte[] ID;
        public byte[] EE;
        public byte Line, Priznak, Status;

        public int TypeDev { get { return ID[0] >> 4; } }
        // Сколько адресов занимает блок: БСА 4, БПКПА 2, прочие 1
        public int Span { get { return TypeDev == 10 ? 4 : TypeDev == 8 ? 2 : 1; } }
    }

    static class Program
    {
        const byte STOP = 0x24;
        const int TIMEOUT_MS = 100;

        static List<Unit> Units = new List<Unit>();
        static byte[] Version = new byte[3];
        static FileStream Rd, Wr;
        // Принятые, ещё не разобранные байты (общие с потоком чтения)
        static readonly List<byte> Buf = new List<byte>();
        static DateTime LastIn = DateTime.UtcNow;

        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: BPI_Stub.exe <tty-path> [line-file]");
                return 2;
            }
            string file = args.Length > 1 ? args[1]
                : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../line.txt");
            try
            {
                Load(file);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("BPI_Stub: " + ex.Message);
                return 2;
            }

            Raw(args[0]);
            Rd = new FileStream(args[0], FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            Wr = new FileStream(args[0], FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            new Thread(Reader) { IsBackground = true }.Start();
            Console.Error.WriteLine("BPI_Stub: {0} units on {1}", Units.Count, args[0]);

            while (true)
                Serve(NextFrame());
        }

        #region Файл линии
        static void Load(string file)
        {
            int n = 0;
            foreach (string raw in File.ReadAllLines(file))
            {
                n++;
                string s = raw;
                int c = s.IndexOf('#');
                if (c >= 0) s = s.Substring(0, c);
                string[] t = s.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (t.Length == 0) continue;

                if (t[0] == "version" && t.Length == 4)
                {
                    for (int i = 0; i < 3; i++) Version[i] = byte.Parse(t[1 + i]);
                    continue;
                }
                int nId = t.Length - 10;
                if (nId < 4 || nId > 9)
                    throw new FormatException(string.Format("{0}:{1}: expected base, 4..9 ID bytes, B1..B6, Line Priznak Status", file, n));
                Unit u = new Unit { Base = int.Parse(t[0]), ID = new byte[nId], EE = new byte[6] };
                for (int i = 0; i < nId; i++) u.ID[i] = byte.Parse(t[1 + i], NumberStyles.HexNumber);
                for (int i = 0; i < 6; i++) u.EE[i] = byte.Parse(t[1 + nId + i], NumberStyles.HexNumber);
                u.Line = byte.Parse(t[7 + nId]);
                u.Priznak = byte.Parse(t[8 + nId]);
                u.Status = byte.Parse(t[9 + nId]);
                if (u.Base > 127) throw new FormatException(string.Format("{0}:{1}: address above 127", file, n));
                Units.Add(u);
            }
        }
        #endregion

        #region Порт
        // Сырой режим терминала: без эха и без обработки байтов
        static void Raw(string path)
        {
            try
            {
                Process p = Process.Start(new ProcessStartInfo("stty", "-F " + path + " raw -echo") { UseShellExecute = false });
                p.WaitForExit();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("BPI_Stub: stty: " + ex.Message);
            }
        }

        static void Reader()
        {
            byte[] b = new byte[256];
            while (true)
            {
                int n;
                try
                {
                    n = Rd.Read(b, 0, b.Length);
                }
                catch (IOException)
                {
                    n = 0;
                }
                if (n <= 0)
                {
                    Console.Error.WriteLine("BPI_Stub: line closed");
                    Environment.Exit(1);
                }
                lock (Buf)
                {
                    for (int i = 0; i < n; i++) Buf.Add(b[i]);
                    LastIn = DateTime.UtcNow;
                    Monitor.PulseAll(Buf);
                }
            }
        }

        static void Send(params byte[] body)
        {
            byte[] f = new byte[body.Length + 2];
            Array.Copy(body, f, body.Length);
            ushort c = Crc(body, body.Length);
            f[body.Length] = (byte)c;
            f[body.Length + 1] = (byte)(c >> 8);
            Wr.Write(f, 0, f.Length);
            Wr.Flush();
        }

        // CRC-16/MODBUS: полином 0xA001 (отражённый), начальное 0xFFFF
        static ushort Crc(byte[] b, int n)
        {
            ushort c = 0xFFFF;
            for (int i = 0; i < n; i++)
            {
                c ^= b[i];
                for (int k = 0; k < 8; k++)
                    c = (c & 1) != 0 ? (ushort)((c >> 1) ^ 0xA001) : (ushort)(c >> 1);
            }
            return c;
        }

        // Длина запроса с CRC по коду команды; 0 - не команда
        static int ReqLen(byte cmd)
        {
            switch (cmd)
            {
                case 0x01: case 0x03: case 0x04: case 0x07: case 0x0D: return 4;
                case 0x05: case 0x06: case 0x08: case 0x09: return 5;
                case 0x02: return 6;
                case 0x0C: return 7;
                case 0x0A: case 0x0B: return 10;
                default: return 0;
            }
        }

        // Ждёт целый запрос с верной CRC. Неизвестный код, плохая CRC или кадр, не
        // дополненный за 100 мс, теряют первый байт, и остаток разбирается заново.
        static byte[] NextFrame()
        {
            lock (Buf)
                while (true)
                {
                    if (Buf.Count >= 2)
                    {
                        int len = ReqLen(Buf[1]);
                        if (len == 0) { Buf.RemoveAt(0); continue; }
                        if (Buf.Count >= len)
                        {
                            byte[] f = Buf.GetRange(0, len).ToArray();
                            if (Crc(f, len - 2) == (f[len - 2] | f[len - 1] << 8))
                            {
                                Buf.RemoveRange(0, len);
                                return f;
                            }
                            Buf.RemoveAt(0);
                            continue;
                        }
                    }
                    if (Buf.Count > 0 && (DateTime.UtcNow - LastIn).TotalMilliseconds >= TIMEOUT_MS)
                    {
                        Buf.RemoveAt(0);
                        LastIn = DateTime.UtcNow;
                        continue;
                    }
                    Monitor.Wait(Buf, Buf.Count > 0 ? 10 : Timeout.Infinite);
                }
        }
        #endregion

        #region Блоки на линии
        static Unit Find(int adr, out int off)
        {
            foreach (Unit u in Units)
                if (adr >= u.Base && adr < u.Base + u.Span)
                {
                    off = adr - u.Base;
                    return u;
                }
            off = 0;
            return null;
        }

        // n байт ID (недостающие - 0); у БСА в двух старших битах ID2 - смещение адреса
        static byte[] Id(Unit u, int off, int n)
        {
            byte[] r = new byte[n];
            if (u == null) return r;
            Array.Copy(u.ID, r, Math.Min(n, u.ID.Length));
            if (u.TypeDev == 10 && n > 1) r[1] = (byte)((r[1] & 0x3F) | (off << 6));
            return r;
        }

        static byte[] Ee(Unit u, int n)
        {
            byte[] r = new byte[n];
            if (u != null) Array.Copy(u.EE, r, Math.Min(n, 6));
            return r;
        }

        static byte[] Cat(byte[] a, byte[] b)
        {
            byte[] r = new byte[a.Length + b.Length];
            a.CopyTo(r, 0);
            b.CopyTo(r, a.Length);
            return r;
        }
        #endregion

        #region Команды
        static void Serve(byte[] f)
        {
            byte adr = f[0], cmd = f[1];
            int off;
            Unit u = Find(adr, out off);
            byte st = (byte)(u == null ? 1 : 0);
            Console.Error.WriteLine("BPI_Stub: adr {0} cmd {1:X2}{2}", adr, cmd, u == null ? " (empty)" : "");

            switch (cmd)
            {
                case 0x01: // Get_ID
                    Send(Cat(new byte[] { adr, cmd, st }, Id(u, off, 4)));
                    break;
                case 0x02: // Get_Ext_Req: Led 3 добавляет 26 отсчётов к току линии
                    if (u == null)
                        Send(adr, cmd, 0, 0, 0);
                    else
                        Send(adr, cmd, (byte)Math.Min(255, u.Line + (f[3] == 3 ? 26 : 0)), u.Priznak, u.Status);
                    break;
                case 0x03: // Get_EEPROM
                    Send(Cat(new byte[] { adr, cmd, st }, Ee(u, 4)));
                    break;
                case 0x04: // Get_Ful_EEPROM
                    Send(Cat(new byte[] { adr, cmd, st }, Ee(u, 6)));
                    break;
                case 0x05: // Get_ID_Var
                    Send(Cat(new byte[] { adr, cmd, f[2], st }, Id(u, off, f[2])));
                    break;
                case 0x06: // Get_EEPROM_Var
                    Send(Cat(new byte[] { adr, cmd, f[2], st }, Ee(u, f[2])));
                    break;
                case 0x07: // Set_AutoDetect
                    Send(adr, cmd, st);
                    break;
                case 0x08: // Write_Addr_EEPROM: блок переходит на новый адрес
                    if (u != null && f[2] <= 127)
                    {
                        u.Base = f[2];
                        u.EE[0] = f[2];
                    }
                    else st = 1;
                    Send(adr, cmd, st);
                    break;
                case 0x09: // Write_OutPort: 1 - включить реле, 2 - выключить
                    if (u != null && (f[2] == 1 || f[2] == 2))
                    {
                        bool on = f[2] == 1;
                        if (u.TypeDev == 9) u.ID[2] = (byte)((u.ID[2] & 0xF0) | (on ? 0x0F : 0));
                        if (u.TypeDev == 8) u.ID[2] = (byte)((u.ID[2] & 0xFC) | (on ? 0x03 : 0));
                    }
                    Send(adr, cmd, st);
                    break;
                case 0x0A: // Write_Full_EEPROM
                case 0x0B: // Write_Full_EEPROM_CRC: B1..B6, блок переходит на B1
                    if (u != null && f[2] <= 127)
                    {
                        Array.Copy(f, 2, u.EE, 0, 6);
                        u.Base = f[2];
                    }
                    else st = 1;
                    Send(adr, cmd, st);
                    break;
                case 0x0C: // Get_Request: опрос линии Adr_Start..Adr_End
                    Scan(adr, f[2]);
                    break;
                case 0x0D: // Get_Version
                    Send(adr, cmd, Version[0], Version[1], Version[2]);
                    break;
            }
        }

        // Ответ на каждый адрес с паузой; любой принятый байт прекращает опрос сразу,
        // первый 0x24 при этом съедается.
        static void Scan(int start, int end)
        {
            for (int a = start; ; a++)
            {
                int off;
                Unit u = Find(a, out off);
                Send((byte)a, 0x0C, u == null ? (byte)0 : u.Priznak, u == null ? (byte)0 : u.Status);
                if (a >= end) return;
                lock (Buf)
                {
                    if (Buf.Count == 0) Monitor.Wait(Buf, 7);
                    if (Buf.Count > 0)
                    {
                        if (Buf[0] == STOP) Buf.RemoveAt(0);
                        Console.Error.WriteLine("BPI_Stub: scan stopped at {0}", a);
                        return;
                    }
                }
            }
        }
        #endregion
    }
}
