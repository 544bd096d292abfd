/*
 * Base for email models: subclasses build Parameters, a name-to-value map, while To, Subject and
 * Account live here.
 */
namespace IdentitySuite.Abstractions.Models.Template;

public abstract class EmailMessageModel
{
    public string To { get; set; }
    public string Subject { get; set; }
    public AccountInfo Account { get; set; }

    public abstract Dictionary<string, object> Parameters();
}
