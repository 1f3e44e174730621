/*
 * Handles the current user's conditional placeholder files over REST. UpdateAsync is built from
 * UploadAsync and RemoveAsync instead of a single server call, and each of the other methods maps
 * to one request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using EVVEREL.Http.Clients;
using EmailSignatures.Common;

namespace EmailSignatures.Geo.WebApi.Public.Client
{
    /// <summary>
    /// Manages conditional placeholder files of the current user, addressed by file name in the URL
    /// path; the name is escaped as one path segment.
    /// </summary>
    public class ConditionalPlaceholdersServiceClient : WebApiClientBase, IConditionalPlaceholdersServiceClient
    {
        public ConditionalPlaceholdersServiceClient(ITokenProviderService tokenProvider, string strWebApiUrl)
            : base(strWebApiUrl, HttpClientHandleFactoryConfigProvider.Create(tokenProvider))
        {
        }

        public async Task<IEnumerable<string>> EnumNamesAsync(CancellationToken cancellationToken)
        {
            return await GetAsync<IEnumerable<string>>("api/ConditionalPlaceholders/User/Placeholders", cancellationToken);
        }

        public async Task<StreamResponse> ReadAsync(string strFileName, CancellationToken cancellationToken)
        {
            // For example, 'my file/a.txt' becomes 'my%20file%2Fa.txt', so spaces and slashes
            // cannot split the route. A null name makes Uri.EscapeDataString throw
            // ArgumentNullException before any request is sent.
            return await GetStreamAsync($"api/ConditionalPlaceholders/User/Placeholders/{Uri.EscapeDataString(strFileName)}", cancellationToken);
        }

        public async Task UploadAsync(string strFileName, Stream stream, CancellationToken cancellationToken)
        {
            await PostStreamAsync($"api/ConditionalPlaceholders/User/Placeholders/{Uri.EscapeDataString(strFileName)}", stream, cancellationToken);
        }

        public async Task UpdateAsync(string strOldFileName, string strNewFileName, Stream stream, CancellationToken cancellationToken)
        {
            // The new file is written first, so a failed upload leaves the old file in place. If
            // the later delete fails, files exist under both names.
            await UploadAsync(strNewFileName, stream, cancellationToken);
            // Names that differ only in case, such as 'Offer.txt' and 'offer.TXT', compare equal
            // here. No delete follows, and the upload is the only request.
            if (0 == string.Compare(strNewFileName, strOldFileName, StringComparison.InvariantCultureIgnoreCase))
            {
                return;
            }

            await RemoveAsync(strOldFileName, cancellationToken);
        }

        public async Task RemoveAsync(string strFileName, CancellationToken cancellationToken)
        {
            await DeleteAsync($"api/ConditionalPlaceholders/User/Placeholders/{Uri.EscapeDataString(strFileName)}", cancellationToken);
        }
    }
}
