/*
 * Exposes HTML conversion to COM clients. Each call builds a fresh HiQPdf converter, renders the
 * given HTML string, writes the result to the path in Dir, and reports the outcome as a message
 * string instead of throwing. A conversion failure returns at once with its message. A later
 * failure in opening or saving replaces the success message. No state is kept between calls.
 */
using System;
using System.Runtime.InteropServices;

namespace PDFGenerator
{
    /// <summary>
    /// ClassInterfaceType.None makes COM clients see only IPDFGenerator, registered as the default
    /// interface under this ProgId.
    /// </summary>
    [Guid("F74C438B-B429-458B-8771-C9EBCC917B6C")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("TSOFTPDFGenerator.Launcher1")]
    [ComDefaultInterface(typeof(IPDFGenerator))]
    [ComVisible(true)]
    public class Launcher : IPDFGenerator
    {
        public string PrintHTMLStringToPDF(string HTMLString, string Dir, string OpenFile)
        {
            string result = "";

            // create the HTML to PDF converter
            HiQPdf.HtmlToPdf htmlToPdfConverter = new HiQPdf.HtmlToPdf();

            // set the license key
            htmlToPdfConverter.SerialNumber = "YOUR_HIQPDF_SERIAL_NUMBER";

            // The HTML is laid out in a 710-pixel-wide virtual browser and given a load timeout of
            // 120.
            htmlToPdfConverter.BrowserWidth = 710;
            htmlToPdfConverter.HtmlLoadedTimeout = 120;

            htmlToPdfConverter.Document.PageSize = HiQPdf.PdfPageSize.A4;
            htmlToPdfConverter.Document.PageOrientation = HiQPdf.PdfPageOrientation.Portrait;
            htmlToPdfConverter.Document.PdfStandard = HiQPdf.PdfStandard.Pdf;

            // Sets one uniform margin for all four sides, and embeds fonts so the text renders the
            // same where they are not installed.
            htmlToPdfConverter.Document.Margins = new HiQPdf.PdfMargins(20.0f);
            htmlToPdfConverter.Document.FontEmbedding = true;

            // Auto mode starts the conversion on its own once loading ends, without waiting for a
            // trigger from the page.
            htmlToPdfConverter.TriggerMode = HiQPdf.ConversionTriggerMode.Auto;

            htmlToPdfConverter.Document.Security.AllowPrinting = true;

            // file to save to
            string outPdfFile = Dir;
            // The success message is set first, and later steps overwrite it only on failure. Dir
            // is used as the full output file path, not as a folder.
            result = "PDF File Generated To Directory : " + outPdfFile;

            try
            {
                // A null base URL leaves relative links in the HTML with no base to resolve
                // against.
                htmlToPdfConverter.ConvertHtmlToFile(HTMLString, null, outPdfFile);
            }
            catch (Exception ex)
            {
                result = string.Format("Conversion failed. {0}", ex.Message);
                // Returning here means the viewer is never started for a file that was not
                // written.
                return result;
            }

            // Only an exact, case-sensitive "Y" opens the file; a null OpenFile opens nothing.
            if ("Y".Equals(OpenFile))
            {
                // open pdf in a viewer
                try
                {
                    // On a file path, Process.Start opens the PDF in whatever application the
                    // shell associates with it.
                    System.Diagnostics.Process.Start(outPdfFile);
                }
                catch (Exception ex)
                {
                    // The PDF is already written at this point, so only the message changes.
                    result = string.Format("Conversion succeeded but cannot open '{0}'. {1}", outPdfFile, ex.Message);
                }
            }
            return result;
        }

        public string PrintHTMLStringToImage(string HTMLString, string Dir)
        {
            string result = "";

            // create the HTML to image converter
            HiQPdf.HtmlToImage htmlToImageConverter = new HiQPdf.HtmlToImage();

            // set the license key
            htmlToImageConverter.SerialNumber = "YOUR_HIQPDF_SERIAL_NUMBER";

            htmlToImageConverter.TrimToBrowserWidth = false;


            // The width is kept at 740 pixels rather than trimmed, and the background is
            // transparent.
            htmlToImageConverter.BrowserWidth = 740;
            htmlToImageConverter.HtmlLoadedTimeout = 120;
            htmlToImageConverter.TransparentImage = true;

            htmlToImageConverter.TriggerMode = HiQPdf.ConversionTriggerMode.Auto;

            // convert to image object 
            System.Drawing.Image savedImage = null;
            string outImageFile = Dir;
            result = "PDF File Generated To Directory : " + outImageFile;
           
            try
            {
                // Only the first image in the returned array is kept, and any further ones are
                // ignored.
                savedImage = htmlToImageConverter.ConvertHtmlToImage(HTMLString, "")[0];
            }
            catch (Exception ex)
            {
                result = string.Format("Conversion failed. {0}", ex.Message);
                return result;
            }

            // save image to file
            try
            {
                // PNG keeps the transparency requested above.
                savedImage.Save(outImageFile, System.Drawing.Imaging.ImageFormat.Png);
            }
            catch (Exception ex)
            {
                result = string.Format("Conversion succeeded but cannot save image to file '{0}'. {1}", outImageFile, ex.Message);
            }
            finally
            {
                // Runs whether or not saving succeeded, so the image's resources are always
                // released.
                savedImage.Dispose();
            }

            return result;
        }

    }
}
