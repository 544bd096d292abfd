/*
 * Dark-mode flag with a change event; SetTheme and GetTheme are asynchronous.
 */
namespace IdentitySuite.Abstractions.Interfaces;

public interface IThemeService
{
    event Action? OnThemeChanged;
    bool IsDarkMode { get; }
    Task SetTheme(bool isDarkMode);
    Task GetTheme();
}
