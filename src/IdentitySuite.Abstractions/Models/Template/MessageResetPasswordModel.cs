/*
 * Supplies client id, callback address, an abuse-report address and account details for a password
 * reset message.
 */
namespace IdentitySuite.Abstractions.Models.Template;

public sealed class MessageResetPasswordModel : EmailMessageModel
{
    public string ClientId { get; set; }
    public string CallbackUrl { get; set; }
    public string EmailReportAbuse { get; set; }

    public override Dictionary<string, object> Parameters()
    {
        // Keys follow the property names through nameof; each value goes in as set, null included.
        return new Dictionary<string, object>
        {
            { nameof(ClientId), ClientId },
            { nameof(CallbackUrl), CallbackUrl },
            { nameof(EmailReportAbuse), EmailReportAbuse },
            { nameof(Account), Account },
        };
    }
}
