/*
 * Works out how a strong-name key should be supplied for signing: as a key file name or as a key
 * container name, together with a delay-sign flag. For a .pfx file, the constructor derives
 * candidate container names from the file bytes and the current user's domain and name. It tries
 * Resolve2010 first and Resolve2008 second, and keeps the first name whose public key
 * StrongNameGetPublicKey can read through mscoree.dll. Any exception during resolution is stored
 * in Error, and the given file name is kept instead.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace Telerik.OpenAccess.Sdk.Addin
{
    [Serializable]
    internal class SigningInfo
    {
        /// <summary>
        /// Called with a zero key blob, so the key is looked up in the named container; a returned
        /// buffer must be released with StrongNameFreeBuffer.
        /// </summary>
        [DllImport("mscoree.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool StrongNameGetPublicKey(string wszKeyContainer, [In] IntPtr KeyBlob,
            [In] uint KeyBlobSize, out IntPtr PublicKeyBlob, out uint PublicKeyBlobSize);

        [DllImport("mscoree.dll", SetLastError = true)]
        internal static extern void StrongNameFreeBuffer(IntPtr KeyBlob);

        private readonly string keyFileName;
        private readonly string keyContainerName;
        private readonly bool delaySign;
        private readonly Exception exc;

        /// <summary>
        /// Initializes a new instance of the SigningInfo class.
        /// </summary>
        /// <param name="kfn"></param>
        /// <param name="delay"></param>
        public SigningInfo(string kfn, bool delay)
        {
            delaySign = delay;

            //Next code is added in order to resolve the strong name key file used in the assembly attribute file.
            string extension = System.IO.Path.GetExtension(kfn);
            // The extension comparison ignores case, so .PFX also takes the container path; a file
            // with any other extension is passed through as a file name.
            if (string.Compare(extension, ".pfx", true) != 0)
            {
                keyFileName = kfn;
                keyContainerName = null;
            }
            else
            {
                try
                {
                    string kcn = Resolve2010(kfn);
                    if (kcn == null)
                        kcn = Resolve2008(kfn);
                    // If neither resolver finds a readable container, both KeyFileName and
                    // KeyContainerName stay null.
                    if (kcn != null)
                    {
                        keyContainerName = kcn;
                        keyFileName = null;
                    }
                }
                catch (Exception z)
                {
                    // A failure such as an unreadable file falls back to the raw file name and
                    // keeps the exception for the caller.
                    exc = z;
                    keyContainerName = null;
                    keyFileName = kfn;
                }
            }            
        }

        public string KeyContainerName { get { return keyContainerName; } }
        public string KeyFileName { get { return keyFileName; } }
        public bool DelaySign { get { return delaySign; } }
        public Exception Error { get { return exc; } }

        static string Resolve2008(string kfn)
        {
            var kcn = "";
            using (var fs = System.IO.File.OpenRead(kfn))
            {
                // The user identity is lower-cased with the invariant culture and encoded as
                // UTF-16, so the name depends on who runs the code as well as on the key file.
                var fileid =Environment.UserDomainName + "\\" + Environment.UserName;
                var filehash = System.Text.Encoding.Unicode.GetBytes(fileid.ToLower(System.Globalization.CultureInfo.InvariantCulture));
                var hashlength = (int) fs.Length;
                var hash = new byte[hashlength + filehash.Length];
                fs.Read(hash, 0, hashlength);
                // The buffer holds the file bytes followed by the user bytes, and its MD5 digest
                // is written as 32 upper-case hex digits after the VS_KEY_ prefix.
                System.Array.Copy(filehash, 0, hash, hashlength, filehash.Length);
                var md5 = new MD5CryptoServiceProvider();
                var data = md5.ComputeHash(hash);
                var tmp = new System.Text.StringBuilder("VS_KEY_");
                foreach (var b in data)
                {
                    tmp.Append(b.ToString("X02",System.Globalization.CultureInfo.InvariantCulture));
                }

                kcn = tmp.ToString();
            }

            {
                {
                    //test key con name
                    IntPtr token;
                    uint size;
                    if (StrongNameGetPublicKey(kcn, IntPtr.Zero, 0, out token,
                                               out size) && (token != IntPtr.Zero))
                    {
                        StrongNameFreeBuffer(token);
                        // A name is accepted only if the runtime returns its public key with a
                        // size under this limit; otherwise null tells the caller to try the next
                        // scheme.
                        if (size < 100000)
                            return kcn;
                    }
                    return null;
                }
            }
        }

        static string Resolve2010(string kfn)
        {
            var len = 0;
            byte[] keyfile = null;
            using (System.IO.FileStream fs = System.IO.File.OpenRead(kfn))
            {
                len = (int)fs.Length;
                keyfile = new byte[len];
                fs.Read(keyfile, 0, len);
            }
            var fileid = Environment.UserDomainName + "\\" + Environment.UserName;
            var userbytes = System.Text.Encoding.Unicode.GetBytes(fileid.ToLower(System.Globalization.CultureInfo.InvariantCulture));
            // Each input is hashed separately, and the two 64-bit results are combined with XOR
            // and printed as 16 upper-case hex digits.
            var hashval = HashFromBlob(keyfile) ^ HashFromBlob(userbytes);
            string kcn = "VS_KEY_" + hashval.ToString("X016",System.Globalization.CultureInfo.InvariantCulture);

            {
                //test key con name
                IntPtr token;
                uint size;
                if (StrongNameGetPublicKey(kcn, IntPtr.Zero, 0, out token,
                                           out size) && (token != IntPtr.Zero))
                {
                    StrongNameFreeBuffer(token);
                    if (size < 100000)
                        return kcn;
                }
                return null;
            }
        }

        /// <summary>
        /// Folds the bytes into two 32-bit running values using uint arithmetic that wraps on
        /// overflow. It then packs s1 into the high 32 bits and s2 into the low 32 bits. An empty
        /// array returns the two seeds packed together.
        /// </summary>
        static ulong HashFromBlob(byte[] data)
        {
            var s1 = (uint)17339221;
            var s2 = (uint)19619429;
            var magic = (uint)10803503;
            foreach (var b in data)
            {
                var curr = (uint)(b ^ magic);
                magic *= 10803503;
                s1 += (curr ^ s2) * 15816943 + 17368321;
                s2 ^= (curr + s1) * 14984549 ^ 11746499;
            }
            var retv = ((ulong)s1) << 32;
            retv |= s2;
            return retv;

        }
    }

}
