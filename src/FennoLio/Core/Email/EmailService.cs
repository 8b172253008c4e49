using FennoLio.Core.Common.Abstractions;
using FennoLio.Core.Extensions;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace FennoLio.Core.Email
{
    public class EmailService(ITaskMessageService msgService, IEmailServiceConfiguration config) : IEmailService
    {
        private readonly ITaskMessageService _msgService = msgService;
        private readonly IEmailServiceConfiguration _config = config;
        /// <summary>
        /// Built once from the configuration's help address at construction.
        /// </summary>
        private readonly string _errorCantOpenEmailClient = $"Please confirm if you have an email client installed and set as the default app, or manually send us an email at {config.HelpEmail}.";

        public string Subject { get; set; } = string.Empty;
        public List<string> Recipients { get; set; } = [];
        public List<string> CcRecipients { get; set; } = [];
        public string Body { get; set; } = string.Empty;

        public void Post()
        {
            // Subject and Body are escaped into locals, so they stay as set and a second Post
            // sends the same text.
            if (Recipients.Any() is false)
                throw new ArgumentException("There have to be minimum one recipient defined");

            if (string.IsNullOrWhiteSpace(Subject))
                throw new ArgumentException("Subject have to be defined");

            // Escaping keeps spaces, '&' and '?' in the text from breaking the mailto query
            // string.
            var subject = Uri.EscapeDataString(Subject);
            var body = Uri.EscapeDataString(Body);

            var recipients = string.Join(",", Recipients);
            var ccRecipients = CcRecipients.Any() is false ? " " : $"{string.Join(",", CcRecipients)}";
            var email = $"mailto:{recipients}?cc={ccRecipients}&subject={subject}&body={body}";

            // Start the email client
            Process process = null;
            try
            {
                // Shell execute launches the default mail handler for the mailto URI; any failure
                // shows the help message instead of throwing.
                process = Process.Start(new ProcessStartInfo { FileName = email, UseShellExecute = true });
            }
            catch (Exception)
            {
                _msgService.Error(_errorCantOpenEmailClient);
                return;
            }

            using var startedProcess = process;
            // No process means the URI went to a mail client that was already running.
            bool processStarted = process is null;
            int timeout = 5000; // 5 seconds
            int checkInterval = 500; // 500 milliseconds
            int waited = 0;

            // Polls every 500 ms for up to 5 s, ten checks.
            while (processStarted is false && waited < timeout)
            {
                if (process.IsRunning())
                    processStarted = true;
                else
                {
                    Thread.Sleep(checkInterval);
                    waited += checkInterval;
                }
            }

            if (processStarted is false)
            {
                _msgService.Error(_errorCantOpenEmailClient);
                return;
            }
        }
    }
}
