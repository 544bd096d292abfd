/*
 * Looks up a localized string by key with optional format arguments.
 */
namespace IdentitySuite.Abstractions.Interfaces;

public interface IAccountResourcesLocalizer
{
    string GetLocalizedString(string key, params object[] arguments);
}
