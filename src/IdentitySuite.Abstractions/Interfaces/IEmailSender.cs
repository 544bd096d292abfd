/*
 * Sends an email message asynchronously and returns a bool.
 */
using IdentitySuite.Abstractions.Models.Template;

namespace IdentitySuite.Abstractions.Interfaces;

public interface IEmailSender
{
    Task<bool> SendEmailAsync(EmailMessage message);
}
