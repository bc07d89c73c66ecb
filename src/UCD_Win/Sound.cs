/*
 * Plays Windows system sounds for three events (reply, communication error, attention), and each
 * method stays silent while Config.ConfigParser.SongEnable is false.
 */
using System.Media;

namespace UCD_Win
{
    class Sound
    {
        #region Звуковой сигнал Пришел ответ
        /// <summary>
        /// Звуковой сигнал Пришел ответ
        /// </summary>
        public static void Beep_OK()
        {
            // The flag is read on every call, so a change made through CFG_Save_SongEnable applies
            // from the next beep.
            if (Config.ConfigParser.SongEnable)
            {
                SystemSounds.Asterisk.Play();
            }
        }
        #endregion

        #region Звуковой сигнал Ошибка связи
        /// <summary>
        /// Звуковой сигнал Ошибка связи
        /// </summary>
        public static void Beep_Err()
        {
            if (Config.ConfigParser.SongEnable)
            {
                SystemSounds.Hand.Play();
            }
        }
        #endregion

        #region Звуковой сигнал Обратите внимание
        /// <summary>
        /// Звуковой сигнал Обратите внимание
        /// </summary>
        public static void Beep_Attention()
        {
            if (Config.ConfigParser.SongEnable)
            {
                SystemSounds.Beep.Play();
            }
        }
        #endregion
    }
}
