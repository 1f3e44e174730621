using System;
using System.Threading;
using System.Threading.Tasks;
using EmailSignatures.Central.WebApi.v2.Client;
using EmailSignatures.Common;
using EmailSignatures.Common.Configuration;
using EmailSignatures.Geo.WebApi.Public.Client;
using EVVEREL.Configuration;
using EVVEREL.Configuration.Attributes;
using EVVEREL.Http.Clients;

namespace EmailSignatures.Example
{
	/// <summary>
	/// The example's settings, read from App.config.
	/// </summary>
	public class ExampleSettings
	{
		[AppSetting(SettingsNames.CentralWebApiUrl, Required = false)]
		public string CentralWebApiUrl { get; set; } = OAuthClientDefs.CentralWebApiUrl;
	}

	/// <summary>
	/// Signs in as the user of the first argument, asks the central web API for the tenant's
	/// regional web API, then reads the product info, searches the directory for the second
	/// argument and downloads the user's signatures.
	/// Usage: EmailSignatures.Example.exe user@address [search key]
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			if(args.Length < 1)
			{
				Console.Error.WriteLine("Usage: EmailSignatures.Example.exe user@address [search key]");
				return 2;
			}

			try
			{
				Run(args[0], args.Length > 1 ? args[1] : null).GetAwaiter().GetResult();
				return 0;
			}
			catch(WebApiClientException e)
			{
				Console.Error.WriteLine($"The service answered {(int)e.StatusCode} {e.StatusCode}: {e.Message}");
				return 1;
			}
		}

		private static async Task Run(string strUserAddress, string strSearchKey)
		{
			var settings = ConfigurationReader.Read<ExampleSettings>();
			var tokenProvider = new SignInStandIn(strUserAddress);

			var central = new WebApiClientCentralPublic(settings.CentralWebApiUrl, tokenProvider);
			var tenant = await central.ClientSignaturesRouter.GetTenantInfo(CancellationToken.None);
			Console.WriteLine($"Regional web API: {tenant.LocalWebApiUrl}");

			var geo = new WebApiClientGeoPublic(tokenProvider, tenant.LocalWebApiUrl);
			var product = await geo.ProductInfo.GetProductInfo(CancellationToken.None);
			Console.WriteLine($"Working mode: {product.WorkingMode}");

			foreach(var user in await geo.AzureAdUsers.GetUsersAsync(strSearchKey, CancellationToken.None))
				Console.WriteLine($"User: {user.DisplayName} <{user.PrimaryEmailAddress}>");

			var signatures = await geo.ClientSignatures.DownloadSignatures(null, CancellationToken.None);
			foreach(var signature in signatures.Signatures)
				Console.WriteLine($"Signature: {signature.DisplayName}");
			Console.WriteLine($"Signatures hash: {signatures.SignaturesHash}");
		}
	}
}
