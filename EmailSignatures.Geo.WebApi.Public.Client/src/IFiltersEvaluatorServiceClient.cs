/*
 * Contract for evaluating a user filter on the server and returning a true or false result.
 */
using EmailSignatures.Geo.WebApi.Public.Abstract;
using System.Threading;
using System.Threading.Tasks;

namespace EmailSignatures.Geo.WebApi.Public.Client
{
    public interface IFiltersEvaluatorServiceClient
    {
        Task<bool> Evaluate(EvaluateUserFilterRequest request, CancellationToken ct);
    }
}
