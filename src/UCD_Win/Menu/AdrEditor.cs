using System;
using System.Windows.Forms;

namespace UCD_Win.Menu
{
    /// <summary>
    /// Поле ввода адреса устройства (0..127), только цифры
    /// </summary>
    public class AdrEditor : TextBox
    {
        const long MAX_ADR = 127;

        public AdrEditor()
        {
            MaxLength = 3;
            Text = "0";
        }

        /// <summary>
        /// Адрес; текст вне диапазона читается как ближайшая граница, пустой - как 0
        /// </summary>
        public long Value
        {
            get
            {
                long Adr;
                if (!long.TryParse(Text, out Adr))
                {
                    Adr = 0;
                }
                return Math.Min(Math.Max(Adr, 0), MAX_ADR);
            }
            set
            {
                Text = Convert.ToString(Math.Min(Math.Max(value, 0), MAX_ADR));
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Только цифры и управляющие клавиши
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            Value = Value;
            base.OnLeave(e);
        }
    }
}
