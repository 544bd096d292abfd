namespace IdentitySuite.Abstractions.Enums;

/// <summary>
/// Categoria da aplicacao OIDC usada como "plataforma" no editor de temas.
/// Drives UI affordances + flow defaults — ver callers em Broker / EditorTab / Wizard.
/// </summary>
public enum ClientPlatform
{
    /// <summary>Tipo nao configurado ou nao suportado numa das fabricas oficiais</summary>
    None = 0,

    /// <summary>SPA — Angular, Vue, React, etc</summary>
    Spa = 1,

    /// <summary>Web tradicional (server-rendered com client secret)</summary>
    Web = 2,

    /// <summary>Mobile / desktop / CLI nativo</summary>
    Native = 3,

    /// <summary>Machine-to-machine — Client Credentials grant</summary>
    Machine = 4,

    /// <summary>Input-constrained — TVs, IoT, Device Code grant</summary>
    Device = 5,

    /// <summary>Detectada automaticamente — formato do cliente nao bate com as fabricas atuais (overrides manuais, fluxos exoticos)</summary>
    Legacy = 6
}
