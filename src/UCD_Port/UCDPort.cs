/*
 * Drives a serial line of addressed devices. It configures a System.IO.Ports.SerialPort for 8 data
 * bits, no parity, one stop bit and 3000 ms timeouts, then exchanges fixed-layout request and
 * reply packets built from UCD_Types structs. Most device calls check the address against 0–127,
 * build a request and hand it to Start_transaction, which holds Port_Mutex, clears both port
 * buffers, writes the request and reads a reply of known length. The caller converts the reply
 * bytes back to a struct, checks its CRC and status, and retries up to three times on transport or
 * CRC errors. A line scan runs on a BackgroundWorker that holds the same mutex for the whole scan
 * and forwards each reply to Search_Menu through progress reports. One of the Open methods must
 * succeed before any exchange.
 */
using System;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Threading;
using System.ComponentModel;

using CRC;
using System.Windows.Forms;
using UCD_Dev;
using UCD_Win;


namespace UCD_Port
{
    /// <summary>
    /// One instance owns one SerialPort, one mutex and one scan worker, so every exchange made
    /// through the same instance is serialized against the others.
    /// </summary>
    public class UCDPort
    {
        /// <summary>
        /// Driver buffer sizes set in every open path. The setter must run while the port is
        /// closed, which is why it comes before Open() in each open path.
        /// </summary>
        const int SIZE_BUF_READ_COM_PORT = 512;
        const int SIZE_BUF_WRITE_COM_PORT = 512;
        /// <summary>
        /// Highest valid device address. Addresses are bytes, so the valid range is 0..127, and any
        /// value from 128 to 255 is rejected with Err_Adr_Out_Range before anything is sent.
        /// </summary>
        const int MAX_ADR_DEV = 127;
        /// <summary>
        /// Number of attempts, not extra retries. A do-while with Count_Repite &lt; 3 runs the
        /// exchange at most three times.
        /// </summary>
        const int COUNT_REPEAT = 3;

        /// <summary>
        /// Compared with the Status byte of a reply that passed its CRC check. Any other value ends
        /// the call at once with Err_Status, with no retry.
        /// </summary>
        public const byte STATUS_OK = 0;

        /// <summary>
        /// Serializes port access between Start_transaction callers and the scan worker. A
        /// System.Threading.Mutex is owned by a thread, so each acquire and release pair stays on
        /// one thread.
        /// </summary>
        Mutex Port_Mutex;
        System.IO.Ports.SerialPort HandlePort;
        /// <summary>
        /// Runs ScanLine_DoWork off the calling thread. IsBusy on this worker is what refuses a
        /// second scan.
        /// </summary>
        BackgroundWorker hScanLineWorker;

        /// <summary>
        /// Progress reporting and cancellation are enabled here. Without them, ReportProgress and
        /// CancelAsync on this worker would throw InvalidOperationException.
        /// </summary>
        public UCDPort()
        {
            HandlePort = new SerialPort();
            Port_Mutex = new Mutex();
            hScanLineWorker = new BackgroundWorker();
            hScanLineWorker.WorkerReportsProgress = true;
            hScanLineWorker.WorkerSupportsCancellation = true;
            hScanLineWorker.DoWork += new DoWorkEventHandler(ScanLine_DoWork);
            hScanLineWorker.ProgressChanged += new ProgressChangedEventHandler(ScanLine_ProgressChanged);
            hScanLineWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ScanLine_Completed);
        }

        /// <summary>
        /// Each setting is applied to the SerialPort object before Open(), because Open() uses the
        /// values set at that moment. On an already open port, the buffer-size setters throw, so
        /// this returns Err_Gen and leaves the port as it was. Only Open() failing yields Err_Open.
        /// </summary>
        public Err_com_port Open(string Name, int BaudRate)
        {
            HandlePort.BaudRate = BaudRate;
            HandlePort.PortName = Name;
            HandlePort.Parity = Parity.None;
            HandlePort.StopBits = StopBits.One;
            HandlePort.DataBits = 8;
            HandlePort.Handshake = Handshake.None;
            HandlePort.ReadTimeout = 3000;
            HandlePort.WriteTimeout = 3000;


            // Catches whatever the ReadBufferSize setter throws, such as an open port or an
            // invalid size, and reports it as Err_Gen.
            try
            {
                HandlePort.ReadBufferSize = SIZE_BUF_READ_COM_PORT;
            }
            catch (System.Exception)
            {
                return Err_com_port.Err_Gen;
            }

            try
            {
                HandlePort.WriteBufferSize = SIZE_BUF_WRITE_COM_PORT;
            }
            catch (System.Exception)
            {
                return Err_com_port.Err_Gen;
            }


            // Failures such as a missing name, a port in use or denied access all collapse into
            // Err_Open.
            try
            {
                HandlePort.Open();             
            }
            catch (System.Exception)
            {
                return Err_com_port.Err_Open;
            }

            return Err_com_port.Err_No;
        }

