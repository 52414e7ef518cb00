/*
 * Draws a screw head once through GDI+ and once into a pdf page: a Gainsboro disc with a DimGray
 * outline and a 3-wide horizontal slot through its middle, inset 3 from each side. Each class
 * keeps the graphics and rect given to its constructor, so the graphics must still be usable when
 * DrawScrew is called.
 */
using System.Drawing;
using PdfSharp.Drawing;

namespace CYNOTEC.Controls.FendeLor
{
    /// <summary>
    /// A round screw head with its slot, drawn on screen.
    /// </summary>
    public class Screw
    {
        private readonly Graphics _graphics;
        private readonly RectangleF _rect;

        public Screw(Graphics graphics, RectangleF rect)
        {
            _graphics = graphics;
            _rect = rect;
        }

        public void DrawScrew()
        {
            // A rect with Y 10 and Height 20 puts the slot at y 20.
            float midY = _rect.Y + _rect.Height / 2;
            _graphics.FillEllipse(Brushes.Gainsboro, _rect);
            _graphics.DrawEllipse(Pens.DimGray, _rect);
            using (var slotPen = new Pen(Color.DimGray, 3))
            {
                _graphics.DrawLine(slotPen, _rect.Left + 3, midY, _rect.Right - 3, midY);
            }
        }
    }

    /// <summary>
    /// The same screw head drawn into a pdf page.
    /// </summary>
    public class XScrew
    {
        private readonly XGraphics _xGraphics;
        private readonly XRect _rect;

        public XScrew(XGraphics xGraphics, XRect rect)
        {
            _xGraphics = xGraphics;
            _rect = rect;
        }

        public void DrawScrew()
        {
            double midY = _rect.Y + _rect.Height / 2;
            _xGraphics.DrawEllipse(XPens.DimGray, XBrushes.Gainsboro, _rect);
            _xGraphics.DrawLine(new XPen(XColors.DimGray, 3), _rect.Left + 3, midY, _rect.Right - 3, midY);
        }
    }
}
