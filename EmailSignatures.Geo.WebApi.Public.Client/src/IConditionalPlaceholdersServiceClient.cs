/*
 * Contract for listing, reading, uploading, renaming and removing the user's conditional
 * placeholder files.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using EVVEREL.Http.Clients;

namespace EmailSignatures.Geo.WebApi.Public.Client
{
    public interface IConditionalPlaceholdersServiceClient
    {
        Task<IEnumerable<string>> EnumNamesAsync(CancellationToken cancellationToken);
        Task<StreamResponse> ReadAsync(string strFileName, CancellationToken cancellationToken);
        Task UploadAsync(string strFileName, Stream stream, CancellationToken cancellationToken);
        /// <summary>
        /// Writes the stream under the new name, then removes the old name unless the two names
        /// match ignoring case.
        /// </summary>
        Task UpdateAsync(string strOldFileName, string strNewFileName, Stream stream, CancellationToken cancellationToken);
        Task RemoveAsync(string strFileName, CancellationToken cancellationToken);
    }
}
