using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Mivolix.Mail
{
    /// <summary>
    /// Extended MAPI client.
    /// </summary>
    public partial class ExtendedMapiClient : IDisposable
    {
        /// <summary>
        /// Enumerates profile names.
        /// </summary>
        /// <returns>profiel names.</returns>
        public static string[] EnumProfileNames()
        {
            RegistryKey nRegKey = null;

            ArgumentException ArgEx = null;
            // Each subkey name under this per-user key is returned as one profile name.
            string regString1 = "Software\\Microsoft\\Windows NT\\CurrentVersion\\Windows Messaging Subsystem\\Profiles";
            string[] profiels;

            try
            {
                nRegKey = Registry.CurrentUser.OpenSubKey(regString1);
                if (nRegKey == null)
                {
                    // A missing key means no profiles can be listed, so this throws rather than
                    // returning an empty array.
                    throw new NotSupportedException("Cannot enumerates profiles");
                }
                else
                {
                    // An existing key with no subkeys gives an empty array.
                    profiels = nRegKey.GetSubKeyNames();
                }
            }
            catch (ArgumentException ArgEx2)
            {
                // An ArgumentException from the registry is rethrown as NotSupportedException,
                // with the original as its inner exception.
                ArgEx = ArgEx2;
                throw new NotSupportedException("Cannot enumerates profiles", ArgEx);
            }
            finally
            {
                if (nRegKey != null)
                {
                    // The key is closed on every path, including after the throws above.
                    nRegKey.Close();
                }
            }
            return profiels;
        }

        /// <summary>
        /// Shows the MAPI address book.
        /// </summary>
        public static void OpenAddrBook()
        {
            int newRecipCount;
            IntPtr newRecips;
            int error = Module1.MAPIAddress(IntPtr.Zero, IntPtr.Zero, null, 0, null, 0, IntPtr.Zero,
                Module1.MAPI_LOGON_UI, 0, out newRecipCount, out newRecips);
            if (newRecips != IntPtr.Zero)
            {
                Module1.MAPIFreeBuffer(newRecips);
            }
            Module1.ThrowOnError("MAPIAddress", error);
        }

        private IntPtr m_lpMAPISession;

        /// <summary>
        /// Releases the MAPI session object, if one is held.
        /// </summary>
        private void ReleaseSession()
        {
            if (m_lpMAPISession != IntPtr.Zero)
            {
                Marshal.Release(m_lpMAPISession);
                m_lpMAPISession = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Clean up the .NET IDisposable interface.
        /// </summary>
        /// <param name="isDisposing">if set to <c>true</c> [is disposing].</param>
        protected virtual void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                // Only the managed Dispose path releases the session; a call with false only
                // suppresses finalization.
                ReleaseSession();
            }
            else
            {
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Clean up the .NET IDisposable interface.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
