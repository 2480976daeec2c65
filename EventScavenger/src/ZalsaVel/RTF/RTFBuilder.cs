using System.Drawing;
using System.Text;

namespace ZalsaVel.RTF
{
    /// <summary>
    /// Builds the rich text that RichTextBox.Rtf takes. A font style applies to the next appended
    /// text only; a line indent applies to the paragraph until the next AppendLine or AppendPara.
    /// </summary>
    public class RTFBuilder
    {
        private StringBuilder rtf = new StringBuilder();
        private string style = "";

        public RTFBuilder FontStyle(FontStyle fontStyle)
        {
            if ((fontStyle & System.Drawing.FontStyle.Bold) != 0)
                this.style += "\\b";
            if ((fontStyle & System.Drawing.FontStyle.Italic) != 0)
                this.style += "\\i";
            if ((fontStyle & System.Drawing.FontStyle.Underline) != 0)
                this.style += "\\ul";
            if ((fontStyle & System.Drawing.FontStyle.Strikeout) != 0)
                this.style += "\\strike";
            return this;
        }

        public RTFBuilder Append(string text)
        {
            this.rtf.Append("{" + this.style + (this.style.Length > 0 ? " " : ""));
            // Braces and backslashes are RTF syntax, line breaks become \line and any character
            // outside ASCII is written as \u with its UTF-16 code.
            foreach (char c in text.Replace("\r\n", "\n"))
            {
                if (c == '\\' || c == '{' || c == '}')
                    this.rtf.Append("\\" + c);
                else if (c == '\n' || c == '\r')
                    this.rtf.Append("\\line ");
                else if (c > 127)
                    this.rtf.Append("\\u" + (short)c + "?");
                else
                    this.rtf.Append(c);
            }
            this.rtf.Append("}");
            this.style = "";
            return this;
        }

        public RTFBuilder AppendLine(string text)
        {
            return this.Append(text).AppendLine();
        }

        /// <summary>
        /// Ends the paragraph and resets its formatting, so each line is a paragraph.
        /// </summary>
        public RTFBuilder AppendLine()
        {
            this.rtf.Append("\\par\\pard ");
            return this;
        }

        public RTFBuilder AppendPara()
        {
            return this.AppendLine();
        }

        /// <summary>
        /// Indents the current paragraph by the given twips from the left.
        /// </summary>
        public RTFBuilder LineIndent(int indent)
        {
            this.rtf.Append("\\li" + indent + " ");
            return this;
        }

        public override string ToString()
        {
            return "{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0 Microsoft Sans Serif;}}\\f0\\fs17 " + this.rtf + "}";
        }
    }
}
