/*
 * Tests MapiMailMessage, SimpleMapiClient and ExtendedMapiClient against an outbox made for each
 * test. The constructor creates a random temp directory, points the MAPI_OUTBOX environment
 * variable at it and writes a five-byte attachment; Dispose removes both. The send tests read the
 * files that land in that directory to check recipients, subject, attachment and the dialog flag.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Mivolix.Mail;
using Xunit;

public class MailTests : IDisposable
{
    private readonly string outbox = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    private readonly string attachment = Path.GetTempFileName();

    public MailTests()
    {
        Directory.CreateDirectory(outbox);
        Environment.SetEnvironmentVariable("MAPI_OUTBOX", outbox);
        // These five characters give the attachment the 5 bytes expected in the sent text.
        File.WriteAllText(attachment, "12345");
    }

    public void Dispose()
    {
        Directory.Delete(outbox, true);
        File.Delete(attachment);
    }

    private MapiMailMessage NewMessage(string attachmentPath)
    {
        MapiMailMessage message = new MapiMailMessage();
        message.FromAddress = "me@example.org";
        message.AddRecipient("ann@example.org");
        message.AddRecipient("bob@example.org");
        message.Subject = "Report";
        message.Contents = "See the attachment.";
        message.AddAttachment(attachmentPath);
        return message;
    }

    [Fact]
    public void MessageHoldsItsPartsAndGivesEmptyOutOfRange()
    {
        MapiMailMessage message = NewMessage(attachment);
        Assert.Equal(2, message.RecipientCount);
        Assert.Equal("bob@example.org", message.GetRecipient(1));
        Assert.Equal(attachment, message.GetAttachment(0));
        // Out-of-range indexes on either side return an empty string rather than throwing.
        Assert.Equal("", message.GetRecipient(2));
        Assert.Equal("", message.GetRecipient(-1));
        Assert.Equal("", message.GetAttachment(1));
    }

    [Fact]
    public void SendWritesTheMessageWithAndWithoutDialog()
    {
        SimpleMapiClient client = new SimpleMapiClient();
        client.Send(NewMessage(attachment));
        client.ShowDialog = true;
        client.Send(NewMessage(attachment));

        // The files are ordered by their content, not by time, so the checks on sent[0] and
        // sent[1] depend on that text order.
        string[] sent = Directory.GetFiles(outbox).Select(File.ReadAllText).OrderBy(s => s).ToArray();
        Assert.Equal(2, sent.Length);
        foreach (string text in sent)
        {
            // Each name appears with its SMTP:-prefixed address, matching how SimpleMapi's
            // NewRecip fills both fields.
            Assert.Contains("From: me@example.org <SMTP:me@example.org>", text);
            Assert.Contains("To: ann@example.org <SMTP:ann@example.org>", text);
            Assert.Contains("To: bob@example.org <SMTP:bob@example.org>", text);
            Assert.Contains("Subject: Report", text);
            Assert.Contains("Attachment: " + attachment + " (" + Path.GetFileName(attachment) + ", 5 bytes)", text);
            Assert.Contains("See the attachment.", text);
        }
        Assert.Contains("Dialog: no", sent[0]);
        Assert.Contains("Dialog: yes", sent[1]);
    }

    [Fact]
    public void SendWithMissingAttachmentThrowsTheMapiCode()
    {
        ExternalException error = Assert.Throws<ExternalException>(
            () => new SimpleMapiClient().Send(NewMessage(attachment + ".missing")));
        // The MAPI code arrives in ErrorCode and in the message text. Nothing is written to the
        // outbox when the attachment path does not exist.
        Assert.Equal(11, error.ErrorCode);
        Assert.Contains("11", error.Message);
        Assert.Empty(Directory.GetFiles(outbox));
    }

    [Fact]
    public void EnumProfileNamesReadsTheRegistryOrThrows()
    {
        const string profiles = "Software\\Microsoft\\Windows NT\\CurrentVersion\\Windows Messaging Subsystem\\Profiles";
        // Creates two profile keys under the current user. Names are compared lower-cased and
        // sorted, so key casing and listing order do not matter.
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(profiles))
        {
            key.CreateSubKey("Outlook").Close();
            key.CreateSubKey("Work").Close();
        }
        try
        {
            Assert.Equal(new[] { "outlook", "work" },
                ExtendedMapiClient.EnumProfileNames().Select(name => name.ToLowerInvariant()).OrderBy(name => name));
        }
        finally
        {
            Registry.CurrentUser.DeleteSubKeyTree(profiles);
        }
        // With the Profiles key deleted, EnumProfileNames is expected to throw
        // NotSupportedException.
        Assert.Throws<NotSupportedException>(() => ExtendedMapiClient.EnumProfileNames());
    }

    [Fact]
    public void OpenAddrBookAndDisposeReturn()
    {
        ExtendedMapiClient.OpenAddrBook();
        new ExtendedMapiClient().Dispose();
    }
}
