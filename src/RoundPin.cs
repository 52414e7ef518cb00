/*
 * A pin drawn as a 12 px circle whose fill and number colour follow Value: the active colours when
 * it is high, the inactive ones when it is low. On screen it draws at BoundsRect, which only
 * SetLocation moves and whose size stays 12x12. In pdf it draws into whatever rect the caller
 * passes, and it can add its name and description beside that rect.
 */
using System.Drawing;
using PdfSharp.Drawing;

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
            // Pin index 0 shows "1"; AssignPin can overwrite this.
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
            // Rectangle is a struct, so callers get a copy, and changing that copy does not move
            // the pin.
            get { return _boundsRect; }
        }

        public void SetLocation(int x, int y)
        {
            // Location is set on the field itself, not on a copy, so this changes the stored
            // bounds in place.
            _boundsRect.Location = new Point(x, y);
        }

        #region Drawing

        public void DrawPin(Graphics graphics)
        {
            // A new brush is made for each draw and disposed right after use.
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

        public void DrawPdfPin(XGraphics xGraphics, XRect rect)
        {
            xGraphics.DrawEllipse(ToXBrush(StateColor), rect);
            xGraphics.DrawString(DisplayPinNr, new XFont("Arial", 6), ToXBrush(StateFontColor), rect,
                XStringFormats.Center);
        }

        /// <summary>
        /// Writes the name and, under it, the description beside the pin: a negative offset
        /// ends the text that far left of the pin, a positive one starts it that far right.
        /// </summary>
        public void DrawPdfPinName(XGraphics xGraphics, XRect rect, int offset)
        {
            const double textWidth = 150;
            bool left = offset < 0;
            // For a pin at Left 100 and Right 112, offset -20 gives a 150-wide box from -70 to 80,
            // ending 20 left of the pin, and offset 20 starts the box at 132. Offset 0 counts as
            // the right side and starts at the pin's edge.
            var textRect = new XRect(left ? rect.Left + offset - textWidth : rect.Right + offset,
                rect.Top, textWidth, rect.Height);

            // The name goes at the top and the description at the bottom of the same box, so the
            // rect's height sets the gap between them. On the left side both are right-aligned, so
            // they end at the same edge.
            xGraphics.DrawString(PinName, new XFont("Arial", 8), XBrushes.Black, textRect,
                left ? XStringFormats.TopRight : XStringFormats.TopLeft);
            xGraphics.DrawString(PinDescription, new XFont("Arial", 5), XBrushes.DimGray, textRect,
                left ? XStringFormats.BottomRight : XStringFormats.BottomLeft);
        }

        private static XSolidBrush ToXBrush(Color color)
        {
            // Alpha is copied too, so a transparent colour stays transparent in the pdf.
            return new XSolidBrush(XColor.FromArgb(color.A, color.R, color.G, color.B));
        }

        #endregion
    }
}
