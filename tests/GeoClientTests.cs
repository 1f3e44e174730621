/*
 * Exercises the Geo web API clients against the running service stub at Stub.Url. Each client
 * authenticates through Token, whose access token is just the user's address. The tests cover
 * signature download with hash short-circuiting, user and group lookups, product info, template
 * files, conditional placeholder files, filter evaluation, user attributes, rules upload with
 * conflict detection, and the obsolete client base. Several tests write through one client and
 * read back through another, so they depend on state the stub keeps between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using EmailSignatures.Common;
using EmailSignatures.Common.Models;
using EmailSignatures.Geo.WebApi.Public.Abstract;
using EmailSignatures.Geo.WebApi.Public.Client;
using ER.Shared.Settings.Filters;
using EVVEREL.Http.Clients;
using Xunit;

namespace EmailSignatures.Tests
{
	public class GeoClientTests
	{
		private static readonly CancellationToken None = CancellationToken.None;

		/// <summary>
		/// Builds a fresh public client for the given user. The address decides which signatures,
		/// rules, attributes and errors the stub returns.
		/// </summary>
		private static IWebApiClientGeoPublic Geo(string strUser = "ann@contoso.example") => new WebApiClientGeoPublic(new Token(strUser), Stub.Url);

		/// <summary>
		/// Awaits the stream call and reads the whole body as text. Both the response and the
		/// reader are disposed before returning. StreamReader assumes UTF-8 unless the stream
		/// carries a byte order mark.
		/// </summary>
		private static async Task<string> ReadText(Task<StreamResponse> call)
		{
			using(var response = await call)
			using(var reader = new StreamReader(await response.GetStreamAsync()))
				return reader.ReadToEnd();
		}

		/// <summary>
		/// Wraps the UTF-8 bytes of the text in a MemoryStream, to serve as the upload body for
		/// file writes.
		/// </summary>
		private static Stream Text(string strText) => new MemoryStream(Encoding.UTF8.GetBytes(strText));

		[Fact]
		public async Task SignaturesDownloadThenUnchangedByHash()
		{
			// A download without a hash returns every signature for the user in order, a back-off
			// time of 1800, and a hash of 64 lowercase hex characters.
			var first = await Geo().ClientSignatures.DownloadSignatures();
			Assert.Equal(new[] { "sig-default", "sig-sales" }, first.Signatures.Select(s => s.ID));
			Assert.Equal(("Sales", 1800), (first.Signatures[1].DisplayName, first.BackOffTime));
			Assert.Matches("^[0-9a-f]{64}$", first.SignaturesHash);

			// Sending the last hash back returns the same hash with an empty list, which means
			// nothing changed since that download.
			var again = await Geo().ClientSignatures.DownloadSignatures(first.SignaturesHash);
			Assert.Equal(first.SignaturesHash, again.SignaturesHash);
			Assert.Empty(again.Signatures);

			// A different user sending ann's hash still gets a full list of his own, here only the
			// default signature.
			var bob = await Geo("bob@contoso.example").ClientSignatures.DownloadSignatures(first.SignaturesHash);
			Assert.Equal("sig-default", bob.Signatures.Single().ID);
		}

		[Fact]
		public async Task UsersAreListedSearchedAndRead()
		{
			var users = Geo().AzureAdUsers;
			// A null search key lists all three stub users.
			Assert.Equal(3, (await users.GetUsersAsync(null, None)).Count);
			var found = (await users.GetUsersAsync("Ann Archer", None)).Single();
			Assert.Equal(("u-ann", "ann@contoso.example"), (found.ObjectID, found.PrimaryEmailAddress));
			// The '&' stays part of the key, so the name "Ann&Bob" matches no user.
			Assert.Empty(await users.GetUsersAsync("Ann&Bob", None));

			var bob = await users.GetUserAsync("bob@contoso.example", None);
			Assert.Equal(("Bob Baker", "Engineer"), (bob.DisplayName, bob.JobTitle));
			// An unknown address becomes a WebApiClientException carrying 404 and the server's
			// message text, with the '+' in the address kept intact.
			var e = await Assert.ThrowsAsync<WebApiClientException>(() => users.GetUserAsync("nobody+x@contoso.example", None));
			Assert.Equal((HttpStatusCode.NotFound, "User 'nobody+x@contoso.example' was not found."), (e.StatusCode, e.Message));
		}

		[Fact]
		public async Task GroupsAreSearchedWithAnEscapedKey()
		{
			var groups = Geo().AzureAdGroups;
			// An empty key, like null for users, returns all three groups.
			Assert.Equal(3, (await groups.GetGroupsAsync("", None)).Count);
			// The group is found only if "R&D Lab" reaches the server as one key, '&' included.
			var group = (await groups.GetGroupsAsync("R&D Lab", None)).Single();
			Assert.Equal(("g-rnd", "rnd@contoso.example", true), (group.ObjectID, group.EmailAddress, group.IsMailEnabled));
		}

		[Fact]
		public async Task ProductInfoIsRead()
		{
			var info = await Geo().ProductInfo.GetProductInfo(None);
			Assert.Equal(ProductWorkingMode.Retail, info.WorkingMode);
			Assert.Equal(new[] { "extension_costCenter", "extension_pronouns" }, info.ExtensionProperties);
		}

		[Fact]
		public async Task TemplatesLibraryWritesListsReadsAndDeletes()
		{
			var library = new ClientTemplatesLibrary2Service(new Token("cleo@contoso.example"), Stub.Url);
			// A template is a named set of files. The file named metadata is read back through
			// ReadMetadataAsync rather than ReadFileAsync.
			await library.WriteFileAsync("letter", "body.html", Text("<p>Hi</p>"), None);
			await library.WriteFileAsync("letter", "metadata", Text("{\"v\":1}"), None);

			Assert.Contains("letter", await library.GetAllTemplatesNamesAsync(None));
			Assert.Equal(new[] { "body.html", "metadata" }, (await library.GetTemplateFilesAsync("letter", None)).OrderBy(f => f));
			Assert.Equal("<p>Hi</p>", await ReadText(library.ReadFileAsync("letter", "body.html", None)));
			Assert.Equal("{\"v\":1}", await ReadText(library.ReadMetadataAsync("letter", None)));
			// No thumbnail was written for this template, so reading one gives 404.
			var e = await Assert.ThrowsAsync<WebApiClientException>(() => library.ReadThumbnailAsync("letter", None));
			Assert.Equal(HttpStatusCode.NotFound, e.StatusCode);

			// Deleting the template removes its name from the listing.
			await library.DeleteTemplateAsync("letter", None);
			Assert.DoesNotContain("letter", await library.GetAllTemplatesNamesAsync(None));
		}

		[Fact]
		public async Task ConditionalPlaceholdersLifecycle()
		{
			var placeholders = new ConditionalPlaceholdersServiceClient(new Token("bob@contoso.example"), Stub.Url);
			await placeholders.UploadAsync("title.xml", Text("v1"), None);
			Assert.Equal("v1", await ReadText(placeholders.ReadAsync("title.xml", None)));

			// UpdateAsync renames and replaces the content in one call, so only the new name is
			// listed afterwards.
			await placeholders.UpdateAsync("title.xml", "job.xml", Text("v2"), None);
			Assert.Equal(new[] { "job.xml" }, await placeholders.EnumNamesAsync(None));
			Assert.Equal("v2", await ReadText(placeholders.ReadAsync("job.xml", None)));

			// A new name that differs only in case is the same file: it is not removed.
			await placeholders.UpdateAsync("job.xml", "JOB.xml", Text("v3"), None);
			Assert.Equal("v3", await ReadText(placeholders.ReadAsync("job.xml", None)));

			// Removing the only file leaves the user's list empty.
			await placeholders.RemoveAsync("job.xml", None);
			Assert.Empty(await placeholders.EnumNamesAsync(None));
		}

		[Fact]
		public async Task FiltersAreEvaluatedForTheSender()
		{
			// Token() defaults to ann. The sender being judged is described only by the request's
			// Id and SmtpAddress.
			var evaluator = new FiltersEvaluatorServiceClient(new Token(), Stub.Url);
			Task<bool> Evaluate(FilterUser filter, string strId, string strAddress) =>
				evaluator.Evaluate(new EvaluateUserFilterRequest { Filter = filter, Sender = new SenderDesc { Id = strId, SmtpAddress = strAddress } }, None);

			// A sender can be identified by SMTP address alone. Cleo's address is a member of
			// g-sales, while the object ID u-bob is not.
			Assert.True(await Evaluate(new FilterUserIsMemberOfGroupEx("g-sales", EnumPersonType.PersonTypeSender, "Sales Team"), null, "cleo@contoso.example"));
			Assert.False(await Evaluate(new FilterUserIsMemberOfGroupEx("g-sales", EnumPersonType.PersonTypeSender, "Sales Team"), "u-bob", null));
			// The AD-user filter matches bob by object ID. Ann's address does not satisfy a filter
			// naming bob.
			Assert.True(await Evaluate(new FilterUserIsAdUserEx("u-bob", EnumPersonType.PersonTypeSender, "bob@contoso.example", "Bob"), "u-bob", null));
			Assert.False(await Evaluate(new FilterUserIsAdUserEx("u-bob", EnumPersonType.PersonTypeSender, "bob@contoso.example", "Bob"), null, "ann@contoso.example"));
			// FilterAllUsers holds for any sender, even one the stub does not know.
			Assert.True(await Evaluate(new FilterAllUsers(), null, "x@y.example"));
		}

		[Fact]
		public async Task WrittenUserAttributesComeBackWithTheUser()
		{
			// Attributes are written by object ID, then come back on the user read by address.
			// This works only because the stub shares state between the two services.
			var attributes = new UserAttributesModel("u-cleo");
			attributes.Attributes.Add(new UserAttribute { Name = "pronouns", Value = "she/her" });
			await new UserAttributesServiceClient(new Token(), Stub.Url).WriteAttibutesAsync(new[] { attributes }, None);

			var cleo = await Geo().AzureAdUsers.GetUserAsync("cleo@contoso.example", None);
			Assert.Equal("u-cleo", cleo.Attributes.ObjectId);
			Assert.Equal(("pronouns", "she/her"), (cleo.Attributes.Attributes.Single().Name, cleo.Attributes.Attributes.Single().Value));
		}

		[Fact]
		public async Task RulesDownloadEmptyThenUploadedWithConflictCheck()
		{
			var client = Geo().Rules;
			// Before any upload, both rule lists are empty and there is no server hash.
			var empty = await client.DownloadRulesAsync(None);
			Assert.Empty(empty.ServerRules);
			Assert.Empty(empty.ClientRules);
			Assert.Null(empty.Properties.ServerRulesHash);

			// A description long enough for two blocks of the server payload.
			var rule = new Rule("Sales") { Description = new string('d', 2500000) };
			// The upload passes the downloaded properties, whose hashes name the version the edit
			// started from. The reply carries the new hashes and the uploading user.
			var uploaded = await client.UploadRulesAsync(new RulesModel
			{
				ServerRules = new RulesContainer(new[] { rule }),
				ClientRules = new RulesContainerClientSide(new[] { new RuleClientSide("Client") }),
				Properties = empty.Properties,
			}, None);
			Assert.NotNull(uploaded.ServerRulesHash);
			Assert.Equal("ann@contoso.example", uploaded.LastModificationUser);

			// The download returns the upload's hashes and the full 2,500,000-character
			// description, so the multi-block payload comes back whole.
			var back = await client.DownloadRulesAsync(None);
			Assert.Equal((uploaded.ServerRulesHash, uploaded.ClientRulesHash), (back.Properties.ServerRulesHash, back.Properties.ClientRulesHash));
			Assert.Equal(rule.Description, back.ServerRules.Single().Description);
			Assert.Equal("Client", back.ClientRules.Single().Name);

			// The lease was ended, so an upload from the current hashes goes through; one from the
			// stale hashes does not.
			back.ServerRules.Add(new Rule("Second"));
			// This upload starts from the current hashes and is accepted, producing new ones that
			// make back.Properties stale.
			var second = await client.UploadRulesAsync(back, None);
			// Resending the same stale properties fails with 409. The exception carries the info
			// of the upload that won, so its hash equals second's.
			var e = await Assert.ThrowsAsync<RulesUploadConflictException>(() => client.UploadRulesAsync(back, None));
			Assert.Equal(HttpStatusCode.Conflict, e.StatusCode);
			Assert.Equal(second.ServerRulesHash, e.LastRulesUploadInfo.ServerRulesHash);
		}

#pragma warning disable CS0618
		private class LegacyClient : EmailSignatures.Common.WebApiClientBase
		{
			public LegacyClient(string strUser) : base(new Token(strUser)) {}
			protected override string WebApiBaseUrl => Stub.Url;
		}

		[Fact]
		public async Task ObsoleteClientBaseReadsAndReportsErrors()
		{
			var tenant = await new LegacyClient("ann@contoso.example").GetAsync<TenantInfoModel>("api/Account/");
			Assert.Equal("Contoso", tenant.DisplayName);
			// The synchronous Get reports a request denied for an unknown user as
			// HttpRequestException with the server's message, not as WebApiClientException.
			var e = Assert.Throws<HttpRequestException>(() => new LegacyClient("eve@x.example").Get<ProductInfoModel>("api/ProductInfo"));
			Assert.Equal("Authorization has been denied for this request.", e.Message);
		}
#pragma warning restore CS0618
	}
}
