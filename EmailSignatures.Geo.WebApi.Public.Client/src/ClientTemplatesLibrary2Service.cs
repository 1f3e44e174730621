/*
 * Reads and writes the current user's templates in the templates library through routes under
 * api/TemplatesLibrary2/User/Templates. A template is addressed by name and holds named files.
 * Listing, reading, writing and deleting all go through the base client's GET, stream GET, POST
 * and DELETE helpers. Metadata and thumbnail are read as ordinary files with fixed names, so they
 * share the file route.
 */
using EVVEREL.Http.Clients;
using EmailSignatures.Common;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace EmailSignatures.Geo.WebApi.Public.Client
{
    public class ClientTemplatesLibrary2Service : WebApiClientBase, IClientTemplatesLibrary2Service
    {
        public ClientTemplatesLibrary2Service(ITokenProviderService tokenProvider, string strWebApiUrl)
            : base(strWebApiUrl, HttpClientHandleFactoryConfigProvider.Create(tokenProvider))
        {
        }

        public async Task<IEnumerable<string>> GetAllTemplatesNamesAsync(CancellationToken cancellationToken)
        {
            return await GetAsync<IEnumerable<string>>("api/TemplatesLibrary2/User/Templates", cancellationToken);
        }

        public async Task<IEnumerable<string>> GetTemplateFilesAsync(string strTemplate, CancellationToken cancellationToken)
        {
            // Lists the file names inside one template; the template name is the last path
            // segment.
            return await GetAsync<IEnumerable<string>>($"api/TemplatesLibrary2/User/Templates/{strTemplate}", cancellationToken);
        }

        public async Task<StreamResponse> ReadFileAsync(string strTemplate, string strFile, CancellationToken cancellationToken)
        {
            // Returns a StreamResponse instead of a deserialized object, so the file content is
            // handed back as a stream.
            return await GetStreamAsync($"api/TemplatesLibrary2/User/Templates/{strTemplate}/{strFile}", cancellationToken);
        }

        public Task<StreamResponse> ReadMetadataAsync(string strTemplateName, CancellationToken cancellationToken)
        {
            // Uses the same route as ReadFileAsync with the file name fixed to 'metadata';
            // ReadThumbnailAsync does the same with 'thumbnail'.
            return ReadFileAsync(strTemplateName, "metadata", cancellationToken);
        }

        public Task<StreamResponse> ReadThumbnailAsync(string strTemplateName, CancellationToken cancellationToken)
        {
            return ReadFileAsync(strTemplateName, "thumbnail", cancellationToken);
        }

        public async Task DeleteTemplateAsync(string strTemplateName, CancellationToken cancellationToken)
        {
            // The route has no file segment, so the request targets the template itself, not a
            // single file.
            await DeleteAsync($"api/TemplatesLibrary2/User/Templates/{strTemplateName}", cancellationToken);
        }

        public async Task WriteFileAsync(string strTemplateName, string strFileName, Stream stream, CancellationToken cancellationToken)
        {
            // Posts the stream as the body for the named file of the template, on the same route
            // that ReadFileAsync reads from.
            await PostStreamAsync($"api/TemplatesLibrary2/User/Templates/{strTemplateName}/{strFileName}", stream, cancellationToken);
        }
    }
}
