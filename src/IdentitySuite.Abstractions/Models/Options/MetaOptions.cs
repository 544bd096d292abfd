/*
 * Holds optional page metadata text, image and canonical address; every field may be null.
 */
namespace IdentitySuite.Abstractions.Models.Options;

public class MetaOptions
{
    public string? Title { get; set; }
    public string? Description { get; set; }
    public string? Image { get; set; }
    public string? ImageAlt { get; set; }
    public string? CanonicalUrl { get; set; }
}
