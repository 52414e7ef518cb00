using System.Drawing;
using PdfCommon = PdfSharp.Drawing;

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
        void DrawPdfPin(PdfCommon.XGraphics xGraphics, PdfCommon.XRect rect);
        void DrawPdfPinName(PdfCommon.XGraphics xGraphics, PdfCommon.XRect rect, int offset);
    }
}
