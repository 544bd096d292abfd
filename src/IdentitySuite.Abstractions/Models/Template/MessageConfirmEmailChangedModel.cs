/*
 * Supplies a callback address and account details for an email-change message; keys come from
 * nameof, so renaming a property renames its key.
 */
namespace IdentitySuite.Abstractions.Models.Template;

public class MessageConfirmEmailChangedModel : EmailMessageModel
{
    public string CallbackUrl { get; set; }

    public override Dictionary<string, object> Parameters()
    {
        return new Dictionary<string, object>
        {
            { nameof(CallbackUrl), CallbackUrl },
            { nameof(Account), Account },
        };
    }
}
