/*
 * Checks how UCD_Devices turns reply frames into a device type, a state and diagnostic text, and
 * where Limiting_Val_Sensor draws its answer window. Replies are built with
 * Protocol_Tests.With_CRC, so each frame carries a valid CRC and is read the way UCDPort reads a
 * line reply. The text test sets the invariant culture first, so the expected decimals use a dot.
 */
using System.Globalization;
using System.Threading;
using Xunit;

using UCD_Dev;
using UCD_Types;

namespace UCD_Win.Tests
{
    /// <summary>
    /// Правила UCD_Devices и Limiting_Val_Sensor, на которых стоят экраны
    /// </summary>
    public class Devices_Tests
    {
        /// <summary>
        /// Builds a reply from Adr, function 0x02, Line, Priznak and Status, adds the CRC, and
        /// casts it to Re_Get_Ext_Req.
        /// </summary>
        static Re_Get_Ext_Req Ext_Req(byte Adr, byte Line, byte Priznak, byte Status)
        {
            return (Re_Get_Ext_Req)Protocol_Tests.With_CRC(Adr, 0x02, Line, Priznak, Status);
        }

        [Fact]
        public void Type_Comes_From_The_High_Nibble_Of_ID1()
        {
            // The asserted bounds: ID1 0x1F (high nibble 1) and 0xC0 (nibble C) give td_Unknow,
            // while 0x20 and 0xBF, the ends of nibbles 2 to B, give known types.
            Assert.Equal(TypeDevice.td_Unknow, UCD_Devices.ID_2_TypeDev(0x1F));
            Assert.Equal(TypeDevice.td_IPDOTA, UCD_Devices.ID_2_TypeDev(0x20));
            Assert.Equal(TypeDevice.td_BSK, UCD_Devices.ID_2_TypeDev(0xBF));
            Assert.Equal(TypeDevice.td_Unknow, UCD_Devices.ID_2_TypeDev(0xC0));
            // ID1 0xA3 has high nibble A, which the next line expects to name "БСА".
            Re_Get_ID ID = (Re_Get_ID)Protocol_Tests.With_CRC(40, 0x01, 0, 0xA3, 0x40, 0, 0);
            Assert.Equal("БСА", UCD_Devices.TypeDev_2_Str(UCD_Devices.ID_2_TypeDev(ID)));
        }

        [Fact]
        public void State_Follows_The_Answer_Window_Of_Priznak_And_Status()
        {
            Limiting_Val_Sensor Lim = new Limiting_Val_Sensor();
            // The window is 26 to 204 inclusive: 25 and 205 fall outside it.
            Assert.False(Lim.IsRangeAnswer(25));
            Assert.True(Lim.IsRangeAnswer(26));
            Assert.True(Lim.IsRangeAnswer(204));
            Assert.False(Lim.IsRangeAnswer(205));

            // Priznak 60 lies in the window. Status 0 reads as normal and status 60 as alarm.
            // Priznak 0, below the window, gives st_Err, and 250, above it, gives st_Unknow.
            Assert.Equal(StateDevice.st_Normal, UCD_Devices.Ext_Req_Dev_2_StateDev(Ext_Req(1, 100, 60, 0)));
            Assert.Equal(StateDevice.st_Alarm, UCD_Devices.Ext_Req_Dev_2_StateDev(Ext_Req(1, 100, 60, 60)));
            Assert.Equal(StateDevice.st_Err, UCD_Devices.Ext_Req_Dev_2_StateDev(Ext_Req(1, 100, 0, 60)));
            Assert.Equal(StateDevice.st_Unknow, UCD_Devices.Ext_Req_Dev_2_StateDev(Ext_Req(1, 100, 250, 0)));
            Assert.Equal("Пожар", UCD_Devices.StateDev_2_Str(StateDevice.st_Alarm));
        }

        [Fact]
        public void Diagnostics_Text_Of_A_Group_And_Of_An_Empty_Address()
        {
            // Without this, a culture with a decimal comma would print "19,61" and the text
            // comparison would fail.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

            // ID1 0x23 gives ИПДОТА with revision 3. ID2 0x0A appears as "Статус: 0Ah", and ID3
            // 100 and ID4 80 become the level '0' and background values.
            Re_Get_ID ID = (Re_Get_ID)Protocol_Tests.With_CRC(5, 0x01, 0, 0x23, 0x0A, 100, 80);
            Re_Get_Ful_EEPROM EEPROM = (Re_Get_Ful_EEPROM)Protocol_Tests.With_CRC(5, 0x04, 0, 5, 0, 40, 0, 0, 80);
            // The second reply's Line of 126 is 26 counts above 100. That is the step the
            // Diagnostics test ties to the LED, so the second row shows "Вкл".
            General_Data_Dev Dev = new General_Data_Dev(ID, Ext_Req(5, 100, 60, 0), Ext_Req(5, 126, 60, 0));
            Dev.Specific_Data_Dev = new Data_IPDOTA(ID, EEPROM);
            Assert.Equal("Адрес 5 [ИПДОТА], Ревизия: 3 Статус: 0Ah\r\n" +
                         "Линия\tПризнак\tСтатус\tСветодиод\r\n" +
                         "19.61\t11.76\t0\tВыкл\r\n" +
                         "24.71\t11.76\t0\tВкл\r\n" +
                         "Состояние:\tНорма\r\n" +
                         "Чувствительность:\t40\r\n" +
                         "Уровень '0':\t100\tУровень фона:\t80\r\n", UCD_Devices.Data_Dev_2_Str(Dev));

            // ИПТМА: строка NTC только с ревизии 4, строка пожара при пороге не выше текущей
            ID = (Re_Get_ID)Protocol_Tests.With_CRC(6, 0x01, 0, 0x34, 0, 90, 30);
            // ID1 0x34 is ИПТМА revision 4, the first revision that adds the NTC row. Status 60 in
            // both replies makes the state "Пожар".
            EEPROM = (Re_Get_Ful_EEPROM)Protocol_Tests.With_CRC(6, 0x04, 0, 6, 0, 30, 0, 0, 0);
            Dev = new General_Data_Dev(ID, Ext_Req(6, 100, 60, 60), Ext_Req(6, 126, 60, 60));
            Dev.Specific_Data_Dev = new Data_IPTMA(ID, EEPROM);
            string Text = UCD_Devices.Data_Dev_2_Str(Dev);
            Assert.Contains("Состояние:\tПожар\r\n", Text);
            Assert.EndsWith("TMP\t150\t150\r\nNTC\t60\t60\r\n", Text);

            // A default General_Data_Dev marked td_UnConnect prints only its address and the " Не
            // подключен" line.
            Dev = new General_Data_Dev();
            Dev.Adr = 7;
            Dev.TypeDev = TypeDevice.td_UnConnect;
            Assert.Equal("Адрес 7\r\n Не подключен\r\n", UCD_Devices.Data_Dev_2_Str(Dev));
        }
    }
}
