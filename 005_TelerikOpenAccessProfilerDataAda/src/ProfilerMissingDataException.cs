/*
 * Marks incomplete profiler data; ExceptionInformation labels it "Warning" without a type prefix,
 * and ToString returns the message plus a fixed explanation instead of the stack trace.
 */
namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    using System;

    internal class ProfilerMissingDataException : Exception
    {
        public ProfilerMissingDataException(string message)
            : base(message)
        {
        }

        public override string ToString()
        {
            return Message + "\r\n\r\nThe profiler was not able to download or load all data.\r\nThe missing data can be caused by to small event or metrics buffer,\r\na too long time window in the log downloader thread setting\r\nor by a too big download poll setting in the profiler.";
        }
    }
}
