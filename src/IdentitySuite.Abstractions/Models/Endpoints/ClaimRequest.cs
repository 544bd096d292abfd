namespace IdentitySuite.Abstractions.Models.Endpoints;

// Named by ClaimsRequestPayload; nothing here reads its members.
public sealed class ClaimRequest;
