using System;
using System.Text;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// Masked input for an nxTextBox. Each mask character stands for one position of the text: 0,
    /// 9 or # a digit, L or ? a letter, A, a, C or &amp; any character, n or I a number that grows
    /// as digits are typed; any other mask character is a literal that is shown and skipped.
    /// </summary>
    public class nxMaskedProperties
    {
        private readonly TextBox FOwner;
        private string FMask = string.Empty;

        public nxMaskedProperties(TextBox owner)
        {
            this.FOwner = owner;
        }

        public string Mask
        {
            get { return this.FMask; }
            set { this.FMask = value ?? string.Empty; }
        }

        public int SelectionStart
        {
            get { return this.FOwner.SelectionStart; }
            set { this.FOwner.SelectionStart = value; }
        }

        /// <summary>
        /// Setting it makes value the whole text, selected.
        /// </summary>
        public string SelectedText
        {
            get { return this.FOwner.SelectedText; }
            set
            {
                this.FOwner.Text = value;
                this.FOwner.SelectAll();
            }
        }

        /// <summary>
        /// The text as shown, literals included.
        /// </summary>
        public string ValueWithLiterals
        {
            get { return this.FOwner.Text; }
        }

        /// <summary>
        /// The text without the literal characters of the mask: mask "00.00" and text "12.34" give
        /// "1234".
        /// </summary>
        public string ValueWithoutLiterals
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (char c in this.FOwner.Text)
                {
                    if (!(IsLiteral(c) && this.FMask.IndexOf(c) >= 0))
                        sb.Append(c);
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// True where the caret stands in a number that grows: at its mask character or anywhere
        /// after it.
        /// </summary>
        public bool IsGrowing(int position)
        {
            int m = MaskIndex(position);
            return m < this.FMask.Length && (this.FMask[m] == 'n' || this.FMask[m] == 'I');
        }

        /// <summary>
        /// The mask character that stands for text position p: a number that grows takes every
        /// position from its own on.
        /// </summary>
        private int MaskIndex(int p)
        {
            for (int i = 0; i < p && i < this.FMask.Length; i++)
            {
                if (this.FMask[i] == 'n' || this.FMask[i] == 'I')
                    return i;
            }
            return p;
        }

        /// <summary>
        /// Types ch into the number at the caret when it is a digit (or a sign or decimal
        /// separator where the mask is n); false leaves the text as it was.
        /// </summary>
        public bool Add(char ch)
        {
            int p = this.FOwner.SelectionStart;
            if (!IsGrowing(p))
                return false;
            bool ok = char.IsDigit(ch) || (this.FMask[MaskIndex(p)] == 'n' && (ch == '-' || ch == '+' || ch == '.' || ch == ','));
            if (!ok)
                return false;
            this.FOwner.SelectedText = ch.ToString();
            return true;
        }

        /// <summary>
        /// Puts ch at the caret when the mask allows it there, over the character that stood
        /// there, with the literals before it filled in; the caret then moves past the literals
        /// that follow. False leaves the text as it was.
        /// </summary>
        public bool TryInput(char ch)
        {
            int p = this.FOwner.SelectionStart;
            while (p < this.FMask.Length && IsLiteral(this.FMask[p]))
                p++;
            if (p >= this.FMask.Length || !Accepts(this.FMask[p], ch))
                return false;
            StringBuilder text = new StringBuilder(this.FOwner.Text);
            while (text.Length < p)
            {
                char m = this.FMask[text.Length];
                text.Append(IsLiteral(m) ? m : ' ');
            }
            if (p < text.Length)
                text[p] = ch;
            else
                text.Append(ch);
            p++;
            while (p < this.FMask.Length && IsLiteral(this.FMask[p]))
            {
                if (p >= text.Length)
                    text.Append(this.FMask[p]);
                p++;
            }
            this.FOwner.Text = text.ToString();
            this.FOwner.SelectionStart = p;
            return true;
        }

        /// <summary>
        /// After the box was resized the caret is brought back into view.
        /// </summary>
        public void TextBoxWidthChanged(int width)
        {
            if (this.FOwner.IsHandleCreated)
                this.FOwner.ScrollToCaret();
        }

        private static bool IsLiteral(char m)
        {
            return "09#L?AaC&nI".IndexOf(m) < 0;
        }

        private static bool Accepts(char m, char ch)
        {
            switch (m)
            {
                case '0':
                case '9':
                case '#':
                    return char.IsDigit(ch);
                case 'L':
                case '?':
                    return char.IsLetter(ch);
                case 'n':
                case 'I':
                    return char.IsDigit(ch);
                default:
                    return !char.IsControl(ch);
            }
        }
    }
}
