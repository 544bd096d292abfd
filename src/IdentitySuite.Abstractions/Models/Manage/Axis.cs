namespace IdentitySuite.Abstractions.Models.Manage;

// Named by Item; nothing here reads its members.
public sealed class Axis;
