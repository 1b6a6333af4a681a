namespace Mivolix.Mail
{
    public class SimpleMapiClient
    {
        private bool showDialog;

        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleMapiClient"/> class.
        /// </summary>
        public SimpleMapiClient()
        {
            // Sending happens without the compose dialog unless ShowDialog is set to true.
            showDialog = false;
        }

        /// <summary>
        /// Sends the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        public void Send(MapiMailMessage message)
        {
            // The current ShowDialog value is read at each call, so changing it affects later
            // sends without creating a new client.
            SimpleMapi.SimpleMapiSendMail(message, showDialog);
        }
        /// <summary>
        /// Gets or sets a value indicating whether to showed the send mail dialog.
        /// </summary>
        /// <value>true : showed the send mail dialog</value>
        /// <value>false: not showed</value>
        public bool ShowDialog
        {
            get { return this.showDialog; }
            set { this.showDialog = value; }
        }
    }
}
