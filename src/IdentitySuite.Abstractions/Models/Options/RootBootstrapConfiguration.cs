/*
 * Wraps BootstrapConfiguration under one property, which stays null until assigned.
 */
namespace IdentitySuite.Abstractions.Models.Options;

public class RootBootstrapConfiguration
{
    public BootstrapConfiguration BootstrapConfiguration { get; set; }
}
