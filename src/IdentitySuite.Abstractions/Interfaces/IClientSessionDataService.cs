/*
 * Gets a client's session data, optionally for a redirect URI; updating and removing take no
 * client id.
 */
using IdentitySuite.Abstractions.Models;

namespace IdentitySuite.Abstractions.Interfaces;

public interface IClientSessionDataService
{
    Task<ClientSessionData> GetClientDataAsync(string clientId, string? redirectUri = null);

    void UpdateClientData(ClientSessionData clientData);

    void RemoveClientData();
}
