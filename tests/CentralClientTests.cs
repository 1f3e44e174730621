/*
 * Runs the central web API client against a live service at Stub.Url: the router must name that
 * same address as the regional API, with signatures enabled and no error, and the tenant lookup
 * must return the caller's tenant.
 */
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using EmailSignatures.Central.WebApi.v2.Client;
using EmailSignatures.Common.Models;
using EVVEREL.Http.Clients;
using Xunit;

namespace EmailSignatures.Tests
{
	public class CentralClientTests
	{
		private static readonly IWebApiClientCentralPublic Central = new WebApiClientCentralPublic(Stub.Url, new Token());

		[Fact]
		public async Task RouterGivesTheRegionalAddress()
		{
			var info = await Central.ClientSignaturesRouter.GetTenantInfo(CancellationToken.None);
			Assert.Equal((Stub.Url, false, null), (info.LocalWebApiUrl, info.ClientSignaturesDisabled, info.ErrorMessage));

			// A token for a user the service doesn't know must make the call fail with
			// Unauthorized instead of giving tenant info.
			var stranger = new WebApiClientCentralPublic(Stub.Url, new Token("eve@elsewhere.example"));
			var e = await Assert.ThrowsAsync<WebApiClientException>(() => stranger.ClientSignaturesRouter.GetTenantInfo());
			Assert.Equal(HttpStatusCode.Unauthorized, e.StatusCode);
		}

		[Fact]
		public async Task TenantsServiceFindsTheCallersTenant()
		{
			var tenant = await Central.TenantsService.FindTenantAsync(CancellationToken.None);
			Assert.Equal(("7f3c2a10-0000-4000-8000-000000000001", "Contoso", SignatureStampingMode.Hybrid), (tenant.TenantID, tenant.DisplayName, tenant.SignatureStampingMode));
			Assert.Equal(2024, tenant.RegistrationTime.Year);
		}
	}
}
