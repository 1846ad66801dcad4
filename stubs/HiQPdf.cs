// Stand-in for the HiQPdf library, which no package registry here serves; on Windows the real
// library takes its place. It holds only the members that Launcher uses and hands the HTML to
// Debian's wkhtmltopdf and wkhtmltoimage, which do the rendering. No serial number is valid for
// it, so every PDF and image it renders carries a line saying that it is an unlicensed copy.
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;

namespace HiQPdf
{
    public enum PdfPageSize { A4 }

    public enum PdfPageOrientation { Portrait }

    public enum PdfStandard { Pdf }

    public enum ConversionTriggerMode { Auto }

    public class PdfMargins
    {
        public readonly float Points;

        public PdfMargins(float points)
        {
            Points = points;
        }
    }

    public class PdfSecurity
    {
        public bool AllowPrinting { get; set; }
    }

    public class PdfDocumentControl
    {
        public PdfPageSize PageSize { get; set; }
        public PdfPageOrientation PageOrientation { get; set; }
        public PdfStandard PdfStandard { get; set; }
        public PdfMargins Margins { get; set; }
        public bool FontEmbedding { get; set; }
        public PdfSecurity Security { get; } = new PdfSecurity();
    }

    public class HtmlToPdf
    {
        public string SerialNumber { get; set; }
        public int BrowserWidth { get; set; }
        public int HtmlLoadedTimeout { get; set; }
        public ConversionTriggerMode TriggerMode { get; set; }
        public PdfDocumentControl Document { get; } = new PdfDocumentControl();

        public void ConvertHtmlToFile(string html, string baseUrl, string file)
        {
            string margin = Document.Margins.Points + "pt";
            byte[] pdf = Renderer.Run("wkhtmltopdf", string.Format("-s {0} -O {1} -T {2} -B {2} -L {2} -R {2}",
                Document.PageSize, Document.PageOrientation, margin), html, HtmlLoadedTimeout);
            File.WriteAllBytes(file, pdf);
        }
    }

    public class HtmlToImage
    {
        public string SerialNumber { get; set; }
        public bool TrimToBrowserWidth { get; set; }
        public int BrowserWidth { get; set; }
        public int HtmlLoadedTimeout { get; set; }
        public bool TransparentImage { get; set; }
        public ConversionTriggerMode TriggerMode { get; set; }

        public Image[] ConvertHtmlToImage(string html, string baseUrl)
        {
            byte[] png = Renderer.Run("wkhtmltoimage", "-f png --width " + BrowserWidth + (TransparentImage ? " --transparent" : ""),
                html, HtmlLoadedTimeout);
            return new Image[] { new Bitmap(new MemoryStream(png)) };
        }
    }

    internal static class Renderer
    {
        const string Unlicensed = "<div style=\"color:red\">HiQPdf stand-in: unlicensed evaluation copy</div>";

        // Pipes the HTML through the tool and returns what it writes, within timeoutSeconds.
        public static byte[] Run(string tool, string options, string html, int timeoutSeconds)
        {
            var info = new ProcessStartInfo(tool, "-q --encoding utf-8 " + options + " - -")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            using (Process process = Process.Start(info))
            {
                var output = new MemoryStream();
                var reading = process.StandardOutput.BaseStream.CopyToAsync(output);
                byte[] input = Encoding.UTF8.GetBytes(Unlicensed + html);
                process.StandardInput.BaseStream.Write(input, 0, input.Length);
                process.StandardInput.Close();
                if (!process.WaitForExit(timeoutSeconds * 1000))
                {
                    process.Kill();
                    throw new TimeoutException(tool + " did not finish within " + timeoutSeconds + " seconds.");
                }
                reading.Wait();
                if (output.Length == 0)
                    throw new InvalidOperationException(tool + " gave back nothing.");
                return output.ToArray();
            }
        }
    }
}
