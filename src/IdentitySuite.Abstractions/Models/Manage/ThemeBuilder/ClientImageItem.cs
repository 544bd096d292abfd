namespace IdentitySuite.Abstractions.Models.Manage.ThemeBuilder;

// Named by IClientImageService; nothing here reads its members.
public sealed class ClientImageItem;
