/*
 * Reads the current user's messaging profile names from the registry, shows the Simple MAPI
 * address book dialog, and holds a session pointer that is released on disposal. Profile lookup
 * takes the subkey names under the per-user profiles key. It reports a missing key or an
 * ArgumentException as NotSupportedException and closes the key on every path. The address book
 * call frees any recipient buffer it got back before it checks the error code. Dispose(true)
 * releases the session pointer and then zeroes it.
 */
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
        /// <returns>profile names.</returns>
        public static string[] EnumProfileNames()
        {
            RegistryKey profilesKey = null;

            string profilesKeyPath = "Software\\Microsoft\\Windows NT\\CurrentVersion\\Windows Messaging Subsystem\\Profiles";
            string[] profileNames;

            try
            {
                profilesKey = Registry.CurrentUser.OpenSubKey(profilesKeyPath);
                // A null key means the profiles key is absent for this user. That case throws
                // instead of returning an empty array.
                if (profilesKey == null)
                {
                    throw new NotSupportedException("Cannot enumerates profiles");
                }
                else
                {
                    profileNames = profilesKey.GetSubKeyNames();
                }
            }
            catch (ArgumentException ex)
            {
                throw new NotSupportedException("Cannot enumerates profiles", ex);
            }
            finally
            {
                // Runs after the success path and after both throw paths, so the opened key is
                // closed in every case.
                if (profilesKey != null)
                {
                    profilesKey.Close();
                }
            }
            return profileNames;
        }

        /// <summary>
        /// Shows the MAPI address book.
        /// </summary>
        public static void OpenAddrBook()
        {
            int newRecipCount;
            IntPtr newRecips;
            int error = SimpleMapi.MAPIAddress(IntPtr.Zero, IntPtr.Zero, null, 0, null, 0, IntPtr.Zero,
                SimpleMapi.MAPI_LOGON_UI, 0, out newRecipCount, out newRecips);
            // The buffer is freed before ThrowOnError so that it is not leaked when the call
            // reports an error.
            if (newRecips != IntPtr.Zero)
            {
                SimpleMapi.MAPIFreeBuffer(newRecips);
            }
            SimpleMapi.ThrowOnError("MAPIAddress", error);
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
                // Zeroing the field makes a second ReleaseSession call do nothing, so Release runs
                // only once per held pointer.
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