        /// <summary>
        /// Same steps as Open(Name, BaudRate), but fixed at 9600 baud and without setting PortName,
        /// so it opens whatever name the SerialPort already holds.
        /// </summary>
        public Err_com_port Open()
        {
            HandlePort.BaudRate = 9600;
            HandlePort.Parity = Parity.None;
            HandlePort.StopBits = StopBits.One;
            HandlePort.DataBits = 8;
            HandlePort.Handshake = Handshake.None;
            HandlePort.ReadTimeout = 3000;
            HandlePort.WriteTimeout = 3000;


            try
            {
                HandlePort.ReadBufferSize = SIZE_BUF_READ_COM_PORT;
            }
            catch (System.Exception)
            {
                return Err_com_port.Err_Gen;
            }

            try
            {
                HandlePort.WriteBufferSize = SIZE_BUF_WRITE_COM_PORT;
            }
            catch (System.Exception)
            {
                return Err_com_port.Err_Gen;
            }


            try
            {
                HandlePort.Open();  
            }
            catch (System.Exception)
            {
                return Err_com_port.Err_Open;
            }

            return Err_com_port.Err_No;
        }

        /// <summary>
        /// Maps a code to user-facing text. Err_No gives an empty string, each other named code has
        /// its own message, and any value outside the listed cases falls to the default message.
        /// </summary>
        public static String Code_Err_2_Str(Err_com_port Code)
        {
            string rez = "";

            switch (Code)
            {
                case Err_com_port.Err_Gen:  
                    rez = "Ошибка";
                    break;

                case Err_com_port.Err_Open:
                    rez = "Ошибка открытия порта";
                    break;

                case Err_com_port.Err_CRC:
                    rez = "Ошибка контрольной суммы";
                    break;

                case Err_com_port.Err_Status:
                    rez = "Невозможно прочитать данные по адресу";
                    break;

                case Err_com_port.Err_Adr_Out_Range:
                    rez = "Выход из диапазона допустимых адресов";
                    break;

                case Err_com_port.Err_Null_Ptr:
                    rez = "Неверный буффер";
                    break;

                case Err_com_port.Err_Write_Port:
                    rez = "Ошибка записи в порт";
                    break;

                case Err_com_port.Err_Read_Port:
                    rez = "Ошибка чтения из порта";
                    break;

                case Err_com_port.Err_Mutex_Time_Out:
                    rez = "Вышел таймаут ожидания";
                    break;

                case Err_com_port.Err_Start_Thread:
                    rez = "Ошибка запуска потока";
                    break;

                case Err_com_port.Err_Data:
                    rez = "Ошибка данных";
                    break;

                // Success deliberately maps to "", so a caller can show the result without
                // checking the code first.
                case Err_com_port.Err_No:
                    break;

                default:
                    rez = "Неизвестная ошибка";
                    break;

            }

            return rez;
        }

        /// <summary>
        /// Returns null instead of throwing if the port names cannot be listed. Callers must handle
        /// null as well as an empty array.
        /// </summary>
        public string[] Get_Names_Com()
        {
            string[] rezName = null;

            try
            {
                rezName = SerialPort.GetPortNames(); //возвращает массив имен портов
            }
            catch (System.Exception)
            {
                rezName = null;
            }

            return rezName;
        }

        /// <summary>
        /// Reads the configured name, which may be set even when the port is closed. Null signals
        /// that reading it threw.
        /// </summary>
        public string Get_Name_Cur_Com()
        {
            string rezName = null;

            try
            {
                rezName = HandlePort.PortName;
            }
            catch (System.Exception)
            {
                rezName = null;
            }

            return rezName;
        }

        /// <summary>
        /// Returns -1 as the error value, since a real baud rate is positive.
        /// </summary>
        public int Get_BaudRate()
        {
            int rez = -1;

            try
            {
                rez = HandlePort.BaudRate;
            }
            catch (System.Exception)
            {
                rez = -1;
            }

            return rez;
        }

