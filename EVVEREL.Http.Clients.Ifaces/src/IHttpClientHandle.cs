/*
 * Disposable handle exposing an HttpClient, so callers can release it through a using block.
 */
using System;
using System.Net.Http;

namespace EVVEREL.Http.Clients.Ifaces
{
    public interface IHttpClientHandle : IDisposable
    {
        HttpClient HttpClient { get; }
    }
}
