using System.Runtime.InteropServices;

/// <summary>
/// Callback that sends a mail message.
/// </summary>
/// <param name="message">The message.</param>
/// <param name="showDialog">true to show the send mail dialog.</param>
internal delegate void SendMailCallback(Mivolix.Mail.MapiMailMessage message, [MarshalAs(UnmanagedType.U1)] bool showDialog);
