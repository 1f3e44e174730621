/*
 * Wraps an HttpClient to send JSON requests for GET, PUT, POST, PATCH and DELETE. Each public
 * method builds a new HttpRequestMessage for a URI relative to the base address. When there is a
 * body, it serializes it with a JsonMediaTypeFormatter, optionally with a caller-chosen
 * TypeNameHandling. It then awaits PrepareRequest to add headers, sends through the shared client
 * and disposes the response. On success the typed overloads deserialize the body with ReadAsAsync.
 * On failure every method awaits HandleError, then returns normally (default for typed results),
 * so whether a failure surfaces as an exception depends on the error handler.
 */
using Newtonsoft.Json;

using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

using EVVEREL.Patterns;

namespace EVVEREL.Http.Clients
{
	/// <summary>
	/// Subclasses can change header preparation and failure handling by overriding the two
	/// protected virtual methods, and can reach the client, handler and token provider through the
	/// protected fields.
	/// </summary>
	public class WebApiClientBase2
	{
		#region Constructors:

		/// <summary>
		/// Only the error handler is optional; a null token provider is accepted and simply means
		/// no Authorization header is sent.
		/// </summary>
		public WebApiClientBase2
		( HttpClient httpClient
        , string strBaseUrl
        , Func<Task<string>> funcTokenProvider
		, Ifaces.IHttpClientErrorHandler errorHandler = null
		)
		{
            // Runs before any field is assigned or the client's BaseAddress is touched.
            Ensure.ParamNotNull(httpClient, nameof(httpClient));
            m_httpClient = httpClient;
			// A null argument is replaced by a new HttpErrorHandler, so after construction the
			// handler is non-null unless a subclass overwrites the field.
			m_httpErrorHandler = errorHandler == null ? new HttpErrorHandler() : errorHandler;
            m_funcTokenProvider = funcTokenProvider;

			httpClient.BaseAddress = new Uri(strBaseUrl);
		}
        #endregion // Constructors.

        #region Public methods:

        #region GetAsync:
        public async Task GetAsync( string strRequestUri, CancellationToken cancellationToken )
        {
            var requestMessage = new HttpRequestMessage( HttpMethod.Get, strRequestUri );

			// Must be awaited before SendAsync, because the token is fetched asynchronously and
			// the headers have to be on the message when it is sent.
			await PrepareRequest( requestMessage );

            // The using block disposes the response and its content as soon as the status has been
            // checked or the body read.
            using( var response = await m_httpClient.SendAsync( requestMessage, cancellationToken ) )
            {
                if( !response.IsSuccessStatusCode )
                {
                    // If the handler returns without throwing, this method completes as a success.
                    await HandleError( response );
                }
            }
        }

        public async Task<T> GetAsync<T>( string strRequestUri, CancellationToken cancellationToken )
        {
            var requestMessage = new HttpRequestMessage( HttpMethod.Get, strRequestUri );

            await PrepareRequest( requestMessage );

            using( var response = await m_httpClient.SendAsync( requestMessage, cancellationToken ) )
            {
                if( response.IsSuccessStatusCode )
                {
                    // The body is read inside the using block, before the response is disposed;
                    // the formatter used is chosen by the response's content type.
                    return await response.Content.ReadAsAsync<T>( cancellationToken );
                }
                else
                {
                    await HandleError( response );
                    // Reached only when HandleError returns instead of throwing. The caller then
                    // gets null for reference types or, for example, 0 for int, which cannot be
                    // told apart from a successful response carrying that value.
                    return default( T );
                }
            }
        }
        #endregion // GetAsync.

        #region PutAsync:
        public async Task PutAsync<T>( string strRequestUri, T data, CancellationToken cancellationToken )
        {
            var requestMessage = new HttpRequestMessage( HttpMethod.Put, strRequestUri );
            // A fresh formatter with default serializer settings is created for each call; it
            // writes the body as JSON and sets the request's content type.
            requestMessage.Content = new ObjectContent<T>( data, new JsonMediaTypeFormatter() );

            await PrepareRequest( requestMessage );

            using( var response = await m_httpClient.SendAsync( requestMessage, cancellationToken ) )
            {
                if( !response.IsSuccessStatusCode )
                {
                    await HandleError( response );
                }
            }
        }

        public async Task<TResult> PutAsync<TResult, TData>( string strRequestUri, TData data, CancellationToken cancellationToken )
        {
            var requestMessage = new HttpRequestMessage( HttpMethod.Put, strRequestUri );
            requestMessage.Content = new ObjectContent<TData>( data, new JsonMediaTypeFormatter() );

            await PrepareRequest( requestMessage );

            using( var response = await m_httpClient.SendAsync( requestMessage, cancellationToken ) )
            {
                if( response.IsSuccessStatusCode )
                {
                    return await response.Content.ReadAsAsync<TResult>( cancellationToken );
                }
                else
                {
                    await HandleError( response );
                    return default( TResult );
                }
            }
        }

