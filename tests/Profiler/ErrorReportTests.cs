using System;
using System.IO;
using Telerik.OpenAccess.ExceptionHandling;
using Xunit;

namespace Tests.Profiler
{
    public class ErrorReportTests
    {
        // What the error dialog's Save does with the report it was given: the report built for
        // the exception is written as XML to the chosen file.
        [Fact]
        public void TheErrorReportOfAnExceptionIsWrittenToAFileAndReadBack()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
            ErrorReport report = new BaseErrorReportBuilder().GetErrorReport(new InvalidOperationException("The model file is locked."));

            XmlPersistenceUtility.Serialize(file, report);

            string xml = File.ReadAllText(file);
            Assert.Contains("<ErrorReport", xml);
            Assert.Contains("The model file is locked.", xml);
            var read = (ErrorReport)XmlPersistenceUtility.Deserialize(file, typeof(ErrorReport));
            Assert.Equal(report.ApplicationInformation.ProductName, read.ApplicationInformation.ProductName);
        }
    }
}
