using System.Collections.Generic;

namespace FennoLio.Core.Common.Abstractions;

/// <summary>
/// Service for sending email
/// </summary>
public interface IEmailService
{
    /// <summary>
    /// Email body
    /// </summary>
    public string Body { get; set; }

    /// <summary>
    /// Email recipients in copy
    /// </summary>
    public List<string> CcRecipients { get; set; }

    /// <summary>
    /// List of email recipients
    /// </summary>
    public List<string> Recipients { get; set; }

    /// <summary>
    /// Email subject
    /// </summary>
    public string Subject { get; set; }

    /// <summary>
    /// Post the mail
    /// </summary>
    public void Post();
}
