/*
 * Checks that a .dbml holding elements that are never closed makes BuildConversionSettings throw a
 * ConversionException, and that the exception's message says it cannot deserialize the file.
 */
using System.Collections.Generic;
using System.IO;
using Telerik.OpenAccess.Converters.Common;
using Telerik.OpenAccess.L2SConverter.Engine;
using Xunit;

namespace Tests.Converters
{
    public class ConversionSettingsTests
    {
        [Fact]
        public void MalformedDbmlIsReportedAsConversionError()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".dbml");
            // The Table element is never closed, so the file is not well-formed XML.
            File.WriteAllText(file, "<Database Name=\"Shop\"><Table>");

            var error = Assert.Throws<ConversionException>(() => new ConversionSettingsBuilder().BuildConversionSettings(new List<string>(), "Shop.Model", typeof(ConversionSettingsTests).Assembly.Location, file, "C#"));

            Assert.Contains("Cannot deserialize", error.Message);
        }
    }
}
