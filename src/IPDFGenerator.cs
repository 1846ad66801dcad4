/*
 * Declares the dual COM interface through which clients request HTML-to-PDF and HTML-to-PNG
 * conversions, each reached by its fixed dispatch ID.
 */
using System;
using System.Runtime.InteropServices;

namespace PDFGenerator
{
    [Guid("CEEE715D-AD1D-4614-B84C-611455D704EA")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface IPDFGenerator
    {
        [DispId(1)]
        string PrintHTMLStringToPDF(string HTMLString, string Dir, string OpenFile);
        [DispId(2)]
        string PrintHTMLStringToImage(string HTMLString, string Dir);
    }
}
