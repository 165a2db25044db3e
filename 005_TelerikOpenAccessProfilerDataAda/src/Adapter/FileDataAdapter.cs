namespace Telerik.OpenAccess.ProfilerDataAdapter.Adapter
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization.Formatters.Binary;

    /// <summary>
    /// Reads the recorded items of every file with the given extension in a folder, files in
    /// name order, each file a sequence of serialized items. Done once all are read.
    /// </summary>
    internal class FileDataAdapter<T> : DataAdapter<T>
    {
        private readonly DirectoryInfo directory;
        private readonly string extension;
        private readonly Action<bool> setRunning;

        public FileDataAdapter(DirectoryInfo directory, string extension, Action<bool> setRunning, ILogDataConfiguration configuration, ProfilerInformation information)
            : base(configuration, information)
        {
            this.directory = directory;
            this.extension = extension;
            this.setRunning = setRunning;
        }

        private FileInfo[] GetFiles()
        {
            return this.directory.GetFiles("*" + this.extension).OrderBy(f => f.Name, StringComparer.Ordinal).ToArray();
        }

        public override void Start()
        {
            Done = false;
            base.Start();
        }

        protected override void Run()
        {
            this.setRunning(true);
            try
            {
                var formatter = new BinaryFormatter();
                foreach (FileInfo file in GetFiles())
                {
                    using (FileStream stream = file.OpenRead())
                    {
                        while (!Done && stream.Position < stream.Length)
                        {
                            Queue.Enqueue((T)formatter.Deserialize(stream));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.information.Exceptions.Enqueue(new ExceptionInformation(ex));
            }
            finally
            {
                Done = true;
                this.setRunning(false);
            }
        }

        /// <summary>
        /// Writes all files read into one file named <paramref name="filename"/> plus the extension.
        /// </summary>
        public override void SaveTempFilesTo(string filename)
        {
            // The files are listed before the target is created, so saving into the folder that
            // was read does not read the target itself.
            FileInfo[] files = GetFiles();
            using (FileStream target = File.Create(filename + this.extension))
            {
                foreach (FileInfo file in files)
                {
                    using (FileStream source = file.OpenRead())
                    {
                        source.CopyTo(target);
                    }
                }
            }
        }
    }
}
