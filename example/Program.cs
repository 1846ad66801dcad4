using System;
using System.IO;
using PDFGenerator;

namespace Example
{
    /// <summary>
    /// Does what a COM client does: creates Launcher and calls it through IPDFGenerator.
    /// Usage: Example.exe page.html out.pdf out.png [Y]
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            IPDFGenerator generator = new Launcher();
            string html = File.ReadAllText(args[0]);
            Console.WriteLine(generator.PrintHTMLStringToPDF(html, args[1], args.Length > 3 ? args[3] : "N"));
            Console.WriteLine(generator.PrintHTMLStringToImage(html, args[2]));
        }
    }
}