        /// <summary>
        /// Errors from closing are swallowed, so calling this on a port that was never opened or is
        /// already closed is harmless.
        /// </summary>
        public void Close()
        {
            try
            {
                HandlePort.Close();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Switches to another port or speed. The name and buffer-size setters throw on an open
        /// port, so Close() must run first. The outer catch turns any throw from the PortName or
        /// BaudRate setters, such as an empty name or a non-positive rate, into Err_Open. The
        /// buffer-size failures still return Err_Gen.
        /// </summary>
        public Err_com_port ReOpen_Com(string Name, int BaudRate)
        {
            Close();

            try
            {
                HandlePort.PortName = Name;
                HandlePort.BaudRate = BaudRate;
                HandlePort.Parity = Parity.None;
                HandlePort.StopBits = StopBits.One;
                HandlePort.DataBits = 8;
                HandlePort.Handshake = Handshake.None;
                HandlePort.ReadTimeout = 3000;
                HandlePort.WriteTimeout = 3000;


                try
                {
                    HandlePort.ReadBufferSize = SIZE_BUF_READ_COM_PORT;
                }
                catch (System.Exception)
                {
                    return Err_com_port.Err_Gen;
                }

                try
                {
                    HandlePort.WriteBufferSize = SIZE_BUF_WRITE_COM_PORT;
                }
                catch (System.Exception)
                {
                    return Err_com_port.Err_Gen;

                }


                try
                {
                    HandlePort.Open();
                }
                catch (System.Exception)
                {
                    return Err_com_port.Err_Open;
                }
            }
            catch (System.Exception)
            {
                return Err_com_port.Err_Open;
            }

            return Err_com_port.Err_No;
        }

        /// <summary>
        /// Writes the whole buffer in one call. A write timeout after 3000 ms or a closed port
        /// becomes Err_Write_Port.
        /// </summary>
        Err_com_port Write_UCDPort(byte[] Buf)
        {
            try
            {
                HandlePort.Write(Buf, 0, Buf.Length);
            }
            catch (System.Exception)
            {
                return Err_com_port.Err_Write_Port;
            }

            return Err_com_port.Err_No;
        }

        /// <summary>
        /// Fills exactly Size bytes. SerialPort.Read may return fewer bytes than asked, so the
        /// offset and the remaining count are advanced each pass. For example, with Size 16, a
        /// first read of 5 leaves nRead 11, and a second read of 11 brings ReadByte to 16 and ends
        /// the loop.
        /// </summary>
        byte[] Read_UCDPort(int Size)
        {
            byte[] Buf = new byte[Size];
            int nRead, ReadByte = 0;
            bool rez = false;

            nRead = Size;

            do
            {
                try
                {
                    // Read throws TimeoutException when no byte arrives within ReadTimeout. That
                    // makes this method return null rather than a partly filled buffer.
                    ReadByte = ReadByte + HandlePort.Read(Buf, ReadByte, nRead);
                }
                catch (System.Exception)
                {
                    return null;
                }

                if (ReadByte >= Size)
                {
                    rez = true;
                }
                else
                {
                    nRead = Size - ReadByte;
                }
            } while (rez == false);

            return Buf;
        }

        /// <summary>
        /// Runs one request/reply exchange under Port_Mutex, so it never interleaves with another
        /// exchange or with the line scan. If the mutex cannot be taken within 2000 ms, it returns
        /// Err_Mutex_Time_Out without touching the port.
        /// </summary>
        Err_com_port Start_transaction(byte[] WriteData, out byte[] ReadData, int SizeReadData)
        {
            // ReadData stays null on every path that never reads, such as a mutex timeout, a
            // discard failure or a write failure. Callers only use it when the result is Err_No.
            ReadData = null;
            bool rez = false;
            Err_com_port ERR = Err_com_port.Err_No;

            try
            {
                // WaitOne takes milliseconds. During a line scan the worker holds the mutex for
                // the whole scan, so calls made then wait the full 2000 ms and get
                // Err_Mutex_Time_Out.
                if (!Port_Mutex.WaitOne(2000))
                {
					
                    return Err_com_port.Err_Mutex_Time_Out;
                }
            }
            catch (System.Exception)
            {
				
                return Err_com_port.Err_Gen;
            }

            // Stale bytes in either buffer would be taken as part of this reply, so both are
            // cleared before writing. A failure here skips the write and read, but the mutex is
            // still released below.
            try
            {
                HandlePort.DiscardOutBuffer();
            }
            catch (System.Exception)
            {
                ERR = Err_com_port.Err_Write_Port;
            }

            try
            {
                HandlePort.DiscardInBuffer();
            }
            catch (System.Exception)
            {
                ERR = Err_com_port.Err_Read_Port;
            }

            // WriteData is a byte array here. Callers pass UCD_Types request structs, which the
            // language only allows through a conversion to byte[] that those types define.
            if (ERR == Err_com_port.Err_No)
            {
                if (Write_UCDPort(WriteData) != Err_com_port.Err_No)
                {
                    ERR = Err_com_port.Err_Write_Port;
                }

                if (ERR == Err_com_port.Err_No)
                {
                    // A reply with a good CRC whose first byte differs from the first byte sent is
                    // treated as meant for another request. It is dropped and another SizeReadData
                    // bytes are read. This repeats until a reply matches, a read fails or times
                    // out, a reply has a bad CRC, or a reply is shorter than 3 bytes.
                    do
                    {
                        ReadData = Read_UCDPort(SizeReadData);
                        if (ReadData == null)
                        {
                            ERR = Err_com_port.Err_Read_Port;
                            rez = true;
                        }
                        else
                        {
                            // Replies shorter than 3 bytes are rejected before the CRC check. This
                            // only happens when SizeReadData is below 3, since Read_UCDPort
                            // returns exactly SizeReadData bytes or null.
                            if (ReadData.Length >= 3)
                            {
                                UInt16 usCRC = 0;
                                usCRC = CRC16.Crc16(ReadData);/// проверка CRC
                                if (CRC16.Check_CRC16(ReadData, usCRC))
                                {
                                    if (ReadData[0] == WriteData[0])
                                    {
                                        rez = true;
                                    }
                                }
                                else
                                {
                                    // A CRC error ends the read; the caller retries the request.
                                    ERR = Err_com_port.Err_CRC;
                                    rez = true;
                                }
                            }
                            else
                            {
                                rez = true;
                                ERR = Err_com_port.Err_Read_Port;
                            }
                        }
                    } while (rez == false);
                }
            }

            // Runs on every path that got past WaitOne, including errors, so the lock is never
            // left held by this method.
            try
            {
                Port_Mutex.ReleaseMutex();
            }
            catch (System.Exception)
            {
            }

            return ERR;
        }

        /// <summary>
        /// Reads a device's identity reply into Data. The expected reply length is the marshalled
        /// size of the Re_Get_ID struct. Transaction errors and reply CRC failures are retried up
        /// to COUNT_REPEAT attempts. The last error is returned if all attempts fail.
        /// </summary>
        public Err_com_port Read_Id_Dev(byte Adr, ref UCD_Types.Re_Get_ID Data)
        {
            byte[] rData;
            int Count_Repite = 0;
            UCD_Types.Get_ID SendData = new UCD_Types.Get_ID(Adr);
            Err_com_port rez = Err_com_port.Err_No;

            if (Adr > MAX_ADR_DEV)
            {
				
                return Err_com_port.Err_Adr_Out_Range;
            }

            do
            {
                // Data is only used for its size here. Passing a default struct still gives the
                // right reply length.
                rez = Start_transaction(SendData, out rData, Marshal.SizeOf(Data));
                if (rez == Err_com_port.Err_No)
                {
                    // Data is overwritten before the CRC check. After an Err_CRC result, the
                    // caller's Data can hold the rejected reply, or the last one that converted.
                    Data = (UCD_Types.Re_Get_ID)rData;

                    if (Data.Check_CRC())
                    {
                        // A valid reply with a non-OK status is final. Retrying would not change
                        // the device's answer.
                        if (Data.Status == STATUS_OK)
                        {
							
                            return Err_com_port.Err_No;
                        }
                        else
                        {
							
                            return (Err_com_port.Err_Status);
                        }
                    }
                    else
                    {
                        rez = Err_com_port.Err_CRC;
                    }
                }
                // Example: Err_CRC on the first attempt and Err_No on the second gives a return
                // after two exchanges. Three Err_Mutex_Time_Out results take at least about 6 s
                // before returning.
                Count_Repite++;
            } while (Count_Repite < COUNT_REPEAT);
		
            return rez;
        }

        /// <summary>
        /// Like Read_Id_Dev, but the reply's Status is not checked. Any reply that passes its CRC
        /// check counts as success, which lets Device_Is_Connected inspect Status and Priznak
        /// itself.
        /// </summary>
        public Err_com_port Read_Ext_Req_Dev(byte Adr, byte Mode, bool Led, ref UCD_Types.Re_Get_Ext_Req Data)
        {
            byte[] rData;
            int Count_Repite = 0;
            // The third request byte is 2 when Led is false and 3 when it is true.
            UCD_Types.Get_Ext_Req SendData = new UCD_Types.Get_Ext_Req(Adr, Mode, (byte)(Convert.ToByte(Led) + 2));
            Err_com_port rez = Err_com_port.Err_No;
            
            if (Adr > MAX_ADR_DEV)
            {
                return Err_com_port.Err_Adr_Out_Range;
            }

            do
            {
                rez = Start_transaction(SendData, out rData, Marshal.SizeOf(Data));
                if (rez == Err_com_port.Err_No)
                {
                    Data = (UCD_Types.Re_Get_Ext_Req)rData;

                    if (Data.Check_CRC())
                    {
                        return Err_com_port.Err_No;
                    }
                    else
                    {
                        rez = Err_com_port.Err_CRC;
                    }
                }
                Count_Repite++;
            } while (Count_Repite < COUNT_REPEAT);

            return rez;
        }

        /// <summary>
        /// Same retry and status rules as Read_Id_Dev, for the fixed-size EEPROM read reply.
        /// </summary>
        public Err_com_port Read_EEPROM_Dev(byte Adr, ref UCD_Types.Re_Get_EEPROM Data)
        {
            byte[] rData;
            int Count_Repite = 0;
            UCD_Types.Get_EEPROM SendData = new UCD_Types.Get_EEPROM(Adr);
            Err_com_port rez = Err_com_port.Err_No;
            
            if (Adr > MAX_ADR_DEV)
            {
                return Err_com_port.Err_Adr_Out_Range;
            }

            do
            {
                rez = Start_transaction(SendData, out rData, Marshal.SizeOf(Data));
                if (rez == Err_com_port.Err_No)
                {
                    Data = (UCD_Types.Re_Get_EEPROM)rData;

                    if (Data.Check_CRC())
                    {
                        if (Data.Status == STATUS_OK)
                        {
                            return Err_com_port.Err_No;
                        }
                        else
                        {
                            return (Err_com_port.Err_Status);
                        }
                    }
                    else
                    {
                        rez = Err_com_port.Err_CRC;
                    }
                }
                Count_Repite++;
            } while (Count_Repite < COUNT_REPEAT);

            return rez;
        }

        /// <summary>
        /// Same retry and status rules as Read_Id_Dev. The reply length is the marshalled size of
        /// Re_Get_Ful_EEPROM.
        /// </summary>
        public Err_com_port Read_EEPROM_Full_Dev(byte Adr, ref UCD_Types.Re_Get_Ful_EEPROM Data)
        {
            byte[] rData;
            int Count_Repite = 0;
            UCD_Types.Get_Ful_EEPROM SendData = new UCD_Types.Get_Ful_EEPROM(Adr);
            Err_com_port rez = Err_com_port.Err_No;
           
            if (Adr > MAX_ADR_DEV)
            {
                return Err_com_port.Err_Adr_Out_Range;
            }

            do
            {
                rez = Start_transaction(SendData, out rData, Marshal.SizeOf(Data));
                if (rez == Err_com_port.Err_No)
                {
                    Data = (UCD_Types.Re_Get_Ful_EEPROM)rData;

                    if (Data.Check_CRC())
                    {
                        if (Data.Status == STATUS_OK)
                        {
                            return Err_com_port.Err_No;
                        }
                        else
                        {
                            return (Err_com_port.Err_Status);
                        }
                    }
                    else
                    {
                        rez = Err_com_port.Err_CRC;
                    }
                }
                Count_Repite++;
            } while (Count_Repite < COUNT_REPEAT);

            return rez;
        }

        /// <summary>
        /// Variable-length read. The caller's size sets both the request and the expected reply
        /// length. The reply is then converted into Re_Get_ID_Var, whose CRC and status decide the
        /// result.
        /// </summary>
        public Err_com_port Read_Id_Var_Dev(byte Adr, byte size, ref UCD_Types.Re_Get_ID_Var Data)
        {
            byte[] rData;
            int Count_Repite = 0;
            UCD_Types.Get_ID_Var SendData = new UCD_Types.Get_ID_Var(Adr, size);
            Err_com_port rez = Err_com_port.Err_No;

            if (Adr > MAX_ADR_DEV)
            {
                return Err_com_port.Err_Adr_Out_Range;
            }

            do
            {
                // The reply length is derived from the requested size. For example, size 10 makes
                // Start_transaction wait for 16 bytes, and size 250 makes it wait for 256.
                rez = Start_transaction(SendData, out rData, (6 + size));
                if (rez == Err_com_port.Err_No)
                {
                    Data = (UCD_Types.Re_Get_ID_Var)rData;

                    if (Data.Check_CRC())
                    {
                        if (Data.Status == STATUS_OK)
                        {
                            return Err_com_port.Err_No;
                        }
                        else
                        {
                            return (Err_com_port.Err_Status);
                        }
                    }
                    else
                    {
                        rez = Err_com_port.Err_CRC;
                    }
                }
                Count_Repite++;
            } while (Count_Repite < COUNT_REPEAT);

            return rez;
        }

        /// <summary>
        /// Sends an auto-detect request to one address and reports only the outcome. The reply
        /// struct is local and discarded. The retry and status rules match Read_Id_Dev.
        /// </summary>
        public Err_com_port AutoDetect(byte Adr)
        {
            byte[] rData;
            int Count_Repite = 0;
            UCD_Types.Set_AutoDetect SendData = new UCD_Types.Set_AutoDetect(Adr);
            UCD_Types.Re_Set_AutoDetect IdData = new UCD_Types.Re_Set_AutoDetect();
            Err_com_port rez = Err_com_port.Err_No;

            if (Adr > MAX_ADR_DEV)
            {
                return Err_com_port.Err_Adr_Out_Range;
            }

            do
            {
                rez = Start_transaction(SendData, out rData, Marshal.SizeOf(IdData));
                if (rez == Err_com_port.Err_No)
                {
                    IdData = (UCD_Types.Re_Set_AutoDetect)rData;

                    if (IdData.Check_CRC())
                    {
                        if (IdData.Status == STATUS_OK)
                        {
                            return Err_com_port.Err_No;
                        }
                        else
                        {

                            return (Err_com_port.Err_Status);
                        }
                    }
                    else
                    {
                        rez = Err_com_port.Err_CRC;
                    }
                }
                Count_Repite++;
            } while (Count_Repite < COUNT_REPEAT);

            return rez;
        }

        /// <summary>
        /// Asks the device at Adr to store NewAdr. Both must be in 0..127. The outcome is Err_No
        /// only when the reply passes its CRC check and reports STATUS_OK.
        /// </summary>
        public Err_com_port WriteAdr(byte Adr, byte NewAdr)
        {
            byte[] rData;
            int Count_Repite = 0;
            UCD_Types.Write_Addr_EEPROM SendData = new UCD_Types.Write_Addr_EEPROM(Adr, NewAdr);
            UCD_Types.Re_Write_Addr_EEPROM IdData = new UCD_Types.Re_Write_Addr_EEPROM();
            Err_com_port rez = Err_com_port.Err_No;

            if(Adr > MAX_ADR_DEV || NewAdr > MAX_ADR_DEV)
            {
                return Err_com_port.Err_Adr_Out_Range;
            }
            
            do
            {
                rez = Start_transaction(SendData, out rData, Marshal.SizeOf(IdData));
                if (rez == Err_com_port.Err_No)
                {
                    IdData = (UCD_Types.Re_Write_Addr_EEPROM)rData;

                    if (IdData.Check_CRC())
                    {
                        if (IdData.Status == STATUS_OK)
                        {
                            return Err_com_port.Err_No;
                        }
                        else
                        {

                            return (Err_com_port.Err_Status);
                        }
                    }
                    else
                    {
                        rez = Err_com_port.Err_CRC;
                    }
                }
                Count_Repite++;
            } while (Count_Repite < COUNT_REPEAT);

            return rez;
        }

        /// <summary>
        /// Sends a caller-built packet once, with no retry. Adr is only range-checked and is not
        /// put into the packet, which is sent as Data converts it.
        /// </summary>
        public Err_com_port Write_Full_EEPROM_CRC(byte Adr, UCD_Types.Write_Full_EEPROM_CRC Data)
        {
            byte[] rData;
            UCD_Types.Re_Write_Full_EEPROM_CRC IdData = new UCD_Types.Re_Write_Full_EEPROM_CRC();
            Err_com_port rez = Err_com_port.Err_No;

            // B1 of the packet must also be within 0..127 or nothing is sent.
            if (Adr > MAX_ADR_DEV || Data.B1 > MAX_ADR_DEV)
            {
                return Err_com_port.Err_Adr_Out_Range;
            }

            // Data is passed where byte[] is expected, so it goes through the conversion its
            // UCD_Types type defines.
            rez = Start_transaction(Data, out rData, Marshal.SizeOf(IdData));
            if (rez == Err_com_port.Err_No)
            {
                IdData = (UCD_Types.Re_Write_Full_EEPROM_CRC)rData;

                if (IdData.Check_CRC())
                {
                    if (IdData.Status == STATUS_OK)
                    {
                        return Err_com_port.Err_No;
                    }
                    else
                    {

                        return (Err_com_port.Err_Status);
                    }
                }
                else
                {
                    rez = Err_com_port.Err_CRC;
                }
            }

            return rez;
        }

        /// <summary>
        /// Probes an address with the extended request, mode 0 and Led off. It returns true only if
        /// that exchange succeeds and Limiting_Val_Sensor.IsRangeAnswer accepts either the Priznak
        /// or the Status byte of the reply. Any error, including an out-of-range address, gives
        /// false.
        /// </summary>
        public bool Device_Is_Connected(byte Adr)
        {
            UCD_Types.Re_Get_Ext_Req ReData = new UCD_Types.Re_Get_Ext_Req();
            Limiting_Val_Sensor LimitVal = new Limiting_Val_Sensor();

            if(Read_Ext_Req_Dev(Adr, 0, false, ref ReData) == Err_com_port.Err_No)
            {
                if (LimitVal.IsRangeAnswer(ReData.Priznak) || LimitVal.IsRangeAnswer(ReData.Status))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Sends an output port mask to one device. The retry and status rules match Read_Id_Dev.
        /// </summary>
        public Err_com_port Write_Out_Port(byte Adr, byte Port_mask)
        {
            byte[] rData;
            int Count_Repite = 0;
            UCD_Types.Write_OutPort SendData = new UCD_Types.Write_OutPort(Adr, Port_mask);
            UCD_Types.Re_Write_OutPort IdData = new UCD_Types.Re_Write_OutPort();
            Err_com_port rez = Err_com_port.Err_No;

            if (Adr > MAX_ADR_DEV)
            {
                return Err_com_port.Err_Adr_Out_Range;
            }
            
            do
            {
                rez = Start_transaction(SendData, out rData, Marshal.SizeOf(IdData));
                if (rez == Err_com_port.Err_No)
                {
                    IdData = (UCD_Types.Re_Write_OutPort)rData;

                    if (IdData.Check_CRC())
                    {                       
                        if (IdData.Status == STATUS_OK)
                        {
                            return Err_com_port.Err_No;
                        }
                        else
                        {
                            return (Err_com_port.Err_Status);
                        }
                    }
                    else
                    {
                        rez = Err_com_port.Err_CRC;
                    }
                }
                Count_Repite++;
            } while (Count_Repite < COUNT_REPEAT);
        
            return rez;
        }

        /// <summary>
        /// Same single-attempt flow and range checks as Write_Full_EEPROM_CRC, with the
        /// Re_Write_Full_EEPROM reply layout.
        /// </summary>
        public Err_com_port Write_Full_EEPROM(byte Adr, UCD_Types.Write_Full_EEPROM Data)
        {
            byte[] rData;
            UCD_Types.Re_Write_Full_EEPROM IdData = new UCD_Types.Re_Write_Full_EEPROM();
            Err_com_port rez = Err_com_port.Err_No;

            if (Adr > MAX_ADR_DEV || Data.B1 > MAX_ADR_DEV)
            {
                return Err_com_port.Err_Adr_Out_Range;
            }

                // One attempt only. A CRC failure in the reply is returned as Err_CRC with no
                // retry.
                rez = Start_transaction(Data, out rData, Marshal.SizeOf(IdData));
                if (rez == Err_com_port.Err_No)
                {
                    IdData = (UCD_Types.Re_Write_Full_EEPROM)rData;

                    if (IdData.Check_CRC())
                    {

                        if (IdData.Status == STATUS_OK)
                        {
                            return Err_com_port.Err_No;
                        }
                        else
                        {

                            return (Err_com_port.Err_Status);
                        }
                    }
                    else
                    {
                        rez = Err_com_port.Err_CRC;
                    }
                }
        
            return rez;
        }

        /// <summary>
        /// EEPROM counterpart of Read_Id_Var_Dev. The expected reply length is again 6 + size
        /// bytes.
        /// </summary>
        public Err_com_port Read_EEPROM_Var_Dev(byte Adr, byte size, ref UCD_Types.Re_Get_EEPROM_Var Data)
        {
            byte[] rData;
            int Count_Repite = 0;
            UCD_Types.Get_EEPROM_Var SendData = new UCD_Types.Get_EEPROM_Var(Adr, size);
            Err_com_port rez = Err_com_port.Err_No;
            
            if (Adr > MAX_ADR_DEV)
            {
                return Err_com_port.Err_Adr_Out_Range;
            }

            do
            {
                rez = Start_transaction(SendData, out rData, (6 + size));
                if (rez == Err_com_port.Err_No)
                {
                    Data = (UCD_Types.Re_Get_EEPROM_Var)rData;

                    if (Data.Check_CRC())
                    {
                        if (Data.Status == STATUS_OK)
                        {

                            return Err_com_port.Err_No;
                        }
                        else
                        {
                            return (Err_com_port.Err_Status);
                        }
                    }
                    else
                    {
                        rez = Err_com_port.Err_CRC;
                    }
                }
                Count_Repite++;
            } while (Count_Repite < COUNT_REPEAT);

            return rez;
        }

        /// <summary>
        /// Carries the scan request and the stop-on-find flag to the worker, boxed in
        /// DoWorkEventArgs.Argument.
        /// </summary>
        struct In_Data_4_ScanLine_Thread
        {
            public UCD_Types.Get_Request Get_Data;
            public bool Stop_when_finds;

            public In_Data_4_ScanLine_Thread(UCD_Types.Get_Request _Get_Data, bool _Stop_when_finds)
            {
                Get_Data = _Get_Data;
                Stop_when_finds = _Stop_when_finds;
            }
        }

        /// <summary>
        /// Validates both range ends and starts the scan without waiting for it. Err_No only means
        /// the worker was started. Results arrive later through ScanLine_ProgressChanged. Start_Adr
        /// is not required to be below End_Adr.
        /// </summary>
        public Err_com_port Start_Request(byte Start_Adr, byte End_Adr, byte Mode, bool Led, bool Stop_when_finds)
        {
            // The last request byte is 2 when Led is false and 3 when it is true, the same
            // encoding as Read_Ext_Req_Dev.
            UCD_Types.Get_Request Data = new UCD_Types.Get_Request(Start_Adr, End_Adr, Mode, (byte)(2 + Convert.ToByte(Led)));
            Err_com_port rez = Err_com_port.Err_No;
            
            if (Start_Adr > MAX_ADR_DEV || End_Adr > MAX_ADR_DEV)
            {
                return Err_com_port.Err_Adr_Out_Range;
            }

            // Only one scan can run per instance. A second call while the worker is busy returns
            // Err_Start_Thread and leaves the running scan alone.
            if (!hScanLineWorker.IsBusy)
            {
                In_Data_4_ScanLine_Thread In_Data = new In_Data_4_ScanLine_Thread(Data, Stop_when_finds);
                hScanLineWorker.RunWorkerAsync(In_Data);
            }
            else
            {
                rez = Err_com_port.Err_Start_Thread;
            }

            return rez;
        }

        /// <summary>
        /// True from RunWorkerAsync until the worker's completion handling has finished.
        /// </summary>
        public bool Get_State_ScanLine_Thread()
        {
            return hScanLineWorker.IsBusy;
        }

        /// <summary>
        /// Only requests cancellation and returns at once. The worker notices it between replies,
        /// so a read already waiting can delay the stop by up to the 3000 ms read timeout.
        /// </summary>
        public Err_com_port Stop_Request()
        {
            if (hScanLineWorker.IsBusy)
            {
                hScanLineWorker.CancelAsync();
            }

            return Err_com_port.Err_No;
        }

        /// <summary>
        /// Runs on a worker thread. It sends one range request and then reads fixed-size replies
        /// until one of these happens: the last reply's Adr reaches the end address, cancellation,
        /// stop-on-find, a read failure or a CRC error. The mutex is held for the whole scan.
        /// Progress code 3 means start, 2 carries each valid reply, and 0 carries an error code.
        /// Code 1 comes from the completion handler.
        /// </summary>
        void ScanLine_DoWork(object sender, DoWorkEventArgs e)
        {
            bool rez = false;
            Err_com_port ERR = Err_com_port.Err_No;
            UCD_Types.Re_Get_Request Re_Get_Data = new UCD_Types.Re_Get_Request();
            UCD_Types.Get_Request Get_Data;
            byte[] rData;
            // The loop condition compares each reply's Adr with this. If the device answers for
            // the end address first, the loop ends after that reply.
            byte AdrEndScanLine = 0;
            In_Data_4_ScanLine_Thread In_Data = new In_Data_4_ScanLine_Thread();
            // This default is replaced by the caller's value whenever an argument is present. It
            // only stands when the argument is missing, and that path ends with Err_Data before
            // any reply is read.
            In_Data.Stop_when_finds = true;

            // Tells the handler a scan has begun, before the mutex wait, so code 3 arrives even if
            // the scan then fails.
            hScanLineWorker.ReportProgress(3);

            try
            {
                // A WaitOne timeout is reported as code 0 with Err_Mutex_Time_Out. The discards
                // below are skipped in that case, so another thread's exchange is left alone.
                if (!Port_Mutex.WaitOne(2000))
                {
                    rez = true;
                    ERR = Err_com_port.Err_Mutex_Time_Out;
                }
            }
            catch (System.Exception)
            {
                rez = true;
                ERR = Err_com_port.Err_Mutex_Time_Out;
            }

            // The buffers are cleared so that bytes left from an earlier exchange are not read as
            // the first scan reply.
            if (rez == false)
            {
                try
                {
                    HandlePort.DiscardOutBuffer();
                }
                catch (System.Exception)
                {
                    rez = true;
                    ERR = Err_com_port.Err_Write_Port;
                }

                try
                {
                    HandlePort.DiscardInBuffer();
                }
                catch (System.Exception)
                {
                    rez = true;
                    ERR = Err_com_port.Err_Read_Port;
                }
            }

            if (rez == false)
            {
                // Start_Request always passes an argument. The null branch only guards direct
                // RunWorkerAsync calls without one.
                if (e.Argument != null)
                {
                    In_Data = (In_Data_4_ScanLine_Thread)e.Argument;

                    Get_Data = In_Data.Get_Data;
                    AdrEndScanLine = Get_Data.Adr_End;
                    // Get_Data is converted to byte[] by its UCD_Types type when passed here.
                    ERR = Write_UCDPort(Get_Data);
                    if (ERR != Err_com_port.Err_No)
                    {
                        rez = true;
                        ERR = Err_com_port.Err_Write_Port;
                    }
                }
                else
                {
                    rez = true;
                    ERR = Err_com_port.Err_Data;
                }
            }
           
            if(rez == false)
            {
                do
                {
                    BackgroundWorker Worker = (BackgroundWorker)sender;

                    // Cancellation is checked before each read. A cancelled scan writes the single
                    // byte 0x24, leaves rez false and so reports no error code.
                    if (Worker.CancellationPending)
                    {
                        e.Cancel = true;
                        rez = false;
                        byte[] Buf = { 0x24 };

                        Write_UCDPort(Buf);

                        break;
                    }

                    // Each reply has the fixed marshalled size of Re_Get_Request. A read timeout
                    // ends the scan with Err_Read_Port.
                    rData = Read_UCDPort(Marshal.SizeOf(Re_Get_Data));
                    if (rData == null)
                    {
                        rez = true;
                        ERR = Err_com_port.Err_Read_Port;
                        break;
                    }
                    Re_Get_Data = (UCD_Types.Re_Get_Request)rData;

                    // Only CRC-valid replies are forwarded. The struct goes out as UserState with
                    // code 2 before any stop-on-find check, so a matching reply is still
                    // delivered.
                    if (Re_Get_Data.Check_CRC())
                    {
                        hScanLineWorker.ReportProgress(2, Re_Get_Data);
                        Limiting_Val_Sensor LimitVal = new Limiting_Val_Sensor();
                        // With stop-on-find set, the scan ends at the first reply whose Priznak or
                        // Status IsRangeAnswer accepts. The 0x24 byte is written, and rez stays
                        // false so no error is reported.
                        if ((In_Data.Stop_when_finds == true) && ((LimitVal.IsRangeAnswer(Re_Get_Data.Priznak) || LimitVal.IsRangeAnswer(Re_Get_Data.Status))))
                        {
                            byte[] Buf = { 0x24 };
                            Write_UCDPort(Buf);
                            rez = false;
                            
                            break;
                        }
                    }
                    else
                    {
                        ERR = Err_com_port.Err_CRC;
                        rez = true;
                    }

                    // Reached only on a CRC error in this path. The 0x24 byte is written before
                    // the loop is left, and Err_CRC is reported below.
                    if (rez == true)
                    {   
                        byte[] Buf = { 0x24 };

                        Write_UCDPort(Buf);

                        break;
                    }

                } while (Re_Get_Data.Adr < AdrEndScanLine);
            }

        
            // Also runs when WaitOne timed out. In that case this thread does not own the mutex,
            // and the exception ReleaseMutex then throws is absorbed here.
            try
            {
                Port_Mutex.ReleaseMutex();
            }
            catch (System.Exception)
            {
            }

            // Errors go out as code 0 with the Err_com_port value as UserState. Successful,
            // cancelled and stop-on-find endings report nothing here.
            if (rez == true) // если произошла ошибка
            {
                hScanLineWorker.ReportProgress(0, ERR);
            }
        }

        /// <summary>
        /// BackgroundWorker raises this through the SynchronizationContext captured by
        /// RunWorkerAsync. When the scan is started from a Windows Forms UI thread, Search_Menu is
        /// therefore updated on that thread.
        /// </summary>
        void ScanLine_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            Search_Menu.Update_Data_Scan_Line(e.ProgressPercentage, e.UserState);
        }

        /// <summary>
        /// Always reports code 1 with no data, whether the scan ended normally, by cancellation or
        /// with an error. Code 1 is the end-of-scan signal.
        /// </summary>
        void ScanLine_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            Search_Menu.Update_Data_Scan_Line(1, null);              
        }
        /// <summary>
        /// Requests the version with address 0 and no range check. The reply is accepted on its CRC
        /// check alone, with no status check.
        /// </summary>
        public Err_com_port Get_Version_BPI(ref UCD_Types.Re_Get_Version Data)
        {
            byte[] rData;
            int Count_Repite = 0;
            UCD_Types.Get_Version SendData = new UCD_Types.Get_Version(0);
            Err_com_port rez = Err_com_port.Err_No;

            do
            {
                rez = Start_transaction(SendData, out rData, Marshal.SizeOf(Data));
                if (rez == Err_com_port.Err_No)
                {
                    Data = (UCD_Types.Re_Get_Version)rData;

                    if (Data.Check_CRC())
                    {
                            return Err_com_port.Err_No;
                    }
                    else
                    {
                        rez = Err_com_port.Err_CRC;
                    }
                }
                // Setting the counter to 10, above COUNT_REPEAT, makes the loop body run exactly
                // once. Any error from that single exchange is returned as is.
                Count_Repite = 10;
            } while (Count_Repite < COUNT_REPEAT);

            return rez;
        }
    }

}
