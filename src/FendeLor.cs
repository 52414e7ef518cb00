/*
 * Draws a 25-pin female D-Sub connector both as a WinForms control and onto a PdfSharp page. All
 * pin data lives in a shared ConnectorCommon object, and the public members forward to it. On
 * screen, OnPaint draws the panel first, then computes pin positions once, then draws the tapered
 * shell, two screws and each pin on top. The PDF path redoes the same layout on every call at a
 * fixed 100 by 400 size, whatever the control's size. Pins 0 to 11 form a left column shifted down
 * half a pitch, and pins 12 to 24 form a right column of 13.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using PdfSharp.Drawing;
using Microsoft.VisualStudio.Shell;

namespace CYNOTEC.Controls.FendeLor
{
    [ProvideToolboxControl("CYNOTEC", false)]
    public partial class FendeLor : UserControl, IConnector, IPdfConnector
    {
        /// <summary>
        /// Set after the first layout in SetPinsLocation and never cleared in this class, so pin
        /// positions stay as computed for the size at first paint.
        /// </summary>
        bool _locationInitialized = false;

        /// <summary>
        /// Pins 0 to 11 go in the left column and 12 to 24 in the right one; InitPins and both
        /// drawing loops rely on this count.
        /// </summary>
        private readonly int _pinCount = 25;
        /// <summary>
        /// Pin edge length in PDF units, 15.
        /// </summary>
        private readonly double _pdfPinHeight = 2.5*6;

        /// <summary>
        /// Length of the longer, right column; the left column holds one pin fewer.
        /// </summary>
        private readonly int _pinNumRowMax = 13;
        /// <summary>
        /// Used as the outline pen width, and doubled as the inset of the shell rectangle on each
        /// side.
        /// </summary>
        private int _connectorPenWidth = 2;
        private int _cornerRadius = 20;

        /// <summary>
        /// contains all necessary pin information and methods that are common to bouth, control and pdf implementation.
        /// </summary>
        private ConnectorCommon _connectorCommon;

        public FendeLor()
        {
            InitializeComponent();
            // InitPins writes into Pins by index, so the pin array must have at least _pinCount
            // slots once ConnectorCommon is built.
            _connectorCommon = new ConnectorCommon(_pinCount, "25pin D-Sub female connector", "St1");

            InitPins();
        }

        private void InitPins()
        {
            for (int i = 0; i < _pinCount; i++)
            {                
                // Each RoundPin gets its own index; SetPinsLocation later reads the first pin's
                // bounds height as the pin size.
                _connectorCommon.Pins[i] = new RoundPin(i);
            }
        }

        public void SetPinName(int pinIndex, string pinName)
        {
            // Out-of-range indexes are ignored without notice; the other pin setters here forward
            // without such a check.
            if (pinIndex < 0 || pinIndex >= _pinCount) return;
            _connectorCommon.Pins[pinIndex].PinName = pinName;
        }
        
        public string BoardName {
            get { return _connectorCommon.BoardName; }
            set { _connectorCommon.BoardName = value; }
        }

        public string ConnectorName {
            get { return _connectorCommon.ConnectorName; }
            set { _connectorCommon.ConnectorName = value; }
        }

        public string Designator {
            get { return _connectorCommon.Designator; }
            set { _connectorCommon.Designator = value; }
        }

        public string[] Remarks {
            get { return _connectorCommon.Remarks; }
            set { _connectorCommon.Remarks = value; }
        }

        public PinGroupCollection PinGroups {
            get { return _connectorCommon.PinGroups; }
        }

        public IConnectorPin[] Pins {
            get { return _connectorCommon.Pins; }
        }

        public void AssignPin(int pinIndex, string displayPinNr, string pinName, string pinDescription, 
            PinGroup group, int indexInGroup)
        {
            _connectorCommon.AssignPin(pinIndex, displayPinNr, pinName, pinDescription, group, indexInGroup);
        }

        public void AssignPin(int pinIndex, string displayPinNr, string pinName, PinGroup group, 
           int indexInGroup)
        {
            // This overload passes an empty string in place of the description.
            _connectorCommon.AssignPin(pinIndex, displayPinNr, pinName, string.Empty, group, indexInGroup);
        }

        /// <param name="pinValue">Bit coded values for the up to 32 pins.
        /// i.e. pinValue=5 means that pin 0 and pin 2 are high</param>
        public void SetPinsValue(int pinValue)
        {
            // Unlike SetPort this does not call Invalidate, so the new state shows only on the
            // next repaint.
            _connectorCommon.SetPinsValue(pinValue);
        }

        public void SetPinDescription(int pinIndex, string pinDescription)
        {
            _connectorCommon.SetPinDescription(pinIndex, pinDescription);
        }

        public void SetPinColors(int pinIndex, System.Drawing.Color activeColor, System.Drawing.Color inactiveColor)
        {
            _connectorCommon.SetPinColors(pinIndex, activeColor, inactiveColor);
        }

        public void SetPinFontColors(int pinIndex, System.Drawing.Color activeColor, System.Drawing.Color inactiveColor)
        {
            _connectorCommon.SetPinFontColors(pinIndex, activeColor, inactiveColor);
        }

        public void SetPort(int port, int value)
        {
            _connectorCommon.SetPort(port, value);
            // Requests a repaint so the changed port state is shown.
            this.Invalidate();
        }

        #region Drawing

        private void SetPinsLocation(ref Rectangle rect)
        {
            // only reposition the pin once since we do not resize this kind of connectors.
            // To save time we just do the calculations once, when the first call to draw happens
            if (_locationInitialized)
                return;
            
            // The first pin's bounds height is used as both width and height for every pin.
            int pinSize = _connectorCommon.Pins[0].BoundsRect.Height;
            // Three equal gaps share the width left after two pins: the left margin, the gap
            // between columns and the right margin; the +1 adds one pixel to each.
            int pinDistX = (rect.Width - 2 * pinSize) / 3 + 1;
            
            int pinPosX1 = rect.Left + pinDistX;
            int pinPosX2 = rect.Right - pinDistX - pinSize;
            // Takes a 5 px margin at top and bottom and shares the rest among 14 gaps around the
            // 13 pins of the longer column. The integer division rounds down, so leftover pixels
            // collect at the bottom.
            int pinDistY = (rect.Height - 10 - _pinNumRowMax * pinSize) / (_pinNumRowMax + 1);
            // Top of the first right-column pin: one gap plus the 5 px margin below the
            // rectangle's top.
            int pinPosY= rect.Y+pinDistY+5;
            
            // The left column starts half a pitch (gap plus pin) lower, so its pins sit between
            // those of the right column.
            int pinPosY1 = pinPosY + (pinDistY + pinSize) / 2;

            int i = 0;
            // Pins 0 to 11, twelve pins at the left x position, each one pitch below the last.
            for (; i < _pinNumRowMax-1; i++)
            {
                _connectorCommon.Pins[i].SetLocation(pinPosX1, pinPosY1);
                pinPosY1 += pinDistY + pinSize;
            }            
            i = _pinNumRowMax - 1;
            // Pins 12 to 24, thirteen pins at the right x position.
            for (; i < _pinCount; i++)
            {
                _connectorCommon.Pins[i].SetLocation(pinPosX2, pinPosY);
                pinPosY += pinDistY + pinSize;
            }

            _locationInitialized = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Below 10 px width nothing is drawn, so the pin layout is also never computed for
            // such a small size.
            if (this.Width < 10)
                return;
            var rect=new Rectangle(0, 0, Width, Height);
            // The panel is drawn first so that shell, screws and pins paint over it. The rect is
            // passed by value, so any change made through ref inside ConnectorCommon does not
            // reach DrawConnector.
            DrawConnectorBase(e.Graphics, rect);
            DrawConnector(e.Graphics, rect);
        }

        private void DrawConnectorBase(Graphics graphics, Rectangle rect)
        {
            _connectorCommon.DrawConnectorPanel(graphics, ref rect);            
        }

        private void DrawConnector(Graphics graphics, Rectangle rect)
        {
            // Set on the shared Graphics, so it stays on for everything drawn after it in this
            // paint.
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            
            // For the default 80 by 340 size this starts as (4, 30, 70, 280) and shrinks by 4 on
            // each side to (8, 34, 62, 272).
            Rectangle connRect =
                Rectangle.Inflate(new Rectangle(4, 30, rect.Width - 10, rect.Height - 60),
                    -2 * _connectorPenWidth, -2 * _connectorPenWidth);

            // Positions must exist before the pins are drawn below; only the first call does the
            // work.
            SetPinsLocation(ref connRect);
            
            DrawConnectorBounds(graphics, ref connRect);            
            // Screws use the full control rectangle, not connRect, so they land in the margins
            // above and below the shell.
            DrawScrews(graphics,ref rect);

            foreach (var pin in _connectorCommon.Pins)
                pin.DrawPin(graphics);
        }

        private void DrawScrews(Graphics graphics, ref Rectangle rect)
        {
            var screwRect=new RectangleF {Width = 24, Height = 24};
            // Centred horizontally and shifted one pixel left; for width 80 this gives x = -1 + 56
            // / 2 = 27.
            screwRect.X = rect.X - 1 + (rect.Width - 24) / 2f;
            screwRect.Y = rect.Y + 8f;

            new Screw(graphics, screwRect).DrawScrew();

            // Mirrors the top screw 8 px above the bottom edge. At height 340 it spans 308 to 332,
            // just below the shell bottom at 306, while the top screw spans 8 to 32, above the
            // shell top at 34.
            screwRect.Y = rect.Bottom - 8f - 24;
            new Screw(graphics, screwRect).DrawScrew();
        }
        
        private void DrawConnectorBounds(Graphics graphics, ref Rectangle rect)
        {
            using (GraphicsPath gp = new GraphicsPath())
            {
                // The two left arcs start 15 units in from the top and bottom, so the left edge is
                // shorter than the right and the outline tapers. GDI+ joins consecutive arcs with
                // straight lines, and CloseFigure adds the last one.
                gp.AddArc(rect.X, rect.Y + 15, _cornerRadius, _cornerRadius, 180, 75);  
                gp.AddArc(rect.X + rect.Width - _cornerRadius, rect.Y, _cornerRadius, _cornerRadius, 255, 105);
                gp.AddArc(rect.X + rect.Width - _cornerRadius, rect.Y + rect.Height - _cornerRadius, _cornerRadius, _cornerRadius, 0, 105);
                gp.AddArc(rect.X, rect.Y + rect.Height - 15 - _cornerRadius, _cornerRadius, _cornerRadius, 105, 75);
                gp.CloseFigure();
                
                using (SolidBrush solidBrush = new SolidBrush(Color.MintCream))
                {
                    // Filling before outlining keeps the blue stroke visible on top of the fill.
                    graphics.FillPath(solidBrush, gp);
                    using (Pen pen = new Pen(Color.Blue, _connectorPenWidth))
                    {
                        graphics.DrawPath(pen, gp);
                    }
                }
            }
        }


        #endregion

        #region "pdf printing"

        public void DrawPdfConnector(XGraphics xGraphics, XRect rect)
        {
            // The body is a fixed 100 by 400, centred across the given area and placed 20 units
            // below its top, whatever the area's height.
            XRect connRect = new XRect {Width = 100, Height = 400};
            connRect.X = rect.Left+(rect.Width - connRect.Width) / 2;
            connRect.Y = rect.Top + 20;

            DrawPdfConnectorPanel(xGraphics, connRect);
            DrawPdfScrews(xGraphics, connRect);
            
            XRect pinArea = new XRect(connRect.Location, connRect.Size);
            // Shrinks by 20 on each side and by 50 at top and bottom, giving a 60 by 300 pin area
            // that leaves room for the screws.
            pinArea.Inflate(-20, -50);

            DrawPdfConnectorBounds(xGraphics, pinArea);
            DrawPdfPins(xGraphics, pinArea);
            // The description is placed against the connector body, and the remarks against the
            // whole given area.
            DrawPdfDescription(xGraphics, connRect);
            DrawPdfRemarks(xGraphics, rect);                      
        }

        private void DrawPdfConnectorPanel(XGraphics xGraphics, XRect connRect)
        {
            _connectorCommon.DrawPdfConnectorPanel(xGraphics, ref connRect);            
        }

        private void DrawPdfDescription(XGraphics xGraphics, XRect connRect)
        {
            _connectorCommon.DrawPdfDescription(xGraphics, connRect);
        }

        private void DrawPdfRemarks(XGraphics xGraphics, XRect rect)
        {
            _connectorCommon.DrawPdfRemarks(xGraphics, rect);
        }

        private void DrawPdfConnectorBounds(XGraphics xGraphics, XRect rect)
        {
            XGraphicsPath gp = new XGraphicsPath();
            gp.AddArc(rect.X, rect.Y + 15, _cornerRadius, _cornerRadius, 180, 75);
            gp.AddArc(rect.X + rect.Width - _cornerRadius, rect.Y, _cornerRadius, _cornerRadius, 255, 105);
            gp.AddArc(rect.X + rect.Width - _cornerRadius, rect.Y + rect.Height - _cornerRadius, _cornerRadius, _cornerRadius, 0, 105);
            gp.AddArc(rect.X, rect.Y + rect.Height - 15 - _cornerRadius, _cornerRadius, _cornerRadius, 105, 75);
            gp.CloseFigure();
            // Same outline as DrawConnectorBounds, filled and stroked in one call with the default
            // blue pen.
            xGraphics.DrawPath(XPens.Blue, XBrushes.MintCream, gp);
        }



        private void DrawPdfScrews(XGraphics xGraphics, XRect rect)
        {
            XRect screwRect=new XRect {Width = 24, Height = 24};
            screwRect.X = rect.X + (rect.Width - 24) / 2;
            // Placed 15 units inside the body. With the 400-high body the screws span 15 to 39 and
            // 361 to 385, inside the 50-unit margins around the pin area.
            screwRect.Y = rect.Y + 15;

            new XScrew(xGraphics, screwRect).DrawScrew();

            screwRect.Y = rect.Bottom - 15-24;
            new XScrew(xGraphics, screwRect).DrawScrew();
        }

        private void DrawPdfPins(XGraphics xGraphics, XRect rect)
        {
            double pinSize = _pdfPinHeight;
            // Unlike the screen layout there is no rounding and no extra unit. For the 60-wide
            // area and 15-unit pins the gaps are (60 - 30) / 3 = 10, which puts the columns at
            // left + 10 and left + 35.
            double pinDistX = (rect.Width - 2 * pinSize) / 3.0;
            double pinPosX1 = rect.Left + pinDistX;
            double pinPosX2 = rect.Right - pinDistX - pinSize;

            // Uses a 3-unit margin at top and bottom; for a height of 300 each gap is (300 - 6 -
            // 195) / 14, about 7.07.
            double pinDistY = (rect.Height - 6 - _pinNumRowMax * pinSize) / (_pinNumRowMax + 1);
            double pinPosY = rect.Y + pinDistY + 3;
            double pinPosY1 = pinPosY + (pinDistY + pinSize) / 2;

            // One rectangle is reused and moved after each pin; as on screen, the left column
            // starts half a pitch lower.
            XRect pinRect=new XRect
            {
                X = pinPosX1,   
                Y = pinPosY1,
                Width = _pdfPinHeight,
                Height = _pdfPinHeight
            };
            int i = 0;
            for (; i < _pinNumRowMax - 1; i++)
            {
                _connectorCommon.Pins[i].DrawPdfPin(xGraphics, pinRect);
                // Left-column names get an offset of -50, and right-column names get 50 in the
                // second loop.
                _connectorCommon.Pins[i].DrawPdfPinName(xGraphics, pinRect, -50);
                pinPosY1 += pinDistY + pinSize;
                pinRect.Y = pinPosY1;
            }
            // Moves to the right column and goes back to the top position.
            pinRect.X = pinPosX2;
            pinRect.Y = pinPosY;
            i = _pinNumRowMax - 1;
            for (; i < _pinCount; i++)
            {
                _connectorCommon.Pins[i].DrawPdfPin(xGraphics, pinRect);
                _connectorCommon.Pins[i].DrawPdfPinName(xGraphics, pinRect, 50);
                pinPosY += pinDistY + pinSize;
                pinRect.Y = pinPosY;
            }

        }

        #endregion
    }
}
