/*
 * Applies an XSLT stylesheet to an NUnit result XML file and writes the output to a third path.
 * Main requires exactly three arguments and calls Transform. It returns 0 on success and -1 on a
 * wrong argument count or any exception, after printing it.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;

namespace NunitToTaccParser
{
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 3) {
                Console.WriteLine("Ussage: >NunitToTaccParser [nunit output file] [xslt file] [tacc file]");

                return -1;
            }

            try {
                Transform(args[0], args[1], args[2]);
            } catch (Exception e) {
                Console.WriteLine(e);

                return -1;
            }

            return 0;
        }

        private static void Transform(string nunitFile, string xsltFile, string taccFile)
        {
            using var nunitReader = new XmlTextReader(nunitFile);
            // A null resolver stops the reader from fetching external DTDs or entities while it
            // parses.
            nunitReader.XmlResolver = null;
            using var xsltReader = new XmlTextReader(xsltFile);
            xsltReader.XmlResolver = null;

            XslCompiledTransform xsltCompiler = new XslCompiledTransform();
            xsltCompiler.Load(xsltReader);

            using (StreamWriter output = new StreamWriter(taccFile)) {
                xsltCompiler.Transform(new XPathDocument(nunitReader), null, output);
            }
        }
    }
}
