/*
 * Makes an existing file writable before it is edited. If the file is under source control and not
 * yet checked out, it is checked out through the IDE's SourceControl object, and a failed checkout
 * throws CheckoutException. Otherwise a read-only attribute is removed. A file that does not exist
 * is left untouched.
 */
namespace Telerik.VS.Data.Design.CommonHelpers
{
    using System;
    using System.ComponentModel.Design;
    using System.Globalization;
    using System.IO;
    
    using EnvDTE;
    
    public static class TFSHelper
    {
        public static void CheckOutFile(_DTE vs, string filePath)
        {
            if (vs == null)
            {
                throw new ArgumentNullException("vs");
            }
            if (File.Exists(filePath))
            {
                if (vs.SourceControl.IsItemUnderSCC(filePath) && !vs.SourceControl.IsItemCheckedOut(filePath))
                {
                    bool isCheckedOut = vs.SourceControl.CheckOutItem(filePath);
                    
                    if (!isCheckedOut)
                    {
                        throw new CheckoutException(string.Format(CultureInfo.CurrentCulture, "The file {0} could not be added to the source control system.", filePath));
                    }
                }
                else if (IsReadOnly(filePath))
                {
                    ResetReadOnly(filePath);
                }
            }
        }

        private static bool IsReadOnly(string path)
        {
            return ((File.GetAttributes(path) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly);
        }

        private static void ResetReadOnly(string path)
        {
            // XOR toggles the flag; since this runs only when the flag is set, it clears it and
            // keeps the other attributes.
            File.SetAttributes(path, File.GetAttributes(path) ^ FileAttributes.ReadOnly);
        }
    }
}
