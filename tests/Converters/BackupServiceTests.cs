/*
 * Checks that BackupService copies a mapped file to its backup path, and that RestoreFile writes
 * that copy back over a later change while the backup stays unchanged.
 */
using System.Collections.Generic;
using System.IO;
using Telerik.OpenAccess.Converters.Common;
using Xunit;

namespace Tests.Converters
{
    public class BackupServiceTests
    {
        [Fact]
        public void BackupFileThenRestoreFileBringsBackTheOriginalText()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(dir, "backup"));
            string file = Path.Combine(dir, "Model.dbml");
            File.WriteAllText(file, "original");
            BackupService service = new BackupService(new List<string>());
            // The backup path is registered for the file before BackupFile runs, and the backup
            // folder already exists at that point.
            service.AddMapping(file, Path.Combine(dir, "backup", "Model.dbml"));

            service.BackupFile(file);
            File.WriteAllText(file, "changed by a failed conversion");
            service.RestoreFile(file);

            Assert.Equal("original", File.ReadAllText(file));
            Assert.Equal("original", File.ReadAllText(Path.Combine(dir, "backup", "Model.dbml")));
        }
    }
}
