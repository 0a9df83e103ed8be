/*
 * Checks the printed text of Matrix and Vector. Printed captures Console output in a StringWriter.
 * The matrix test switches the current culture to de-DE to show that number formatting does not
 * follow it.
 */
using System;
using System.Globalization;
using System.IO;
using NumericalData;
using Xunit;

namespace NumericalData.Tests
{
    public class TextTests
    {
        private static string Printed(Action print)
        {
            // Console.Out is restored in finally, so a failing print cannot leave later tests
            // writing into this writer.
            var saved = Console.Out;
            var writer = new StringWriter();
            Console.SetOut(writer);
            try
            {
                print();
            }
            finally
            {
                Console.SetOut(saved);
            }
            return writer.ToString();
        }

        [Fact]
        public void MatrixPrintsWithSixDecimalsInInvariantCulture()
        {
            var m = new Matrix(new[] { new double[] { 1, -2.5 }, new double[] { 0.125, 3 } });
            // Each element has six decimals and a trailing ';'. The final "" makes the text end
            // with a newline.
            var expected = string.Join(Environment.NewLine,
                "  [|",
                "    [|   1.000000;   -2.500000;|]",
                "    [|   0.125000;   3.000000;|]",
                "  |]",
                "");
            var culture = CultureInfo.CurrentCulture;
            // de-DE writes a comma as the decimal separator, so "1,000000" would appear if
            // formatting followed the current culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(expected, m.SPrint());
                Assert.Equal(expected, Printed(m.Print));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void VectorPrintsItsTextOnALine()
        {
            // Vector elements print without fixed decimals, and Print adds a newline after the
            // text.
            Assert.Equal("  [| 1; -2; |]" + Environment.NewLine, Printed(new Vector(new double[] { 1, -2 }).Print));
        }
    }
}
