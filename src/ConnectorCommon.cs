/*
 * Holds a connector's pin array, its texts and the groups its pins belong to, and draws the panel,
 * texts and remarks that screen and pdf output share. The constructor only sizes Pins: each slot
 * stays null until the owner stores a pin in it, and every pin method dereferences that slot. The
 * setters that take a pin index do nothing for an index outside the array. AssignPin registers a
 * pin's group the first time it is used, so the port number that SetPort takes is the order in
 * which groups were first assigned.
 */
using System.Drawing;
using PdfSharp.Drawing;

namespace CYNOTEC.Controls.FendeLor
{
    /// <summary>
    /// The pins, names and groups of a connector, and the drawing that the screen and the pdf
    /// share.
    /// </summary>
    public class ConnectorCommon
    {
        private readonly PinGroupCollection _pinGroups = new PinGroupCollection();

        public ConnectorCommon(int pinCount, string connectorName, string designator)
        {
            Pins = new IConnectorPin[pinCount];
            ConnectorName = connectorName;
            Designator = designator;
        }

        public IConnectorPin[] Pins { get; }
        public string BoardName { get; set; } = string.Empty;
        public string ConnectorName { get; set; }
        public string Designator { get; set; }
        public string[] Remarks { get; set; } = new string[0];

        public PinGroupCollection PinGroups
        {
            get { return _pinGroups; }
        }

        #region Pins

        public void AssignPin(int pinIndex, string displayPinNr, string pinName, string pinDescription,
            PinGroup group, int indexInGroup)
        {
            if (!IsPinIndex(pinIndex)) return;
            IConnectorPin pin = Pins[pinIndex];
            pin.DisplayPinNr = displayPinNr;
            pin.PinName = pinName;
            pin.PinDescription = pinDescription;
            pin.Group = group;
            pin.IndexInGroup = indexInGroup;
            // Contains compares references, since PinGroup does not override Equals, so two groups
            // with the same name count as two ports.
            if (group != null && !_pinGroups.Contains(group))
                _pinGroups.Add(group);
        }

        /// <summary>
        /// Bit i of pinValue is the state of pin i.
        /// </summary>
        public void SetPinsValue(int pinValue)
        {
            // Here >> binds tighter than &, so this reads bit i. For pinValue 5 (0b101) pins 0 and
            // 2 go high and every other pin is cleared, while -1 sets every pin. C# masks an int
            // shift count to five bits, so a pin index of 32 or more reads bit i mod 32.
            for (int i = 0; i < Pins.Length; i++)
                Pins[i].Value = (pinValue >> i & 1) != 0;
        }

        /// <summary>
        /// Bit IndexInGroup of value is the state of each pin of the group PinGroups[port].
        /// </summary>
        public void SetPort(int port, int value)
        {
            // Until a group has been assigned, every port number is ignored.
            if (port < 0 || port >= _pinGroups.Count) return;
            PinGroup group = _pinGroups[port];
            foreach (IConnectorPin pin in Pins)
            {
                // Pins of other groups, or of none, keep their state. With value 0b101, the pin at
                // IndexInGroup 1 gets (5 >> 1) & 1 = 0 and goes low.
                if (pin.Group == group)
                    pin.Value = (value >> pin.IndexInGroup & 1) != 0;
            }
        }

        public void SetPinDescription(int pinIndex, string pinDescription)
        {
            if (!IsPinIndex(pinIndex)) return;
            Pins[pinIndex].PinDescription = pinDescription;
        }

        public void SetPinColors(int pinIndex, Color activeColor, Color inactiveColor)
        {
            if (!IsPinIndex(pinIndex)) return;
            Pins[pinIndex].ActiveColor = activeColor;
            Pins[pinIndex].InactiveColor = inactiveColor;
        }

        public void SetPinFontColors(int pinIndex, Color activeColor, Color inactiveColor)
        {
            if (!IsPinIndex(pinIndex)) return;
            Pins[pinIndex].ActiveFontColor = activeColor;
            Pins[pinIndex].InactiveFontColor = inactiveColor;
        }

        private bool IsPinIndex(int pinIndex)
        {
            return pinIndex >= 0 && pinIndex < Pins.Length;
        }

        #endregion

        #region Drawing

        public void DrawConnectorPanel(Graphics graphics, ref Rectangle rect)
        {
            graphics.FillRectangle(Brushes.Silver, rect);
        }

        #endregion

        #region "pdf printing"

        public void DrawPdfConnectorPanel(XGraphics xGraphics, ref XRect connRect)
        {
            xGraphics.DrawRectangle(XPens.DimGray, XBrushes.Silver, connRect);
        }

        /// <summary>
        /// The designator above the panel, the connector name and the board name under it.
        /// </summary>
        public void DrawPdfDescription(XGraphics xGraphics, XRect connRect)
        {
            var font = new XFont("Arial", 8);
            // For connRect.Y = 100 and Height 200, the bold designator fills the 12-high line from
            // 86 to 98, the connector name starts at 304 and the board name at 316.
            var lineRect = new XRect(connRect.X, connRect.Y - 14, connRect.Width, 12);
            xGraphics.DrawString(Designator, new XFont("Arial", 10, XFontStyleEx.Bold),
                XBrushes.Black, lineRect, XStringFormats.Center);
            lineRect.Y = connRect.Bottom + 4;
            xGraphics.DrawString(ConnectorName, font, XBrushes.Black, lineRect, XStringFormats.Center);
            lineRect.Y += 12;
            xGraphics.DrawString(BoardName, font, XBrushes.Black, lineRect, XStringFormats.Center);
        }

        /// <summary>
        /// The remark lines, left-aligned, with the last one at the bottom of rect.
        /// </summary>
        public void DrawPdfRemarks(XGraphics xGraphics, XRect rect)
        {
            const double lineHeight = 12;
            var font = new XFont("Arial", 9);
            // With two remarks and rect.Bottom 500, the lines start at 476 and 488, so the second
            // ends at 500. Remarks must not be null, and an empty array draws nothing.
            var lineRect = new XRect(rect.X, rect.Bottom - Remarks.Length * lineHeight, rect.Width, lineHeight);
            foreach (string remark in Remarks)
            {
                xGraphics.DrawString(remark, font, XBrushes.Black, lineRect, XStringFormats.CenterLeft);
                lineRect.Y += lineHeight;
            }
        }

        #endregion
    }
}
