/*
 * Draws a Code39 barcode into a Bitmap with GDI+. The code is upper-cased and framed with * start
 * and stop characters. Each character's nine-element pattern is found by its position in Chars,
 * and bars are painted left to right after a quiet zone. The text is optionally centred
 * underneath.
 */
using System;
using System.Drawing;

namespace ALSAREL.Component.Tools.DotNetCode
{
    /// <summary>
    /// Code39 条码图片：起止符 *，每个字符 5 条 4 空（3 宽 6 窄，宽窄比 3:1），字符间隔一个窄空
    /// </summary>
    public class Code39
    {
        /// <summary>条码模式</summary>
        public enum Code39Model
        {
            /// <summary>基本 Code39：数字、大写字母及 - . 空格 $ / + %</summary>
            Code39Normal
        }

        /// <summary>
        /// A character's position here selects the pattern at the same index in Patterns, so the
        /// two must stay in the same order.
        /// </summary>
        private const string Chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%*";

        // 各字符的 9 个单元（条、空交替），1 为宽
        private static readonly string[] Patterns =
        {
            "000110100", "100100001", "001100001", "101100000", "000110001", "100110000", "001110000", "000100101", "100100100", "001100100",
            "100001001", "001001001", "101001000", "000011001", "100011000", "001011000", "000001101", "100001100", "001001100", "000011100",
            "100000011", "001000011", "101000010", "000010011", "100010010", "001010010", "000000111", "100000110", "001000110", "000010110",
            "110000001", "011000001", "111000000", "010010001", "110010000", "011010000", "010000101", "110000100", "011000100", "010101000",
            "010100010", "010001010", "000101010", "010010100"
        };

        /// <summary>条的高度（像素）</summary>
        public int Height { get; set; } = 40;

        /// <summary>放大倍率：窄单元的宽度（像素）</summary>
        public int Magnify { get; set; } = 1;

        /// <summary>条码下方文字的字体</summary>
        public Font ViewFont { get; set; } = new Font("Arial", 10);

        /// <summary>
        /// 生成条码图片；showText 时在条下写出编码
        /// </summary>
        public Bitmap GetCodeImage(string code, Code39Model model, bool showText)
        {
            string text = "*" + code.ToUpper() + "*";
            // Magnify below 1 is treated as 1, and the quiet zone on each side is ten narrow
            // units.
            int narrow = Math.Max(Magnify, 1), wide = narrow * 3, quiet = narrow * 10;
            foreach (char c in code.ToUpper())
                if (c == '*' || Chars.IndexOf(c) < 0) throw new ArgumentException("Code39 不能编码字符 " + c, "code");
            // Each character takes 6 narrow and 3 wide elements plus a one-narrow gap, and the
            // last gap is removed. Example: code "AB" at Magnify 1 gives "*AB*", so width = 20 + 4
            // × (6 + 9 + 1) − 1 = 83 pixels.
            int width = quiet * 2 + text.Length * (6 * narrow + 3 * wide + narrow) - narrow;
            int textHeight = showText ? (int)Math.Ceiling(ViewFont.GetHeight()) + 4 : 0;
            Bitmap bitmap = new Bitmap(width, Height + textHeight);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                int x = quiet;
                foreach (char c in text)
                {
                    string pattern = Patterns[Chars.IndexOf(c)];
                    for (int i = 0; i < 9; i++)
                    {
                        int w = pattern[i] == '1' ? wide : narrow;
                        // Even positions are bars and odd positions are spaces. Only bars are
                        // painted; spaces are just skipped over on the white background.
                        if (i % 2 == 0) g.FillRectangle(Brushes.Black, x, 0, w, Height);
                        x += w;
                    }
                    x += narrow;
                }
                if (showText)
                {
                    StringFormat center = new StringFormat { Alignment = StringAlignment.Center };
                    // The text below the bars shows the code as given, without the * characters.
                    g.DrawString(code, ViewFont, Brushes.Black, new RectangleF(0, Height + 2, width, textHeight), center);
                }
            }
            return bitmap;
        }
    }
}
