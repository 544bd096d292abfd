/*
 * Wraps IdentitySuiteOptions under one property, created non-null with defaults.
 */
namespace IdentitySuite.Abstractions.Models.Options;

public class RootIdentitySuiteOptions
{
    public IdentitySuiteOptions IdentitySuiteOptions { get; set; } = new();
}
