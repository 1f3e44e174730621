/*
 * Rules are kept as two parts, server-side under api/Rules/ and client-side under
 * api/RulesClientSide/. Download reads both parts and joins them into one RulesModel. Upload runs
 * under a lease: InitUpload returns a lease id, then each part is serialized, hashed and sent as
 * blocks. Both block lists are committed next, and FinishUpload is sent last. A 409 Conflict is
 * turned into RulesUploadConflictException.
 */
using EVVEREL.Http.Clients;
using EVVEREL.Http.Clients.Ifaces;
using EVVEREL.Serializers;
using EmailSignatures.Common;
using EmailSignatures.Common.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace EmailSignatures.Geo.WebApi.Public.Client
{
    class RulesServiceClient : WebApiClientBase, IRulesServiceClient
    {
        /// <summary>
        /// Both constants end in '/' because block routes append 'Block' or 'BlockList', as in
        /// 'api/Rules/BlockList'.
        /// </summary>
        const string ServerRulesEndpoint = "api/Rules/";
        const string ClientRulesEndpoint = "api/RulesClientSide/";

        public RulesServiceClient(ITokenProviderService tokenProvider, string strLocalWebApiUrl)
            : base(strLocalWebApiUrl, HttpClientHandleFactoryConfigProvider.Create(tokenProvider))
        {
        }

        public async Task<RulesModel> DownloadRulesAsync(CancellationToken cancellationToken)
        {
            var serverRulesBlocksList = await GetAsync<RulesPayloadModel>(ServerRulesEndpoint, cancellationToken);
            var clientRulesBlocksList = await GetAsync<RulesPayloadModel>(ClientRulesEndpoint, cancellationToken);

            return new RulesModel()
            {
                ServerRules = serverRulesBlocksList.GetRulesContainer<RulesContainer>(),
                ClientRules = clientRulesBlocksList.GetRulesContainer<RulesContainerClientSide>(),
                Properties = new RulesPropertiesModel(serverRulesBlocksList.Properties, clientRulesBlocksList.Properties),
            };
        }

        public async Task<RulesPropertiesModel> UploadRulesAsync(RulesModel rules, CancellationToken cancellationToken)
        {
            // The lease is opened before the try block, so a failed InitUpload sends no
            // FinishUpload. Null Properties sends both hashes as empty values.
            var transaction = await CreateUploadTransactionAsync(rules.Properties?.ServerRulesHash, rules.Properties?.ClientRulesHash, cancellationToken);
            try
            {
                // All blocks of both parts are sent before any BlockList request, so a failure
                // while sending blocks means no list is sent.
                var (serverBlocks, strLastServerRulesETag) = await UploadBlocks(ServerRulesEndpoint, rules.ServerRules, transaction.LeaseId, cancellationToken);
                var (clientBlocks, strLastClientRulesETag) = await UploadBlocks(ClientRulesEndpoint, rules.ClientRules, transaction.LeaseId, cancellationToken);

                // The lists are sent with CancellationToken.None, so cancelling the caller's token
                // does not stop them once the blocks are out.
                var serverRulesUploaded = await UploadBlocksList(ServerRulesEndpoint, serverBlocks, strLastServerRulesETag, transaction.LeaseId);
                var clientRulesUploaded = await UploadBlocksList(ClientRulesEndpoint, clientBlocks, strLastClientRulesETag, transaction.LeaseId);

                return new RulesPropertiesModel(serverRulesUploaded, clientRulesUploaded);
            }
            finally
            {
                // FinishUpload runs after success or failure. Any error it raises is swallowed, so
                // it cannot replace the upload's result or exception.
                try
                {
                    await CompleteUploadTransactionAsync(transaction.LeaseId);
                }
                catch
                {
                }
            }
        }

        async Task<RulesTransactionModel> CreateUploadTransactionAsync(string strLastServerRulesHash, string strLastClientRulesHash, CancellationToken cancellationToken)
        {
            // Base64 can contain '+', '/' and '=', which UrlEncode turns into %2B, %2F and %3D. A
            // null hash stays null and is interpolated as an empty value.
            strLastServerRulesHash = WebUtility.UrlEncode(strLastServerRulesHash);
            strLastClientRulesHash = WebUtility.UrlEncode(strLastClientRulesHash);
            return await PostAsync<RulesTransactionModel, object>($"api/Rules/InitUpload?serverRulesHash={strLastServerRulesHash}&clientRulesHash={strLastClientRulesHash}", null, cancellationToken);
        }

        /// <summary>
        /// Uses CancellationToken.None, so the lease is ended even after the caller has cancelled.
        /// </summary>
        protected virtual async Task CompleteUploadTransactionAsync(string strLeaseId)
        {
            await PostAsync<object>($"api/Rules/FinishUpload?leaseId={strLeaseId}", null, CancellationToken.None);
        }

        /// <summary>
        /// PUTs the blocks of one part in order under one lease. It returns their ids in that
        /// order, together with the Base64 MD5 hash of the whole serialized part.
        /// </summary>
        async Task<(List<string> blocksList, string strServerHash)> UploadBlocks<TRulesContainer>(string strEndpoint, TRulesContainer rules, string strLeaseId, CancellationToken cancellationToken) where TRulesContainer: class, new()
        {
            var blocks = CreatePayloadBlocks(rules, out var strHash);

            foreach (var block in blocks)
            {
                await PutAsync($"{strEndpoint}Block?leaseId={strLeaseId}", block, cancellationToken);
            }

            return (blocks.Select(b => b.BlockID).ToList(), strHash);
        }

        Task<RulesPayloadPropertiesModel> UploadBlocksList(string strEndpoint, List<string> blocksList, string strHash, string strLeaseId)
        {
            strHash = WebUtility.UrlEncode(strHash);
            return PutAsync<RulesPayloadPropertiesModel, List<string>>($"{strEndpoint}BlockList?leaseId={strLeaseId}&hash={strHash}", blocksList, CancellationToken.None);
        }

        IEnumerable<PayloadBlockModel> CreatePayloadBlocks<TRulesContainer>(TRulesContainer rules, out string strHash) where TRulesContainer: class, new()
        {
            // The hash and the blocks are both made from these same UTF-8 bytes, so the hash
            // matches the data that is sent.
            var strSerialized = CSerializerString<TRulesContainer>.SerializeWcf(rules);
            var rgSerialized = Encoding.UTF8.GetBytes(strSerialized);
            using (var md5 = MD5.Create())
            {
                // MD5 gives 16 bytes, which Base64 writes as 24 characters ending in '=='.
                var hash = md5.ComputeHash(rgSerialized);
                strHash = Convert.ToBase64String(hash);
            }

            // Blocks are at most 2 MiB; a 5 MiB payload becomes three blocks of 2, 2 and 1 MiB.
            return PayloadBlockModel.CreateBlocks(rgSerialized, 2 * 1024 * 1024);
        }

        /// <summary>
        /// A 409 whose body reads as a non-null RulesPropertiesModel becomes
        /// RulesUploadConflictException carrying that model. Any other status, or a conflict body
        /// that reads as null, goes to the base handler.
        /// </summary>
        protected override async Task HandleError(HttpResponseMessage response)
        {
            if (response.StatusCode == HttpStatusCode.Conflict)
            {
                var lastState = await response.Content.ReadAsAsync<RulesPropertiesModel>();
                if (null != lastState)
                {
                    throw new RulesUploadConflictException(lastState);
                }
            }

            await base.HandleError(response);
        }
    }

    public class RulesUploadConflictException : WebApiClientException
    {
        /// <summary>
        /// When thrown by HandleError this is never null, because that path checks for null first.
        /// </summary>
        public RulesPropertiesModel LastRulesUploadInfo { get; private set; }

        public RulesUploadConflictException(RulesPropertiesModel lastRulesUploadInfo) 
            : base(HttpStatusCode.Conflict, "Conflict")
        {
            this.LastRulesUploadInfo = lastRulesUploadInfo;
        }
    }
}
