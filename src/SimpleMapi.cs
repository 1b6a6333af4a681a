/*
 * Builds a Simple MAPI message from a MapiMailMessage and sends it with MAPISendMail. Recipients,
 * attachments and the optional originator become marshalable descriptor classes. AllocArray copies
 * these into unmanaged arrays, and their pointers are stored in the MapiMessage. The finally block
 * passes the same pointers and counts to FreeArray, so the arrays and their ANSI strings are
 * released whether the send succeeds or throws. A nonzero MAPI result becomes an ExternalException
 * that carries the code.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Mivolix.Mail;

/// <summary>
/// Sends mail through Simple MAPI (MAPI32.DLL of the mail client).
/// </summary>
internal static class SimpleMapi
{
    private const int SUCCESS_SUCCESS = 0;
    internal const int MAPI_LOGON_UI = 0x00000001;
    private const int MAPI_DIALOG = 0x00000008;
    /// <summary>
    /// These values go into ulRecipClass: 0 marks the sender and 1 a To recipient.
    /// </summary>
    private const int MAPI_ORIG = 0;
    private const int MAPI_TO = 1;

    /// <summary>
    /// Sequential layout copies the fields in declaration order, so the order and types here must
    /// match the native structure. Because this is a class, it reaches MAPISendMail as a pointer to
    /// the structure.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    private class MapiMessage
    {
        public int ulReserved;
        public string lpszSubject;
        public string lpszNoteText;
        public string lpszMessageType;
        public string lpszDateReceived;
        public string lpszConversationID;
        public int flFlags;
        public IntPtr lpOriginator;
        public int nRecipCount;
        public IntPtr lpRecips;
        public int nFileCount;
        public IntPtr lpFiles;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    private class MapiRecipDesc
    {
        public int ulReserved;
        public int ulRecipClass;
        public string lpszName;
        public string lpszAddress;
        public int ulEIDSize;
        public IntPtr lpEntryID;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    private class MapiFileDesc
    {
        public int ulReserved;
        public int flFlags;
        public int nPosition;
        public string lpszPathName;
        public string lpszFileName;
        public IntPtr lpFileType;
    }

    [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
    private static extern int MAPISendMail(IntPtr lhSession, IntPtr ulUIParam, MapiMessage lpMessage,
        int flFlags, int ulReserved);

    [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
    internal static extern int MAPIAddress(IntPtr lhSession, IntPtr ulUIParam, string lpszCaption,
        int nEditFields, string lpszLabels, int nRecips, IntPtr lpRecips, int flFlags, int ulReserved,
        out int lpnNewRecips, out IntPtr lppNewRecips);

    [DllImport("MAPI32.DLL")]
    internal static extern int MAPIFreeBuffer(IntPtr pv);

    /// <summary>
    /// Sends the message through MAPISendMail.
    /// </summary>
    /// <param name="message">The message.</param>
    /// <param name="showDialog">true to show the send mail dialog.</param>
    internal static void SimpleMapiSendMail(MapiMailMessage message, bool showDialog)
    {
        MapiRecipDesc[] recips = new MapiRecipDesc[message.RecipientCount];
        for (int i = 0; i < recips.Length; i++)
        {
            recips[i] = NewRecip(MAPI_TO, message.GetRecipient(i));
        }
        MapiFileDesc[] files = new MapiFileDesc[message.AttachmentCount];
        for (int i = 0; i < files.Length; i++)
        {
            files[i] = new MapiFileDesc();
            // An nPosition of -1 places the attachment at no character position in the body. The
            // path is the full file path, and the file name is its last part, e.g. C:\tmp\r.pdf
            // gives r.pdf.
            files[i].nPosition = -1;
            files[i].lpszPathName = message.GetAttachment(i);
            files[i].lpszFileName = Path.GetFileName(message.GetAttachment(i));
        }

        MapiMessage msg = new MapiMessage();
        msg.lpszSubject = message.Subject;
        msg.lpszNoteText = message.Contents;
        msg.nRecipCount = recips.Length;
        msg.nFileCount = files.Length;
        // The allocations happen inside the try so that the finally frees whatever was made before
        // a failure. FreeArray skips any pointer still at IntPtr.Zero.
        try
        {
            if (!string.IsNullOrEmpty(message.FromAddress))
            {
                msg.lpOriginator = AllocArray(new MapiRecipDesc[] { NewRecip(MAPI_ORIG, message.FromAddress) });
            }
            msg.lpRecips = AllocArray(recips);
            msg.lpFiles = AllocArray(files);

            // Logon UI is always requested. With showDialog the flags are 0x1 | 0x8 = 0x9; without
            // it they are 0x1.
            int flags = MAPI_LOGON_UI | (showDialog ? MAPI_DIALOG : 0);
            ThrowOnError("MAPISendMail", MAPISendMail(IntPtr.Zero, IntPtr.Zero, msg, flags, 0));
        }
        finally
        {
            // These counts must equal the ones used by AllocArray, because FreeArray destroys each
            // element at its offset.
            FreeArray(msg.lpOriginator, typeof(MapiRecipDesc), 1);
            FreeArray(msg.lpRecips, typeof(MapiRecipDesc), recips.Length);
            FreeArray(msg.lpFiles, typeof(MapiFileDesc), files.Length);
        }
    }

    /// <summary>
    /// Throws when a MAPI function returned other than SUCCESS_SUCCESS.
    /// </summary>
    /// <param name="function">The MAPI function's name.</param>
    /// <param name="error">The MAPI result code.</param>
    internal static void ThrowOnError(string function, int error)
    {
        if (error != SUCCESS_SUCCESS)
        {
            // The code goes into both the message and ErrorCode, e.g. 11 gives "MAPISendMail
            // failed with MAPI error 11" with ErrorCode 11.
            throw new ExternalException(function + " failed with MAPI error " + error, error);
        }
    }

    private static MapiRecipDesc NewRecip(int recipClass, string address)
    {
        MapiRecipDesc recip = new MapiRecipDesc();
        recip.ulRecipClass = recipClass;
        recip.lpszName = address;
        recip.lpszAddress = "SMTP:" + address;
        return recip;
    }

    /// <summary>
    /// Copies the structures into one unmanaged array; IntPtr.Zero for none.
    /// </summary>
    private static IntPtr AllocArray(object[] items)
    {
        // An empty array yields a null pointer, which matches the count of zero stored in the
        // message.
        if (items.Length == 0)
        {
            return IntPtr.Zero;
        }
        // The element size comes from the first item, so all items must be of one type. Item i is
        // written at array + i * size. fDeleteOld is false because the fresh block holds no
        // earlier strings.
        int size = Marshal.SizeOf(items[0].GetType());
        IntPtr array = Marshal.AllocHGlobal(size * items.Length);
        for (int i = 0; i < items.Length; i++)
        {
            Marshal.StructureToPtr(items[i], new IntPtr(array.ToInt64() + i * size), false);
        }
        return array;
    }

    /// <summary>
    /// Frees an array made by AllocArray, with the strings that it holds.
    /// </summary>
    private static void FreeArray(IntPtr array, Type type, int count)
    {
        if (array == IntPtr.Zero)
        {
            return;
        }
        int size = Marshal.SizeOf(type);
        for (int i = 0; i < count; i++)
        {
            // DestroyStructure frees the strings that StructureToPtr allocated for each element
            // before the block itself is freed.
            Marshal.DestroyStructure(new IntPtr(array.ToInt64() + i * size), type);
        }
        Marshal.FreeHGlobal(array);
    }
}
