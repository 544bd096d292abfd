/*
 * Supplies client id, the code and account details for a two-factor email.
 */
namespace IdentitySuite.Abstractions.Models.Template;

public class MessageTwoFactorEmailModel : EmailMessageModel
{
    public string ClientId { get; set; }
    public string Code { get; set; }

    public override Dictionary<string, object> Parameters()
    {
        // Keys are the nameof property names, so the code appears under "Code".
        return new Dictionary<string, object>
        {
            { nameof(ClientId), ClientId },
            { nameof(Code), Code },
            { nameof(Account), Account },
        };
    }
}
