// Stand-in for the sign-in service's token signer: RS256 JSON Web Tokens with one RSA key (kid "k1"),
// kept in the data folder so tokens stay valid across restarts; the backend checks tokens with it too.
namespace Server
{
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// The RSA key is made on first run and read back from signing-key.pem after that. Verify
    /// checks only the signature and exp: the header's alg and kid, and iss, aud and nbf, are never
    /// read.
    /// </summary>
    public class Tokens
    {
        public const string KeyId = "k1";

        private readonly RSA rsa = RSA.Create(2048);

        public Tokens(string folder)
        {
            var file = Path.Combine(folder, "signing-key.pem");
            if (File.Exists(file))
            {
                this.rsa.ImportFromPem(File.ReadAllText(file));
            }
            else
            {
                File.WriteAllText(file, this.rsa.ExportRSAPrivateKeyPem());
            }
        }

        public static string Base64Url(byte[] bytes)
        {
            return Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        public static byte[] FromBase64Url(string text)
        {
            text = text.Replace('-', '+').Replace('_', '/');
            return Convert.FromBase64String(text.PadRight(text.Length + ((4 - (text.Length % 4)) % 4), '='));
        }

        public static string Random()
        {
            return Base64Url(RandomNumberGenerator.GetBytes(32));
        }

        public string Sign(JObject payload)
        {
            var header = new JObject { ["alg"] = "RS256", ["kid"] = KeyId, ["typ"] = "JWT" };
            var body = Base64Url(Encoding.UTF8.GetBytes(header.ToString(Formatting.None))) + "." +
                Base64Url(Encoding.UTF8.GetBytes(payload.ToString(Formatting.None)));
            var signature = this.rsa.SignData(Encoding.ASCII.GetBytes(body), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            return body + "." + Base64Url(signature);
        }

        // The payload of a token this service signed and that has not expired (60 s leeway), else null.
        public JObject Verify(string token)
        {
            try
            {
                var parts = token?.Split('.');
                if (parts == null || parts.Length != 3 ||
                    !this.rsa.VerifyData(Encoding.ASCII.GetBytes(parts[0] + "." + parts[1]), FromBase64Url(parts[2]), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1))
                {
                    return null;
                }

                var payload = JObject.Parse(Encoding.UTF8.GetString(FromBase64Url(parts[1])));
                return ((long?)payload["exp"] ?? 0) + 60 >= DateTimeOffset.UtcNow.ToUnixTimeSeconds() ? payload : null;
            }
            catch (FormatException)
            {
                return null;
            }
            catch (JsonException)
            {
                return null;
            }
        }

        public JObject Jwk()
        {
            var key = this.rsa.ExportParameters(false);
            return new JObject
            {
                ["kty"] = "RSA",
                ["use"] = "sig",
                ["kid"] = KeyId,
                ["alg"] = "RS256",
                ["n"] = Base64Url(key.Modulus),
                ["e"] = Base64Url(key.Exponent),
            };
        }
    }
}
