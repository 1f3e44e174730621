/*
 * Looks up a certificate by thumbprint in the local machine's personal store, opened read-only,
 * and returns the first match or throws when none exists.
 */
using C2Common;
using System;
using System.Security.Cryptography.X509Certificates;

namespace EmailSignatures.Common
{
    public class X509CertificateProvider
    {
        public X509Certificate2 GetCertificate(string strCertificateThumprint)
        {
            // Rejects a null or empty thumbprint before the store is opened.
            Ensure.ParamNotNullOrEmpty(strCertificateThumprint, nameof(strCertificateThumprint));

            var store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadOnly);
            // validOnly is false, so expired or untrusted certificates are returned as well.
            var certificates = store.Certificates.Find(X509FindType.FindByThumbprint, strCertificateThumprint, false);
            store.Close();

            // An empty result becomes an ArgumentException naming the thumbprint parameter.
            if (certificates.Count == 0)
                throw new ArgumentException("Certificate for given thumbprint was not found", nameof(strCertificateThumprint));

            return certificates[0];
        }
    }
}
