namespace IdentitySuite.Abstractions.Models.Manage;

// Named by IIdentitySuiteQueryService and Item; nothing here reads their members.
public sealed class UserInfo;

public sealed class RoleInfo;

public sealed class Axis;
