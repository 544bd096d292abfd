/*
 * Paired encrypt and decrypt calls for byte arrays, strings and JSON values; an encrypted JSON
 * value is a string.
 */
using System.Text.Json.Nodes;

namespace IdentitySuite.Abstractions.Interfaces;

public interface IEncryptionService
{
    byte[] Decrypt(byte[] value);
    string Decrypt(string value);
    JsonValue DecryptJsonValue(string value);
    byte[] Encrypt(byte[] value);
    string Encrypt(string value);
    string EncryptJsonValue(JsonValue jsonValue);
}
