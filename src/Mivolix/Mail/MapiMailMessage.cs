using System;
using System.Collections.Generic;

namespace Mivolix.Mail
{
    /// <summary>
    ///  E-mail message data class.
    /// </summary>
    public class MapiMailMessage : IDisposable
    {
        private string mailBody;
        private string fromAddress;
        private string mailSubject;

        private List<string> recipients;
        private List<string> attachments;

        /// <summary>
        /// E-mail message data class constructor.
        /// </summary>
        public MapiMailMessage()
        {
            // Both lists are created here and never reassigned, so the add, count and get members
            // never see a null list.
            recipients = new List<string>();
            attachments = new List<string>();
        }

        /// <summary>
        /// Releases message resources.
        /// </summary>
        private void CleanUp()
        {
        }

        /// <summary>
        /// Gets or sets the message body.
        /// </summary>
        /// <value>The message body.</value>
        public string Contents
        {
            get { return mailBody; }
            set { mailBody = value; }
        }

        /// <summary>
        /// Gets or sets the message from e-mail address.
        /// </summary>
        /// <value>The message from e-mail address.</value>
        public string FromAddress
        {
            get { return fromAddress; }
            set { fromAddress = value; }
        }

        /// <summary>
        /// Gets or sets the message Subject.
        /// </summary>
        /// <value>The message Subject.</value>
        public string Subject
        {
            get { return mailSubject; }
            set { mailSubject = value; }
        }

        /// <summary>
        /// Add of the message recipient.
        /// </summary>
        /// <param name="recipient">A recipient of e-mail message.</param>
        public void AddRecipient(string recipient)
        {
            // Stored as given, so null, empty and duplicate recipients are all kept and counted by
            // RecipientCount.
            recipients.Add(recipient);
        }

        /// <summary>
        /// Gets the message recipient count.
        /// </summary>
        /// <value>The message recipient count.</value>
        public int RecipientCount
        {
            get { return recipients.Count; }
        }

        /// <summary>
        /// Gets the message recipient.
        /// </summary>
        /// <returns> A recipient of e-mail message.</returns>
        public string GetRecipient(int index)
        {
            // Out-of-range indexes, including negative ones, return an empty string instead of
            // throwing, so callers cannot tell a bad index from a stored empty recipient.
            if ((recipients.Count > index) && (index >= 0))
            {
                return recipients[index];
            }
            return string.Empty;
        }

        /// <summary>
        /// Add of the message attachments.
        /// </summary>
        /// <param name="attachment">A attachment of e-mail message.</param>
        public void AddAttachment(string attachment)
        {
            // The attachment path is stored as given, with no null or existence check, and
            // duplicates are kept.
            attachments.Add(attachment);
        }

        /// <summary>
        /// Gets the message attachment count.
        /// </summary>
        /// <value>The message attachment count.</value>
        public int AttachmentCount
        {
            get { return attachments.Count; }
        }

        /// <summary>
        /// Gets the message attachment.
        /// </summary>
        /// <returns> A attachment of e-mail message.</returns>
        public string GetAttachment(int index)
        {
            // Same rule as GetRecipient: an index outside 0 to AttachmentCount - 1 yields an empty
            // string, never an exception.
            if ((attachments.Count > index) && (index >= 0))
            {
                return attachments[index];
            }
            return string.Empty;
        }

        /// <summary>
        /// Clean up the .NET IDisposable interface.
        /// </summary>
        /// <param name="fromGC">if set to <c>true</c> [from GC].</param>
        protected virtual void Dispose(bool fromGC)
        {
            // This class has no finalizer and CleanUp is never called, so disposing releases
            // nothing; the call only suppresses finalization.
            if (!fromGC)
            {
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Clean up the .NET IDisposable interface.
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) already suppresses finalization for this argument, so the second call
            // repeats it; calling Dispose more than once has no further effect.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
