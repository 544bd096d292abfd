/*
 * Holds one email as recipient, subject and body strings.
 */
namespace IdentitySuite.Abstractions.Models.Template;

public sealed class EmailMessage
{
    public string To { get; set; }
    public string Subject { get; set; }
    public string Body { get; set; }
}
