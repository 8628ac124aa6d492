// Security headers of every response. The content security policy is sent report-only with a nonce per request
// (inline scripts of the pages carry it) and reports go to CspReport.ashx.
using System;
using System.Security.Cryptography;
using System.Web;

namespace LS.WS
{
    public static class SecurityHeaders
    {
        private const string NonceKey = "LS.CspNonce";

        public static string ContentSecurityPolicyNonce()
        {
            var items = HttpContext.Current?.Items;
            if (items == null) return "";
            if (items[NonceKey] is string nonce) return nonce;
            var bytes = new byte[16];
            using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(bytes);
            nonce = Convert.ToBase64String(bytes);
            items[NonceKey] = nonce;
            return nonce;
        }

        public static void ApplySecurityHeaders(HttpResponse response, bool isSecureConnection)
        {
            response.Headers["X-Content-Type-Options"] = "nosniff";
            response.Headers["X-Frame-Options"] = "SAMEORIGIN";
            response.Headers["Referrer-Policy"] = "same-origin";
            response.Headers["Content-Security-Policy-Report-Only"] =
                "default-src 'self'; script-src 'self' 'unsafe-eval' 'nonce-" + ContentSecurityPolicyNonce() + "'; style-src 'self' 'unsafe-inline'; img-src 'self' data:; report-uri " + General.PathPrefix() + "CspReport.ashx";
            if (isSecureConnection)
                response.Headers["Strict-Transport-Security"] = "max-age=31536000";
        }
    }
}