        /// <summary>
        /// Same as the plain PutAsync, except that typeNameHandling decides whether Json.NET writes
        /// type metadata into the payload.
        /// </summary>
        public async Task PutAsync<T>( string strRequestUri, T data, TypeNameHandling typeNameHandling, CancellationToken cancellationToken )
        {
            var requestMessage = new HttpRequestMessage( HttpMethod.Put, strRequestUri );
            // The new JsonSerializerSettings replaces the formatter's default settings outright,
            // so only TypeNameHandling differs from a fresh JsonSerializerSettings.
            requestMessage.Content = new ObjectContent<T>( data, new JsonMediaTypeFormatter { SerializerSettings = new JsonSerializerSettings {TypeNameHandling = typeNameHandling} } );

            await PrepareRequest( requestMessage );

            using( var response = await m_httpClient.SendAsync( requestMessage, cancellationToken ) )
            {
                if( !response.IsSuccessStatusCode )
                {
                    await HandleError( response );
                }
            }
        }

        /// <summary>
        /// Type-name handling applies only to the outgoing body; the response is still read with
        /// ReadAsAsync's default formatters.
        /// </summary>
        public async Task<TResult> PutAsync<TResult, TData>( string strRequestUri, TData data, TypeNameHandling typeNameHandling, CancellationToken cancellationToken )
        {
            var requestMessage = new HttpRequestMessage( HttpMethod.Put, strRequestUri );
            requestMessage.Content = new ObjectContent<TData>( data, new JsonMediaTypeFormatter { SerializerSettings = new JsonSerializerSettings {TypeNameHandling = typeNameHandling} } );

			await PrepareRequest( requestMessage );

            using( var response = await m_httpClient.SendAsync( requestMessage, cancellationToken ) )
            {
                if( response.IsSuccessStatusCode )
                {
                    return await response.Content.ReadAsAsync<TResult>( cancellationToken );
                }
                else
                {
                    await HandleError( response );
                    return default( TResult );
                }
            }
        }
        #endregion // PutAsync.

        #region PostAsync:
        /// <summary>
        /// Fire-and-forget POST: the response body is ignored and only the status code is checked.
        /// </summary>
        public async Task PostAsync<T>( string strRequestUri, T data, CancellationToken cancellationToken )
        {
            var requestMessage = new HttpRequestMessage( HttpMethod.Post, strRequestUri );
            requestMessage.Content = new ObjectContent<T>( data, new JsonMediaTypeFormatter() );

			await PrepareRequest( requestMessage );

            using( var response = await m_httpClient.SendAsync( requestMessage, cancellationToken ) )
            {
                if( !response.IsSuccessStatusCode )
                {
                    await HandleError( response );
                }
            }
        }
        public async Task<TResult> PostAsync<TResult, TData>( string strRequestUri, TData param, CancellationToken cancellationToken )
        {
            var requestMessage = new HttpRequestMessage( HttpMethod.Post, strRequestUri );
            requestMessage.Content = new ObjectContent<TData>( param, new JsonMediaTypeFormatter() );

            await PrepareRequest( requestMessage );

            using( var response = await m_httpClient.SendAsync( requestMessage, cancellationToken ) )
            {
                if( response.IsSuccessStatusCode )
                {
                    return await response.Content.ReadAsAsync<TResult>( cancellationToken );
                }
                else
                {
                    await HandleError( response );
                    return default( TResult );
                }
            }
        }

        /// <summary>
        /// POST counterpart of the type-name-aware PutAsync overload.
        /// </summary>
        public async Task PostAsync<T>( string strRequestUri, T data, TypeNameHandling typeNameHandling, CancellationToken cancellationToken )
        {
            var requestMessage = new HttpRequestMessage( HttpMethod.Post, strRequestUri );
            requestMessage.Content = new ObjectContent<T>( data, new JsonMediaTypeFormatter { SerializerSettings = new JsonSerializerSettings {TypeNameHandling = typeNameHandling} } );

            await PrepareRequest( requestMessage );

            using( var response = await m_httpClient.SendAsync( requestMessage, cancellationToken ) )
            {
                if( !response.IsSuccessStatusCode )
                {
                    await HandleError( response );
                }
            }
        }

