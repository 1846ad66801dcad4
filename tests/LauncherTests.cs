/*
 * Tests Launcher through IPDFGenerator, checking both the status string each call returns and the
 * file it writes. xUnit creates a new class instance per test, so each test gets its own
 * GUID-named temporary folder. The failure cases aim at a "missing" subfolder that is never
 * created, so saving must fail.
 */
using System;
using System.Drawing;
using System.IO;
using PDFGenerator;
using Xunit;

namespace PDFGenerator.Tests
{
    public class LauncherTests
    {
        /// <summary>
        /// Holds non-ASCII characters and a table, so each conversion gets more than plain ASCII
        /// text.
        /// </summary>
        const string Html = "<h1>Größe 17,50 €</h1><table><tr><td>1</td></tr></table>";

        readonly IPDFGenerator generator = new Launcher();
        readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        [Fact]
        public void PdfIsWrittenAndNullOpenFileOpensNothing()
        {
            string file = Path.Combine(folder, "out.pdf");
            // Success returns this exact message with the full path, and a null open flag must not
            // throw.
            Assert.Equal("PDF File Generated To Directory : " + file, generator.PrintHTMLStringToPDF(Html, file, null));
            Assert.StartsWith("%PDF", File.ReadAllText(file));
        }

        [Fact]
        public void PngIsWrittenAtBrowserWidth()
        {
            string file = Path.Combine(folder, "out.png");
            Assert.Equal("PDF File Generated To Directory : " + file, generator.PrintHTMLStringToImage(Html, file));
            using (Image image = Image.FromFile(file))
                Assert.Equal(740, image.Width);
        }

        [Fact]
        public void FailedPdfConversionIsReportedEvenWhenAskedToOpen()
        {
            string file = Path.Combine(folder, "missing", "out.pdf");
            Assert.StartsWith("Conversion failed. ", generator.PrintHTMLStringToPDF(Html, file, "Y"));
        }

        [Fact]
        public void UnsavableImageIsReported()
        {
            string file = Path.Combine(folder, "missing", "out.png");
            Assert.StartsWith("Conversion succeeded but cannot save image to file '" + file + "'. ", generator.PrintHTMLStringToImage(Html, file));
        }
    }
}
