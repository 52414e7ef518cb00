/*
 * Builds one FendeLor with three Port A pins, a named ground pin and set pin states. With a path
 * as the first argument it prints the connector into a new pdf page and saves it there; with no
 * argument it shows the connector on a 200x380 form. Both outputs show the same pins and states,
 * because the connector is set up before the branch.
 */
using System;
using System.Windows.Forms;
using CYNOTEC.Controls.FendeLor;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace Example
{
    /// <summary>
    /// Shows a FendeLor on a form, or with a file path as argument prints it into that pdf.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            var connector = new FendeLor { Designator = "X3", BoardName = "IO board", Remarks = new[] { "Port A: outputs" } };
            var portA = new PinGroup("Port A");
            connector.AssignPin(0, "1", "OUT0", "relay 1", portA, 0);
            connector.AssignPin(1, "2", "OUT1", "relay 2", portA, 1);
            connector.AssignPin(2, "3", "OUT2", portA, 2);
            connector.SetPinName(12, "GND");
            // 1 << 12 is 4096, with only bit 12 set. SetPort comes after this call because
            // SetPinsValue writes the state of every pin.
            connector.SetPinsValue(1 << 12);
            connector.SetPort(0, 0b101);

            if (args.Length > 0)
            {
                // Gives PDFsharp a font to fall back on when the Arial text it draws cannot be
                // resolved on the machine.
                GlobalFontSettings.FallbackFontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
                var document = new PdfDocument();
                PdfPage page = document.AddPage();
                using (XGraphics xGraphics = XGraphics.FromPdfPage(page))
                {
                    // The rectangle leaves a 20 point margin on every side of the page.
                    connector.DrawPdfConnector(xGraphics, new XRect(20, 20, xGraphics.PageSize.Width - 40, xGraphics.PageSize.Height - 40));
                }
                document.Save(args[0]);
                return;
            }

            var form = new Form { Text = "FendeLor", ClientSize = new System.Drawing.Size(200, 380) };
            connector.Location = new System.Drawing.Point(50, 15);
            form.Controls.Add(connector);
            Application.Run(form);
        }
    }
}
