/*
 * The constructor checks the configured key once and throws InvalidOperationException if it is
 * missing, not Base64 or not 32 bytes long. The byte methods do the AES-GCM work, and the string
 * and JSON methods layer UTF-8, Base64 and JSON text over them, so each outer Decrypt only accepts
 * what the matching outer Encrypt produced.
 */
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using IdentitySuite.Abstractions.Interfaces;

namespace IdentitySuite.Core.Services;

/// <summary>
/// Authenticated encryption (AES-256-GCM) of settings values. The key is the Base64 text of 32 bytes
/// read from the <see cref="KeySetting"/> setting (appsettings or the environment variable
/// <c>IdentitySuite__EncryptionKey</c>). A cipher text is nonce, tag and encrypted bytes; text is Base64.
/// </summary>
public sealed class EncryptionService : IEncryptionService
{
    public const string KeySetting = "IdentitySuite:EncryptionKey";

    private const int NonceSize = 12;
    private const int TagSize = 16;
    private readonly byte[] key;

    public EncryptionService(IConfiguration configuration)
    {
        var text = configuration[KeySetting];
        if (string.IsNullOrWhiteSpace(text))
        {
            throw new InvalidOperationException($"The encryption key setting '{KeySetting}' is missing.");
        }

        try
        {
            key = Convert.FromBase64String(text);
        }
        catch (FormatException)
        {
            throw new InvalidOperationException($"The encryption key setting '{KeySetting}' is not Base64 text.");
        }

        if (key.Length != 32)
        {
            throw new InvalidOperationException($"The encryption key setting '{KeySetting}' must hold 32 bytes, not {key.Length}.");
        }
    }

    public byte[] Encrypt(byte[] value)
    {
        // Layout for a 5-byte value: 33 bytes, nonce at 0–11, tag at 12–27, cipher text at 28–32;
        // GCM cipher text is as long as the plain text.
        var result = new byte[NonceSize + TagSize + value.Length];
        var nonce = result.AsSpan(0, NonceSize);
        // A fresh random nonce on each call makes two encryptions of the same value differ; it is
        // stored in the output so Decrypt can use it again.
        RandomNumberGenerator.Fill(nonce);
        using var aes = new AesGcm(key, TagSize);
        aes.Encrypt(nonce, value, result.AsSpan(NonceSize + TagSize), result.AsSpan(NonceSize, TagSize));
        return result;
    }

    public byte[] Decrypt(byte[] value)
    {
        // Exactly 28 bytes passes and decrypts to an empty array; a wrong key or altered bytes
        // make AesGcm.Decrypt throw CryptographicException on the tag check.
        if (value.Length < NonceSize + TagSize)
        {
            throw new CryptographicException("The cipher text is too short.");
        }

        var plain = new byte[value.Length - NonceSize - TagSize];
        using var aes = new AesGcm(key, TagSize);
        aes.Decrypt(value.AsSpan(0, NonceSize), value.AsSpan(NonceSize + TagSize), value.AsSpan(NonceSize, TagSize), plain);
        return plain;
    }

    public string Encrypt(string value) => Convert.ToBase64String(Encrypt(Encoding.UTF8.GetBytes(value)));

    /// <summary>
    /// Text that is not Base64 throws FormatException here, before any decryption.
    /// </summary>
    public string Decrypt(string value) => Encoding.UTF8.GetString(Decrypt(Convert.FromBase64String(value)));

    public string EncryptJsonValue(JsonValue jsonValue) => Encrypt(jsonValue.ToJsonString());

    /// <summary>
    /// The text must parse to a scalar: an object, an array or the literal null fails the cast and
    /// gives the CryptographicException, while text that is not JSON throws from JsonNode.Parse.
    /// </summary>
    public JsonValue DecryptJsonValue(string value)
        => JsonNode.Parse(Decrypt(value)) as JsonValue
            ?? throw new CryptographicException("The decrypted text is not a JSON value.");
}
