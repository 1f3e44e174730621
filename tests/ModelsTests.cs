/*
 * Checks rules that live in model constructors and helpers. These cover how rules properties merge
 * server and client payload metadata, how blank or unreadable payload text gives an empty
 * container, and how tenant, directory sync, license and feature expiration models derive their
 * values.
 */
using System;
using System.Linq;
using EmailSignatures.Common;
using EmailSignatures.Common.Models;
using Newtonsoft.Json;
using Xunit;

namespace EmailSignatures.Tests
{
	public class ModelsTests
	{
		[Fact]
		public void RulesPropertiesTakeTheNewerSide()
		{
			var early = new RulesPayloadPropertiesModel { LastModificationTime = new DateTimeOffset(2024, 1, 1, 0, 0, 0, TimeSpan.Zero), LastModificationUser = "early", RulesHash = "h1" };
			var late = new RulesPayloadPropertiesModel { LastModificationTime = early.LastModificationTime.Value.AddHours(1), LastModificationUser = "late", RulesHash = "h2" };
			var none = new RulesPayloadPropertiesModel { LastModificationUser = "none" };

			// Each hash comes from its own side, and the user comes from the side with the later
			// time, in either argument order. When the second side has no time, its user is taken.
			var serverNewer = new RulesPropertiesModel(late, early);
			Assert.Equal(("late", "h2", "h1"), (serverNewer.LastModificationUser, serverNewer.ServerRulesHash, serverNewer.ClientRulesHash));
			Assert.Equal("late", new RulesPropertiesModel(early, late).LastModificationUser);
			Assert.Equal("none", new RulesPropertiesModel(late, none).LastModificationUser);
		}

		[Fact]
		public void BlankOrUnreadablePayloadGivesNoRules()
		{
			// Whitespace-only text is stored as a null payload. Both it and broken XML yield an
			// empty container rather than throwing.
			var blank = new RulesPayloadModel("  ");
			Assert.Null(blank.Payload);
			Assert.Empty(blank.GetRulesContainer());
			Assert.Empty(new RulesPayloadModel("<RulesContainer><broken").GetRulesContainer<RulesContainer>());
			Assert.Null(new RulesPayloadModel((RulesContainer)null).Payload);
		}

		[Fact]
		public void TenantModelsRules()
		{
			// An empty display name falls back to the tenant ID, "t-1".
			var tenant = new TenantInfoModel("t-1", "", "c", DateTime.Today, "u", "s", "s", "h", "EU", SignatureStampingMode.ClientSide, "token");
			Assert.Equal(("t-1", "token"), (tenant.DisplayName, tenant.AdminPanelAccessToken));

			// A time without an offset is read as UTC and handed back converted to local time,
			// with Kind set to Local.
			var sync = JsonConvert.DeserializeObject<TenantDirSyncModel>("{\"LastSyncTime\":\"2024-05-01T10:00:00\",\"NextSyncTime\":null}");
			Assert.Equal(new DateTime(2024, 5, 1, 10, 0, 0, DateTimeKind.Utc).ToLocalTime(), sync.LastSyncTime);
			Assert.Equal(DateTimeKind.Local, sync.LastSyncTime.Value.Kind);
			Assert.Null(sync.NextSyncTime);

			// A blank key makes the license a trial, and yesterday's expiry date makes it expired.
			// A real key with tomorrow's date is neither.
			var license = new TenantLicenseInfoModel(" ", DateTime.Now.AddDays(-1), 5, "s", false);
			Assert.True(license.Expired && license.IsTrial);
			license = new TenantLicenseInfoModel("KEY", DateTime.Now.AddDays(1), 5, "s", false);
			Assert.False(license.Expired || license.IsTrial);

			// Valid requires both a non-blank tenant ID and an expiry date.
			Assert.True(new TenantGeoFeatureSiuExpirationModel { TenantID = "t", ExpiresOn = DateTime.Today }.Valid());
			Assert.False(new TenantGeoFeatureSiuExpirationModel { TenantID = " ", ExpiresOn = DateTime.Today }.Valid());
			Assert.False(new TenantGeoFeatureSiuExpirationModel { TenantID = "t" }.Valid());
		}
	}
}
