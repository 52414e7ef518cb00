/*
 * Tests FendeLor through its public members. They check pin positions and colours read from a
 * DrawToBitmap render, labels and groups set through the connector, and pin states set from bit
 * values and ports. They also check pdf text positions read back with the external pdftotext tool,
 * and the toolbox registration text written into PkgdefRegistrationContext. The tests count with
 * 25 pins and an 80x340 control. The port test shows a real form and pumps its messages, and the
 * pdf test needs pdftotext on the path.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using Stubs;
using Xunit;

namespace CYNOTEC.Controls.FendeLor.Tests
{
    public class FendeLorTests
    {
        /// <summary>The 80x340 size that FendeLor's comments count with, whatever font size the
        /// machine scales it by.</summary>
        private static FendeLor NewConnector()
        {
            // MinimumSize is cleared first because a Windows Forms control raises any smaller Size
            // to its MinimumSize.
            var connector = new FendeLor { MinimumSize = Size.Empty };
            connector.Size = new Size(80, 340);
            return connector;
        }

        private static Bitmap Draw(FendeLor connector)
        {
            var bitmap = new Bitmap(connector.Width, connector.Height);
            connector.DrawToBitmap(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
            return bitmap;
        }

        /// <summary>The fill near the top of the pin, clear of its number.</summary>
        private static int FillAt(Bitmap bitmap, IConnectorPin pin)
        {
            // For a 12 px pin, x + 6 is the middle column and y + 1 lies just inside the top of
            // the circle, above the centred number.
            return bitmap.GetPixel(pin.BoundsRect.X + 6, pin.BoundsRect.Y + 1).ToArgb();
        }

        private static int[] HighPins(FendeLor connector)
        {
            return Enumerable.Range(0, 25).Where(i => connector.Pins[i].Value).ToArray();
        }

        [Fact]
        public void DefaultConnectorDrawsItsPinsInTwoColumns()
        {
            var connector = NewConnector();
            Bitmap bitmap = Draw(connector);
            for (int i = 0; i < 25; i++)
            {
                // Pin area (8, 34, 62, 272): rows 19 px apart, the left column half a row lower.
                Point expected = i < 12 ? new Point(21, 55 + 19 * i) : new Point(45, 46 + 19 * (i - 12));
                // Pin 11 sits at (21, 264) and pin 24 at (45, 274): pins 0 to 11 make the left
                // column and pins 12 to 24 the right one.
                Assert.Equal(expected, connector.Pins[i].BoundsRect.Location);
                // No state was set, so every pin is low and filled with the default inactive
                // colour.
                Assert.Equal(Color.DarkGray.ToArgb(), FillAt(bitmap, connector.Pins[i]));
            }
        }

        [Fact]
        public void LabelsAndColoursReachThePins()
        {
            var connector = NewConnector();
            var port = new PinGroup("Port A");
            connector.SetPinName(3, "GND");
            connector.SetPinDescription(3, "ground");
            connector.AssignPin(4, "5a", "TX", "transmit", port, 2);
            connector.AssignPin(5, "6a", "RX", port, 1);
            connector.SetPinColors(4, Color.Lime, Color.Blue);
            connector.SetPinFontColors(4, Color.Black, Color.Yellow);

            IConnectorPin pin = connector.Pins[4];
            Assert.Equal(("GND", "ground"), (connector.Pins[3].PinName, connector.Pins[3].PinDescription));
            Assert.Equal(("5a", "TX", "transmit", port, 2), (pin.DisplayPinNr, pin.PinName, pin.PinDescription, pin.Group, pin.IndexInGroup));
            Assert.Equal((Color.Lime, Color.Black), (pin.ActiveColor, pin.ActiveFontColor));
            // Two pins share one group object, so it is registered only once.
            Assert.Same(port, Assert.Single(connector.PinGroups));

            Bitmap bitmap = Draw(connector);
            // Pin 4 is low, so its fill is the inactive colour Blue and its number uses the
            // inactive font colour Yellow.
            Assert.Equal(Color.Blue.ToArgb(), FillAt(bitmap, pin));
            // The yellow number, blended into the blue fill, leans to yellow where it is drawn.
            Rectangle r = pin.BoundsRect;
            // Pure blue has no red or green, so any pixel in the inner 8x8 square with R and G
            // above B shows the number's colour.
            Assert.Contains(from x in Enumerable.Range(r.X + 2, 8) from y in Enumerable.Range(r.Y + 2, 8) select bitmap.GetPixel(x, y),
                c => c.R > c.B && c.G > c.B);
        }

        [Fact]
        public void PinIndexesOutsideTheConnectorAreIgnored()
        {
            var connector = NewConnector();
            foreach (int i in new[] { -1, 25 })
            {
                connector.SetPinName(i, "x");
                connector.AssignPin(i, "x", "x", "x", new PinGroup("x"), 0);
                connector.AssignPin(i, "x", "x", new PinGroup("x"), 0);
                connector.SetPinDescription(i, "x");
                connector.SetPinColors(i, Color.Lime, Color.Lime);
                connector.SetPinFontColors(i, Color.Lime, Color.Lime);
            }
            // The new groups are never registered, because each call with an index of -1 or 25
            // changes nothing.
            Assert.Empty(connector.PinGroups);
            Assert.DoesNotContain(connector.Pins, p => p.PinName == "x" || p.InactiveColor == Color.Lime);
        }

        [Fact]
        public void SetPinsValueGivesEachPinItsBit()
        {
            var connector = NewConnector();
            // Setting -1 first makes every pin high, so the next call must also clear the pins
            // whose bit is 0.
            connector.SetPinsValue(-1);
            connector.SetPinsValue(5);

            Assert.Equal(new[] { 0, 2 }, HighPins(connector));
            Bitmap bitmap = Draw(connector);
            Assert.Equal(Color.Red.ToArgb(), FillAt(bitmap, connector.Pins[2]));
            Assert.Equal(Color.DarkGray.ToArgb(), FillAt(bitmap, connector.Pins[1]));
        }

        [Fact]
        public void SetPortSetsTheGroupsPinsFromTheirBitsAndRepaints()
        {
            var connector = NewConnector();
            // Port B is assigned first and becomes port 0, so Port A, on pins 10 to 12, is port 1.
            connector.AssignPin(0, "1", "B0", new PinGroup("Port B"), 0);
            var portA = new PinGroup("Port A");
            for (int bit = 0; bit < 3; bit++)
                connector.AssignPin(10 + bit, "", "A" + bit, portA, bit);
            connector.SetPinsValue(1 << 11 | 1 << 20);
            var form = new Form();
            form.Controls.Add(connector);
            form.Show();
            Application.DoEvents();
            int paints = 0;
            // The handler is added after the first paint has been pumped out, so it counts only
            // the repaints that SetPort causes.
            connector.Paint += (s, e) => paints++;

            connector.SetPort(1, 0b101);
            Application.DoEvents();
            form.Close();

            // 0b101 raises pin 10 (bit 0) and pin 12 (bit 2) and lowers pin 11 (bit 1). Pin 20
            // lies outside the group and keeps its state, and pin 0 of Port B stays low.
            Assert.Equal(new[] { 10, 12, 20 }, HighPins(connector));
            Assert.True(paints > 0);
            Bitmap bitmap = Draw(connector);
            Assert.Equal(Color.DarkGray.ToArgb(), FillAt(bitmap, connector.Pins[11]));
            Assert.Equal(Color.Red.ToArgb(), FillAt(bitmap, connector.Pins[12]));
        }

        [Fact]
        public void SetPortWithoutGroupIsIgnored()
        {
            var connector = NewConnector();
            connector.AssignPin(0, "1", "A0", new PinGroup("Port A"), 0);
            connector.SetPinsValue(2);
            // Only port 0 exists, so port 1 and port -1 change nothing, and pin 1, set by value 2,
            // stays the only high pin.
            connector.SetPort(1, -1);
            connector.SetPort(-1, -1);
            Assert.Equal(new[] { 1 }, HighPins(connector));
        }

        [Fact]
        public void PdfPrintsTheTextsBesideThePanel()
        {
            GlobalFontSettings.FallbackFontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
            var connector = NewConnector();
            connector.Designator = "X7";
            connector.BoardName = "Relayboard";
            connector.Remarks = new[] { "FirstRemark", "SecondRemark" };
            connector.SetPinName(0, "LeftName");
            connector.SetPinDescription(0, "LeftDescription");
            connector.SetPinName(12, "RightName");
            var document = new PdfDocument();
            using (XGraphics xGraphics = XGraphics.FromPdfPage(document.AddPage()))
                connector.DrawPdfConnector(xGraphics, new XRect(0, 0, xGraphics.PageSize.Width, xGraphics.PageSize.Height));
            string path = Path.GetTempFileName();
            document.Save(path);

            // Each word with its box: <word xMin=".." yMin=".." xMax=".." yMax="..">text</word>
            var process = Process.Start(new ProcessStartInfo("pdftotext", "-bbox " + path + " -") { RedirectStandardOutput = true, UseShellExecute = false });
            string text = process.StandardOutput.ReadToEnd();
            // Reads the given attribute of the first word element whose text is exactly that word.
            Func<string, string, double> edge = (word, side) => double.Parse(
                Regex.Match(text, side + "=\"([0-9.]+)\"[^>]*>" + word + "<").Groups[1].Value, CultureInfo.InvariantCulture);

            foreach (string word in new[] { "X7", "Relayboard", "connector", "LeftDescription" })
                Assert.Contains(">" + word + "<", text);
            // The panel is 100 wide in the middle of the page; the names end 20 outside it.
            double panelLeft = (document.Pages[0].Width.Point - 100) / 2;
            // Pin 0 is in the left column and pin 12 in the right one; each edge may differ by up
            // to 1 point.
            Assert.Equal(panelLeft - 20, edge("LeftName", "xMax"), 1.0);
            Assert.Equal(panelLeft + 120, edge("RightName", "xMin"), 1.0);
            // pdftotext counts y downwards, so the first remark must end above where the second
            // begins.
            Assert.True(edge("FirstRemark", "yMax") < edge("SecondRemark", "yMin"));
        }

        [Fact]
        public void ToolboxAttributeRegistersAndUnregistersTheControl()
        {
            var attribute = (ProvideToolboxControlAttribute) Attribute.GetCustomAttribute(typeof(FendeLor), typeof(ProvideToolboxControlAttribute));
            var context = new PkgdefRegistrationContext(typeof(FendeLor), "/opt/FendeLor.dll");

            attribute.Register(context);
            // The expected text means the attribute on FendeLor names the tab CYNOTEC and passes
            // false for WPF controls; the tab name is stored as the default value, written @.
            Assert.Equal("[ToolboxControlsInstaller\\" + typeof(FendeLor).Assembly.FullName + "]\n" +
                "@=\"CYNOTEC\"\n\"Codebase\"=\"/opt/FendeLor.dll\"\n\"WPFControls\"=\"0\"\n", context.Pkgdef);

            attribute.Unregister(context);
            // Unregister removes the one key that Register created, leaving no text.
            Assert.Equal(string.Empty, context.Pkgdef);
        }
    }
}
