// Stands in for the connection string protection of the VS data designer extensibility
// (Microsoft.VisualStudio.Data.Services.DataProtection and the older Microsoft.VisualStudio.Data.DataProtection):
// connection strings travel encrypted for the current user.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Microsoft.VisualStudio.Data.Services
{
    public static class DataProtection
    {
        public static string EncryptString(string value)
        {
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(value), null, DataProtectionScope.CurrentUser));
        }

        public static string DecryptString(string value)
        {
            return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(value), null, DataProtectionScope.CurrentUser));
        }
    }
}

namespace Microsoft.VisualStudio.Data
{
    public static class DataProtection
    {
        public static string DecryptString(string value)
        {
            return Microsoft.VisualStudio.Data.Services.DataProtection.DecryptString(value);
        }
    }
}
