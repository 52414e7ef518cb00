using System.Drawing;
using PdfSharp.Drawing;

namespace CYNOTEC.Controls.FendeLor
{
    /// <summary>
    /// One pin of a connector: its labels, its group bit, its state and how it is drawn.
    /// </summary>
    public interface IConnectorPin
    {
        string DisplayPinNr { get; set; }
        string PinName { get; set; }
        string PinDescription { get; set; }
        PinGroup Group { get; set; }
        int IndexInGroup { get; set; }

        /// <summary>True when the pin is high.</summary>
        bool Value { get; set; }

        Color ActiveColor { get; set; }
        Color InactiveColor { get; set; }
        Color ActiveFontColor { get; set; }
        Color InactiveFontColor { get; set; }

        Rectangle BoundsRect { get; }

        void SetLocation(int x, int y);
        void DrawPin(Graphics graphics);
        void DrawPdfPin(XGraphics xGraphics, XRect rect);
        void DrawPdfPinName(XGraphics xGraphics, XRect rect, int offset);
    }
}
