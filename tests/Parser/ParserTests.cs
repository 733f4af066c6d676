/*
 * Tests a command-line program by loading its assembly by name and invoking its non-public static
 * Main through reflection, checking the returned exit code, written files and console text. Temp
 * writes each input under the temp directory with a "parser-" prefix, and the two tests cover a
 * successful XSLT conversion and three failing calls that return -1.
 */
using System;
using System.IO;
using System.Reflection;
using NUnit.Framework;

namespace PRIRETIA.ACE.Tests
{
    [TestFixture]
    public class ParserTests
    {
        static int RunParser(params string[] args)
        {
            // The flags find Main only if it is static and non-public; if no match exists, main is
            // null and Invoke throws.
            MethodInfo main = Assembly.Load("NunitToTaccParser").GetType("NunitToTaccParser.Program")
                .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            // Main takes one string array, so args is wrapped as the single element of the
            // argument array, and the result is cast to int.
            return (int)main.Invoke(null, new object[] { args });
        }

        static string Temp(string name, string text)
        {
            // Fixed names mean repeated runs overwrite the same files.
            string path = Path.Combine(Path.GetTempPath(), "parser-" + name);
            File.WriteAllText(path, text);
            return path;
        }

        [Test]
        public void TransformsNunitResultsIntoTaccFile()
        {
            string results = Temp("results.xml", "<test-results><test-case name=\"A.B\" result=\"Success\"/>"
                                               + "<test-case name=\"A.C\" result=\"Failure\"/></test-results>");
            // The stylesheet prints name=result; for each test-case, so two cases give the string
            // checked below.
            string xslt = Temp("tacc.xslt", "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\">"
                                          + "<xsl:output method=\"text\"/><xsl:template match=\"/\"><xsl:for-each select=\"//test-case\">"
                                          + "<xsl:value-of select=\"@name\"/>=<xsl:value-of select=\"@result\"/>;</xsl:for-each></xsl:template></xsl:stylesheet>");
            string tacc = Path.Combine(Path.GetTempPath(), "parser-results.tacc");

            Assert.AreEqual(0, RunParser(results, xslt, tacc));
            Assert.AreEqual("A.B=Success;A.C=Failure;", File.ReadAllText(tacc));
        }

        [Test]
        public void WrongArgumentsOrInputFailWithMinusOne()
        {
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            // Console output is captured here and restored in finally, even when an assertion
            // fails.
            Console.SetOut(output);
            try
            {
                // Two arguments instead of three.
                Assert.AreEqual(-1, RunParser("only", "two"));
                StringAssert.Contains("Ussage", output.ToString());

                string xslt = Temp("empty.xslt", "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\"/>");
                // The test never creates this file.
                Assert.AreEqual(-1, RunParser(Path.Combine(Path.GetTempPath(), "parser-missing.xml"), xslt, Path.GetTempFileName()));
                // The writer keeps all earlier output, so each check searches the whole log.
                StringAssert.Contains("FileNotFoundException", output.ToString());

                // An unclosed root element.
                Assert.AreEqual(-1, RunParser(Temp("bad.xml", "<test-results>"), xslt, Path.GetTempFileName()));
                StringAssert.Contains("XmlException", output.ToString());
            }
            finally
            {
                Console.SetOut(console);
            }
        }
    }
}
