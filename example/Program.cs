/*
 * Drives the library from the command line. It builds a message from the arguments and sends it
 * twice through SimpleMapiClient, then lists the MAPI profiles and opens the address book. Next it
 * asks the factory for an encoder and an options UI for each FileType value, configures them and
 * gives each encoder one image. Finally it disposes fresh ExtendedMapiClient and RedeyeRemover
 * instances. The exit code is 2 for too few arguments, 1 when a send throws and 0 otherwise.
 */
using System;
using System.Runtime.InteropServices;
using Mivolix.Imaging.IO;
using Mivolix.Mail;
using RedeyeDetection;

/// <summary>
/// Uses the library as its callers do: sends a message through Simple MAPI, lists the MAPI profiles,
/// opens the address book, sets up an encoder for each file type, and disposes the native holders.
/// </summary>
internal static class Program
{
    /// <summary>
    /// The caller's image reader, handed to the encoders.
    /// </summary>
    private class ImageReader : IImageReader
    {
    }

    private static int Main(string[] args)
    {
        // Five arguments are the minimum: FROM, SUBJECT, BODY, ATTACHMENT and at least one
        // RECIPIENT. Every argument from index 4 on becomes a recipient, so "a s b f x y" gives
        // two recipients.
        if (args.Length < 5)
        {
            Console.Error.WriteLine("usage: Example.exe FROM SUBJECT BODY ATTACHMENT RECIPIENT...");
            return 2;
        }
        int result = 0;

        MapiMailMessage message = new MapiMailMessage();
        message.FromAddress = args[0];
        message.Subject = args[1];
        message.Contents = args[2];
        message.AddAttachment(args[3]);
        for (int i = 4; i < args.Length; i++)
        {
            message.AddRecipient(args[i]);
        }
        Console.WriteLine("Message from {0} to {1} recipient(s), subject \"{2}\", attachment {3}",
            message.FromAddress, message.RecipientCount, message.Subject, message.GetAttachment(0));

        SimpleMapiClient client = new SimpleMapiClient();
        try
        {
            // Both sends share one try block, so a failure in the first skips the second. Setting
            // ShowDialog only adds the compose window to the second call.
            client.Send(message);
            Console.WriteLine("Sent without the compose window.");
            client.ShowDialog = true;
            client.Send(message);
            Console.WriteLine("Sent with the compose window.");
        }
        catch (ExternalException e)
        {
            Console.WriteLine("Not sent: " + e.Message);
            result = 1;
        }

        try
        {
            // EnumProfileNames throws NotSupportedException when no profiles can be read; that
            // case is reported here and the program goes on.
            Console.WriteLine("MAPI profiles: " + string.Join(", ", ExtendedMapiClient.EnumProfileNames()));
        }
        catch (NotSupportedException e)
        {
            Console.WriteLine("MAPI profiles: " + e.Message);
        }
        ExtendedMapiClient.OpenAddrBook();
        Console.WriteLine("Address book opened.");

        FileEncoderFactory2 factory = new FileEncoderFactory2();
        foreach (FileType type in Enum.GetValues(typeof(FileType)))
        {
            IFileEncoder2 encoder = factory.CreateEncoder(type);
            IFileEncoderUI ui = factory.CreateEncoderUI(type);
            Console.WriteLine("{0}: encoder {1}, options UI {2}", type, encoder.GetType().Name,
                ui == null ? "none" : ui.GetType().Name);
            // The registry base is set before any settings or images, with one key per type, e.g.
            // Software\Example\JPEG.
            encoder.SetEncoderProperty("RegistryBase", "Software\\Example\\" + type);
            if (ui != null)
            {
                IFileEncoderSettings settings = ui.Settings;
                string first = settings.GetKey(0);
                // Toggles the first option. The cast assumes that option holds a bool, and the
                // changed settings object is handed to the encoder below.
                settings.SetValue(first, !(bool)settings.GetValue(first));
                Console.WriteLine("    {0} changed to {1}; all options:", first, settings.GetValue(first));
                for (int i = 0; i < settings.Count; i++)
                {
                    Console.WriteLine("    {0} = {1}", settings.GetKey(i), settings.GetValue(settings.GetKey(i)));
                }
                encoder.SetEncoderProperty("FormatSettings", settings);
            }
            encoder.AddImage(new ImageReader());
        }

        new ExtendedMapiClient().Dispose();
        new RedeyeRemover().Dispose();
        Console.WriteLine("ExtendedMapiClient and RedeyeRemover disposed.");
        return result;
    }
}
