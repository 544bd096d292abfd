/*
 * Fetches version information and notifications together in one call.
 */
using IdentitySuite.Abstractions.Models;

namespace IdentitySuite.Abstractions.Interfaces;


public interface IRemoteNotificationClient
{
    Task<VersionModel> GetVersionAndNotificationsAsync();
}
