/*
 * Contract for a per-user template store. Templates are listed by name, each holds named files
 * that are read as streams and written from streams, and a whole template can be deleted.
 */
using EVVEREL.Http.Clients;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace EmailSignatures.Geo.WebApi.Public.Client
{
    public interface IClientTemplatesLibrary2Service
    {
        Task<IEnumerable<string>> GetAllTemplatesNamesAsync(CancellationToken cancellationToken);
        Task<IEnumerable<string>> GetTemplateFilesAsync(string strTemplateName, CancellationToken cancellationToken);
        Task<StreamResponse> ReadFileAsync(string strTemplateName, string strFileName, CancellationToken cancellationToken);
        /// <summary>
        /// Metadata and thumbnail are files of the template, read under fixed names.
        /// </summary>
        Task<StreamResponse> ReadMetadataAsync(string strTemplateName, CancellationToken cancellationToken);
        Task<StreamResponse> ReadThumbnailAsync(string strTemplateName, CancellationToken cancellationToken);
        Task DeleteTemplateAsync(string strTemplateName, CancellationToken cancellationToken);
        Task WriteFileAsync(string strTemplateName, string strFileName, Stream stream, CancellationToken cancellationToken);
    }
}
