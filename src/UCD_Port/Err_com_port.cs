/*
 * Error codes for COM port operations, covering open, CRC, status, address range, read, write and
 * mutex-timeout failures.
 */
#region ENUMS

namespace UCD_Port
{
    public enum Err_com_port
    {
        Err_No,
        Err_Gen,
        Err_Open,
        Err_CRC,
        Err_Status,
        Err_Adr_Out_Range,
        Err_Null_Ptr,
        Err_Write_Port,
        Err_Read_Port,
        Err_Mutex_Time_Out,
        Err_Start_Thread,
        Err_Data
    }
}
#endregion
