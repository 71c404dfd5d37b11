using System;
using System.Windows.Forms;

namespace MaskedTextBox
{
    /// <summary>
    /// Text box that lets only the characters of its Masked format be typed. Only IpAddress is
    /// checked; with the other masks the box takes any input.
    /// </summary>
    public class MaskedTextBox : TextBox
    {
        private Mask masked = Mask.None;

        public Mask Masked
        {
            get { return masked; }
            set { masked = value; }
        }

        /// <summary>
        /// Typed, pasted or assigned text that cannot be part of an IP address is refused: the
        /// previous text comes back and the caret stays where the refused character went in.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            if (masked == Mask.IpAddress && !isPartOfIpAddress(Text))
            {
                int caret = Math.Max(SelectionStart - 1, 0);
                Text = acceptedText;
                SelectionStart = Math.Min(caret, Text.Length);
                return;
            }
            acceptedText = Text;
            base.OnTextChanged(e);
        }

        private string acceptedText = string.Empty;

        /// <summary>
        /// True for at most four dot separated blocks of up to three digits, each at most 255;
        /// blocks may still be empty, so "192.168." is accepted while it is typed.
        /// </summary>
        private static bool isPartOfIpAddress(string text)
        {
            string[] blocks = text.Split('.');
            if (blocks.Length > 4)
                return false;
            foreach (string block in blocks)
            {
                if (block.Length > 3)
                    return false;
                foreach (char c in block)
                    if (c < '0' || c > '9')
                        return false;
                if (block.Length > 0 && int.Parse(block) > 255)
                    return false;
            }
            return true;
        }
    }
}
