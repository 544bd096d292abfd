/*
 * Recursive tree node: a required Type, optional child nodes of the same class, and optional
 * string-keyed component parameters.
 */
namespace IdentitySuite.Abstractions.Models.Manage.TemplateBuilder;

public class TreeNode
{
    public string? Id { get; set; }
    public int Index { get; set; }
    public bool IsSelected { get; set; }
    public List<TreeNode>? Children { get; set; }
    public Dictionary<string, object>? ComponentParameters { get; set; }
    
    public required Type Type { get; set; }
}
