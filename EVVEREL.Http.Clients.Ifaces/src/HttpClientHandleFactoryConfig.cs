/*
 * Holds client settings: an asynchronous token source and whether certificates are checked,
 * against which accepted subjects.
 */
using System;
using System.Threading.Tasks;

namespace EVVEREL.Http.Clients.Ifaces
{
    public class HttpClientHandleFactoryConfig
    {
        public Func<Task<string>> FuncTokenProvider { get; set; }

        public bool CheckIfCertificateIsValid { get; set; }

        public string[] AcceptedCertificateSubjects { get; set; }
    }
}
