/*
 * Supplies client id, callback address and account details for an email confirmation message.
 */
namespace IdentitySuite.Abstractions.Models.Template;

public sealed class MessageConfirmEmailModel : EmailMessageModel
{
    public string ClientId { get; set; }
    public string CallbackUrl { get; set; }

    public override Dictionary<string, object> Parameters()
    {
        // Keys are the property names through nameof; To and Subject are not included.
        return new Dictionary<string, object>
        {
            { nameof(ClientId), ClientId },
            { nameof(CallbackUrl), CallbackUrl },
            { nameof(Account), Account },
        };
    }
}
