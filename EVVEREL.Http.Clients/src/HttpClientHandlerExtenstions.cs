/*
 * Installs a server certificate callback on an HttpClientHandler. A certificate is accepted only
 * when the platform reported no policy errors and its simple name matches the allowed list.
 */
using System;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;

namespace EVVEREL.Http.Clients
{
    public static class HttpClientHandlerExtenstions
    {
        public static void SetServerCertificateCustomValidationCallback(this HttpClientHandler httpClientHandler, string[] acceptedCertificateSubjects)
        {
            httpClientHandler.ServerCertificateCustomValidationCallback = delegate (HttpRequestMessage sender, X509Certificate2 cert, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
            {
                using (X509Certificate2 certAccepted = new X509Certificate2(cert))   // wrap the the passed certificate
                {
                    // The simple name is lowercased and compared by suffix, so one entry matches
                    // every name that ends with it.
                    string strCertName = certAccepted.GetNameInfo(X509NameType.SimpleName, false).ToLower();

                    // Chain or name errors reject the certificate before the list is looked at,
                    // and the reason is written to the trace.
                    if (sslPolicyErrors != System.Net.Security.SslPolicyErrors.None)
                    {
                        System.Diagnostics.Trace.WriteLine(string.Format("WebApiClientBase: invalid certificate '{0}'. {1}", strCertName, sslPolicyErrors));
                        return false;
                    }

                    // A null or empty list accepts any certificate that passed the platform
                    // checks.
                    if (acceptedCertificateSubjects == null || acceptedCertificateSubjects.Length == 0)
                    {
                        return true;
                    }

                    foreach (string strCertSubjectAccepted in acceptedCertificateSubjects)
                    {
                        if (strCertName.EndsWith(strCertSubjectAccepted))
                        {
                            return true;
                        }
                    }

                    // Reached only when no entry matched, and the rejected name is traced.
                    System.Diagnostics.Trace.WriteLine(string.Format("WebApiClientBase: unknown certificate subject '{0}'.", strCertName));
                    return false;
                }
            }
            ;
        }
    }
}
