// Stand-in for the GartaTro OIDC sign-in service (what IdentityModel.OidcClient 3.1.2 calls): discovery, JWKS,
// authorize (signs in the configured store account at once, no form), token (authorization code with PKCE,
// refresh with rotation), userinfo and end-session.
namespace Server
{
    using System;
    using System.Collections.Concurrent;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;
    using Microsoft.AspNetCore.Builder;
    using Microsoft.AspNetCore.Http;
    using Microsoft.Extensions.Configuration;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// One client, one redirect URI and one account come from configuration. Authorization codes
    /// live only in memory, for five minutes. Refresh tokens are kept in the store, and each one is
    /// replaced when it is used.
    /// </summary>
    public static class SignInRoutes
    {
        private class Grant
        {
            public string Sub;
            public string Nonce;
            public string Challenge;
            public string Scope;
            public DateTime Expires;
        }

        public static void Map(WebApplication app, Store store, Tokens tokens)
        {
            var settings = app.Configuration;
            var clientId = settings["client-id"] ?? "gartatro-mobile";
            var redirectUri = settings["redirect-uri"] ?? "com.jalberio.gartatro://auth";
            var account = settings["account"] ?? Environment.GetEnvironmentVariable("GARTATRO_ACCOUNT") ?? "store";
            var lifetime = int.Parse(settings["token-lifetime"] ?? "90");
            var codes = new ConcurrentDictionary<string, Grant>();

            app.MapGet("/.well-known/openid-configuration", (HttpRequest request) =>
            {
                var issuer = Issuer(request);
                return Json(new JObject
                {
                    ["issuer"] = issuer,
                    ["authorization_endpoint"] = issuer + "/connect/authorize",
                    ["token_endpoint"] = issuer + "/connect/token",
                    ["userinfo_endpoint"] = issuer + "/connect/userinfo",
                    ["end_session_endpoint"] = issuer + "/connect/endsession",
                    ["jwks_uri"] = issuer + "/.well-known/openid-configuration/jwks",
                    ["scopes_supported"] = new JArray("openid", "profile", "offline_access", "gartatro.api"),
                    ["response_types_supported"] = new JArray("code"),
                    ["grant_types_supported"] = new JArray("authorization_code", "refresh_token"),
                    ["subject_types_supported"] = new JArray("public"),
                    ["id_token_signing_alg_values_supported"] = new JArray("RS256"),
                    ["code_challenge_methods_supported"] = new JArray("S256"),
                    ["token_endpoint_auth_methods_supported"] = new JArray("none"),
                });
            });

            app.MapGet("/.well-known/openid-configuration/jwks", () => Json(new JObject { ["keys"] = new JArray(tokens.Jwk()) }));

            app.MapGet("/connect/authorize", (HttpRequest request) =>
            {
                var query = request.Query;
                if (query["client_id"] != clientId || query["redirect_uri"] != redirectUri)
                {
                    return Results.BadRequest("unknown client_id or redirect_uri");
                }

                string error = null;
                if (query["response_type"] != "code")
                {
                    error = "unsupported_response_type";
                }
                else if (string.IsNullOrEmpty(query["code_challenge"]) || query["code_challenge_method"] != "S256")
                {
                    error = "invalid_request";
                }
                else if (!query["scope"].ToString().Split(' ').Contains("openid"))
                {
                    error = "invalid_scope";
                }

                string sub;
                lock (store.Gate)
                {
                    // There is no sign-in form and no session cookie. The prompt, login_hint and
                    // max_age query values are never read, so every authorize request signs in the
                    // configured account again.
                    sub = (string)store.List("Accounts").FirstOrDefault(x => (string)x["Key"] == account)?["Sub"];
                }

                if (error == null && sub == null)
                {
                    error = "access_denied";
                }

                var target = redirectUri + "?";
                if (error == null)
                {
                    var code = Tokens.Random();
                    codes[code] = new Grant { Sub = sub, Nonce = query["nonce"], Challenge = query["code_challenge"], Scope = query["scope"], Expires = DateTime.UtcNow.AddMinutes(5) };
                    target += "code=" + Uri.EscapeDataString(code);
                }
                else
                {
                    target += "error=" + error;
                }

                if (!string.IsNullOrEmpty(query["state"]))
                {
                    target += "&state=" + Uri.EscapeDataString(query["state"]);
                }

                return Results.Redirect(target);
            });

            app.MapPost("/connect/token", async (HttpRequest request) =>
            {
                var form = await request.ReadFormAsync();
                if (form["client_id"] != clientId)
                {
                    return Json(new JObject { ["error"] = "invalid_client" }, 400);
                }

                string sub = null;
                string nonce = null;
                string scope = null;
                if (form["grant_type"] == "authorization_code")
                {
                    var verifier = Encoding.ASCII.GetBytes(form["code_verifier"].ToString());
                    if (codes.TryRemove(form["code"].ToString(), out var grant) && grant.Expires > DateTime.UtcNow &&
                        form["redirect_uri"] == redirectUri && Tokens.Base64Url(SHA256.HashData(verifier)) == grant.Challenge)
                    {
                        sub = grant.Sub;
                        nonce = grant.Nonce;
                        scope = grant.Scope;
                    }
                }
                else if (form["grant_type"] == "refresh_token")
                {
                    // Any scope sent with a refresh request is ignored, so the new tokens carry
                    // the scope stored with the old refresh token. That token's IssuedOn is not
                    // checked, so a refresh token is good until it is used.
                    lock (store.Gate)
                    {
                        var stored = store.List("RefreshTokens").FirstOrDefault(x => (string)x["Token"] == form["refresh_token"]);
                        if (stored != null)
                        {
                            sub = (string)stored["Sub"];
                            scope = (string)stored["Scope"];
                            stored.Remove();
                            store.Save();
                        }
                    }
                }
                else
                {
                    return Json(new JObject { ["error"] = "unsupported_grant_type" }, 400);
                }

                JToken user;
                lock (store.Gate)
                {
                    user = sub == null ? null : store.List("Accounts").FirstOrDefault(x => (string)x["Sub"] == sub);
                }

                if (user == null)
                {
                    return Json(new JObject { ["error"] = "invalid_grant" }, 400);
                }

                var issuer = Issuer(request);
                var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                var access = Claims(user);
                access["iss"] = issuer;
                access["aud"] = "gartatro.api";
                access["client_id"] = clientId;
                access["scope"] = scope;
                access["iat"] = now;
                access["nbf"] = now;
                access["exp"] = now + lifetime;
                var refresh = Tokens.Random();
                lock (store.Gate)
                {
                    store.List("RefreshTokens").Add(new JObject { ["Token"] = refresh, ["Sub"] = sub, ["Scope"] = scope, ["IssuedOn"] = Store.Time(DateTime.UtcNow) });
                    store.Save();
                }

                var response = new JObject
                {
                    ["access_token"] = tokens.Sign(access),
                    ["token_type"] = "Bearer",
                    ["expires_in"] = lifetime,
                    ["refresh_token"] = refresh,
                    ["scope"] = scope,
                };

                // The id_token comes with the code grant only (it is optional on refresh).
                if (form["grant_type"] == "authorization_code")
                {
                    var identity = new JObject { ["iss"] = issuer, ["sub"] = sub, ["aud"] = clientId, ["iat"] = now, ["exp"] = now + 300, ["auth_time"] = now, ["name"] = user["Name"] };
                    if (!string.IsNullOrEmpty(nonce))
                    {
                        identity["nonce"] = nonce;
                    }

                    response["id_token"] = tokens.Sign(identity);
                }

                return Json(response);
            });

            app.MapMethods("/connect/userinfo", new[] { "GET", "POST" }, (HttpRequest request) =>
            {
                // Any unexpired token signed by this key is accepted, an id_token included,
                // because aud, iss and scope are not checked. Every claim is returned whatever the
                // granted scope, unlike OpenID Connect userinfo, where the claims follow the
                // scopes.
                var payload = tokens.Verify(Bearer(request));
                if (payload == null)
                {
                    request.HttpContext.Response.Headers["WWW-Authenticate"] = "Bearer error=\"invalid_token\"";
                    return Results.Unauthorized();
                }

                JToken user;
                lock (store.Gate)
                {
                    user = store.List("Accounts").FirstOrDefault(x => (string)x["Sub"] == (string)payload["sub"]);
                }

                return user == null ? Results.Unauthorized() : Json(Claims(user));
            });

            app.MapGet("/connect/endsession", (HttpRequest request) =>
            {
                // The service keeps no session, so signing out ends nothing here, and an
                // id_token_hint is not read.
                var target = request.Query["post_logout_redirect_uri"].ToString();
                if (string.IsNullOrEmpty(target))
                {
                    return Results.Text("Signed out.");
                }

                if (target != redirectUri)
                {
                    return Results.BadRequest("unknown post_logout_redirect_uri");
                }

                var state = request.Query["state"].ToString();
                return Results.Redirect(string.IsNullOrEmpty(state) ? target : target + "?state=" + Uri.EscapeDataString(state));
            });
        }

        public static string Bearer(HttpRequest request)
        {
            var header = request.Headers.Authorization.ToString();
            return header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header.Substring(7).Trim() : null;
        }

        private static string Issuer(HttpRequest request)
        {
            return request.Scheme + "://" + request.Host;
        }

        private static JObject Claims(JToken user)
        {
            return new JObject
            {
                ["sub"] = user["Sub"],
                ["name"] = user["Name"],
                ["extension_siteid"] = ((int)user["SiteID"]).ToString(),
                ["extension_clientid"] = ((int)user["ClientID"]).ToString(),
                ["extension_roleid"] = ((int)user["RoleID"]).ToString(),
            };
        }

        private static IResult Json(JObject body, int status = 200)
        {
            return Results.Text(body.ToString(Newtonsoft.Json.Formatting.None), "application/json", Encoding.UTF8, status);
        }
    }
}