        public async Task<TResult> PostAsync<TResult, TData>( string strRequestUri, TData param, TypeNameHandling typeNameHandling, CancellationToken cancellationToken )
        {
            var requestMessage = new HttpRequestMessage( HttpMethod.Post, strRequestUri );
            requestMessage.Content = new ObjectContent<TData>( param, new JsonMediaTypeFormatter { SerializerSettings = new JsonSerializerSettings {TypeNameHandling = typeNameHandling} } );

			await PrepareRequest( requestMessage );

            using( var response = await m_httpClient.SendAsync( requestMessage, cancellationToken ) )
            {
                if( response.IsSuccessStatusCode )
                {
                    return await response.Content.ReadAsAsync<TResult>( cancellationToken );
                }
                else
                {
                    await HandleError( response );
                    return default( TResult );
                }
            }
        }
        #endregion // PostAsync.

        #region PatchAsync:
        public async Task PatchAsync<T>( string strRequestUri, T data, CancellationToken cancellationToken )
        {
            // PATCH is built from its method name string rather than a predefined HttpMethod
            // instance.
            var requestMessage = new HttpRequestMessage( new HttpMethod("PATCH"), strRequestUri );
            requestMessage.Content = new ObjectContent<T>( data, new JsonMediaTypeFormatter() );

			await PrepareRequest( requestMessage );

            using( var response = await m_httpClient.SendAsync( requestMessage, cancellationToken ) )
            {
                if( !response.IsSuccessStatusCode )
                {
                    await HandleError( response );
                }
            }
        }
        /// <summary>
        /// Sends param as the PATCH body and deserializes the success body as TResult.
        /// </summary>
        public async Task<TResult> PatchAsync<TResult, TData>( string strRequestUri, TData param, CancellationToken cancellationToken )
        {
            var requestMessage = new HttpRequestMessage( new HttpMethod("PATCH"), strRequestUri );
            requestMessage.Content = new ObjectContent<TData>( param, new JsonMediaTypeFormatter() );

            await PrepareRequest( requestMessage );

            using( var response = await m_httpClient.SendAsync( requestMessage, cancellationToken ) )
            {
                if( response.IsSuccessStatusCode )
                {
                    return await response.Content.ReadAsAsync<TResult>( cancellationToken );
                }
                else
                {
                    await HandleError( response );
                    return default(TResult);
                }
            }
        }
        #endregion // PatchAsync.

        #region DeleteAsync:
        /// <summary>
        /// Sends no body; only the headers from PrepareRequest go with the request.
        /// </summary>
        public async Task DeleteAsync( string strRequestUri, CancellationToken cancellationToken )
        {
            var requestMessage = new HttpRequestMessage( HttpMethod.Delete, strRequestUri );

			await PrepareRequest( requestMessage );

            using( var response = await m_httpClient.SendAsync( requestMessage, cancellationToken ) )
            {
                if( !response.IsSuccessStatusCode )
                {
                    await HandleError( response );
                }
            }
        }
        #endregion // DeleteAsync.

        #endregion // Public methods.

        #region Protected methods:
        /// <summary>
        /// The base version only delegates to the stored handler; an override can log, throw or
        /// swallow failures for every public method at once.
        /// </summary>
        protected virtual async Task HandleError( HttpResponseMessage response )
        {
            // Guards against a subclass having set the field to null, since the constructor alone
            // never leaves it null.
            if( m_httpErrorHandler != null  )
            {
                await m_httpErrorHandler.HandleError( response );
            }
        }

        /// <summary>
        /// Called once per request on a freshly built message, so the Accept entry is added exactly
        /// once for each send.
        /// </summary>
        protected virtual async Task PrepareRequest( HttpRequestMessage httpRequestMessage )
        {
            httpRequestMessage.Headers.Accept.Add( new MediaTypeWithQualityHeaderValue("application/json" ) );

			if ( m_funcTokenProvider != null )
			{
                // The provider is called on every request, with no caching here, so any token
                // reuse or refresh has to happen inside the delegate.
                var strToken = await m_funcTokenProvider();
                // The header becomes "Bearer <token>"; a null or empty token still produces the
                // header, just without a usable credential.
                httpRequestMessage.Headers.Authorization = new AuthenticationHeaderValue( "Bearer", strToken );
			}
        }
        #endregion // Protected methods

        #region Data members:
        /// <summary>
        /// Shared by all calls on this instance, so its BaseAddress and default headers apply to
        /// every request made here.
        /// </summary>
        protected HttpClient m_httpClient;
        /// <summary>
        /// Set in the constructor to either the supplied handler or a new HttpErrorHandler.
        /// </summary>
        protected Ifaces.IHttpClientErrorHandler m_httpErrorHandler;
        /// <summary>
        /// May be null, in which case PrepareRequest skips the Authorization header.
        /// </summary>
        protected Func<Task<string>> m_funcTokenProvider;
        #endregion // Data members.
    }
}
