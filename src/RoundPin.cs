using System.Drawing;
using PdfCommon = PdfSharp.Drawing;

namespace CYNOTEC.Controls.FendeLor
{
    /// <summary>
    /// A round 12 px pin that shows its state by its fill colour and carries its number.
    /// </summary>
    public class RoundPin : IConnectorPin
    {
        private const int PinSize = 12;

        private static readonly Font NumberFont = new Font(FontFamily.GenericSansSerif, 7f, GraphicsUnit.Pixel);
        private static readonly StringFormat NumberFormat =
            new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };

        private Rectangle _boundsRect = new Rectangle(0, 0, PinSize, PinSize);

        public RoundPin(int pinIndex)
        {
            DisplayPinNr = (pinIndex + 1).ToString();
        }

        public string DisplayPinNr { get; set; }
        public string PinName { get; set; } = string.Empty;
        public string PinDescription { get; set; } = string.Empty;
        public PinGroup Group { get; set; }
        public int IndexInGroup { get; set; }
        public bool Value { get; set; }

        public Color ActiveColor { get; set; } = Color.Red;
        public Color InactiveColor { get; set; } = Color.DarkGray;
        public Color ActiveFontColor { get; set; } = Color.White;
        public Color InactiveFontColor { get; set; } = Color.Black;

        /// <summary>The fill and number colours for the pin's state.</summary>
        private Color StateColor => Value ? ActiveColor : InactiveColor;
        private Color StateFontColor => Value ? ActiveFontColor : InactiveFontColor;

        public Rectangle BoundsRect
        {
            get { return _boundsRect; }
        }

        public void SetLocation(int x, int y)
        {
            _boundsRect.Location = new Point(x, y);
        }

        #region Drawing

        public void DrawPin(Graphics graphics)
        {
            using (var brush = new SolidBrush(StateColor))
            {
                graphics.FillEllipse(brush, _boundsRect);
            }
            using (var brush = new SolidBrush(StateFontColor))
            {
                graphics.DrawString(DisplayPinNr, NumberFont, brush, _boundsRect, NumberFormat);
            }
        }

        #endregion

        #region "pdf printing"

        public void DrawPdfPin(PdfCommon.XGraphics xGraphics, PdfCommon.XRect rect)
        {
            xGraphics.DrawEllipse(ToXBrush(StateColor), rect);
            xGraphics.DrawString(DisplayPinNr, new PdfCommon.XFont("Arial", 6), ToXBrush(StateFontColor), rect,
                PdfCommon.XStringFormats.Center);
        }

        /// <summary>
        /// Writes the name and, under it, the description beside the pin: a negative offset
        /// ends the text that far left of the pin, a positive one starts it that far right.
        /// </summary>
        public void DrawPdfPinName(PdfCommon.XGraphics xGraphics, PdfCommon.XRect rect, int offset)
        {
            const double textWidth = 150;
            bool left = offset < 0;
            var textRect = new PdfCommon.XRect(left ? rect.Left + offset - textWidth : rect.Right + offset,
                rect.Top, textWidth, rect.Height);

            xGraphics.DrawString(PinName, new PdfCommon.XFont("Arial", 8), PdfCommon.XBrushes.Black, textRect,
                left ? PdfCommon.XStringFormats.TopRight : PdfCommon.XStringFormats.TopLeft);
            xGraphics.DrawString(PinDescription, new PdfCommon.XFont("Arial", 5), PdfCommon.XBrushes.DimGray, textRect,
                left ? PdfCommon.XStringFormats.BottomRight : PdfCommon.XStringFormats.BottomLeft);
        }

        private static PdfCommon.XSolidBrush ToXBrush(Color color)
        {
            return new PdfCommon.XSolidBrush(PdfCommon.XColor.FromArgb(color.A, color.R, color.G, color.B));
        }

        #endregion
    }
}
