/*
 * Result codes for configuration work: success, successful load, and file, read or write errors.
 */
using System;

#region Enum

namespace Config
{
    public enum CFG_Res
    {
        CFG_Ok,
        CFG_Load_Ok,
        CFG_File_Create_Err,
        CFG_File_Create_Def,
        CFG_File_Open_Err,
        CFG_Write_Err,
        CFG_Read_Err,
        CFG_File_Exist_Err,
    }
}

#endregion
