using System.Drawing;
using PdfSharp.Drawing;

namespace CYNOTEC.Controls.FendeLor
{
    /// <summary>
    /// The connector surface that a connector control offers to its host.
    /// </summary>
    public interface IConnector
    {
        string BoardName { get; set; }
        string ConnectorName { get; set; }
        string Designator { get; set; }
        string[] Remarks { get; set; }
        PinGroupCollection PinGroups { get; }
        IConnectorPin[] Pins { get; }

        void SetPinName(int pinIndex, string pinName);
        void AssignPin(int pinIndex, string displayPinNr, string pinName, string pinDescription,
            PinGroup group, int indexInGroup);
        void AssignPin(int pinIndex, string displayPinNr, string pinName, PinGroup group, int indexInGroup);
        void SetPinsValue(int pinValue);
        void SetPinDescription(int pinIndex, string pinDescription);
        void SetPinColors(int pinIndex, Color activeColor, Color inactiveColor);
        void SetPinFontColors(int pinIndex, Color activeColor, Color inactiveColor);
        void SetPort(int port, int value);
    }

    /// <summary>
    /// A connector that prints itself into a PDF page.
    /// </summary>
    public interface IPdfConnector
    {
        void DrawPdfConnector(XGraphics xGraphics, XRect rect);
    }
}
