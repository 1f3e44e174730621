/*
 * Checks that ConfigurationReader fills attributed properties from app settings, from an
 * ApplicationSettingsBase instance and from environment variables. Values are converted to each
 * property's type, or through a named parser such as JsonParser. Optional settings keep their
 * initializer values when absent or blank. A required setting that is blank fails with a
 * ConfigurationErrorsException that wraps a second one. Each nested class is the target shape for
 * one Read call.
 */
using System;
using System.Configuration;
using EmailSignatures.Common.Configuration;
using EVVEREL.Configuration;
using EVVEREL.Configuration.Attributes;
using EVVEREL.Configuration.Parsers;
using Xunit;

namespace EmailSignatures.Tests
{
	public class ConfigurationTests
	{
		public class AppSettings
		{
			[AppSetting("Test.Ratio")]
			public double Ratio { get; set; }

			[AppSetting("Test.List", Parser = typeof(JsonParser))]
			public int[] List { get; set; }

			/// <summary>
			/// With Required = false and nothing usable under this key, the read leaves the
			/// initializer value "default" in place.
			/// </summary>
			[AppSetting("Test.Missing", Required = false)]
			public string Optional { get; set; } = "default";

			/// <summary>
			/// RequiredSetting reads the same key as required and fails. Here, with Required =
			/// false, the initializer 7 survives the read.
			/// </summary>
			[AppSetting("Test.Blank", Required = false)]
			public int Blank { get; set; } = 7;
		}

		public class RequiredSetting
		{
			[AppSetting("Test.Blank")]
			public string Value { get; set; }
		}

		/// <summary>
		/// Values come only from the DefaultSettingValue text. Read&lt;TypedSettings&gt;(new
		/// StoredSettings()) finds them by the AppSetting names "Count" and "Delay" and converts
		/// them to 42 and a TimeSpan of 90 seconds.
		/// </summary>
		public class StoredSettings : ApplicationSettingsBase
		{
			[ApplicationScopedSetting, DefaultSettingValue("42")]
			public int Count => (int)this["Count"];

			[ApplicationScopedSetting, DefaultSettingValue("00:01:30")]
			public string Delay => (string)this["Delay"];
		}

		public class TypedSettings
		{
			[AppSetting("Count")]
			public int Count { get; set; }

			[AppSetting("Delay")]
			public TimeSpan Delay { get; set; }
		}

		public class EnvironmentSettings
		{
			[AppSetting("EVVEREL_TEST_PORT")]
			public int Port { get; set; }
		}

		[Fact]
		public void ReadsAppSettingsWithTheirParsers()
		{
			var settings = ConfigurationReader.Read<AppSettings>();
			Assert.Equal(1.5, settings.Ratio);
			Assert.Equal(new[] { 1, 2, 3 }, settings.List);
			Assert.Equal(("default", 7), (settings.Optional, settings.Blank));

			var e = Assert.Throws<ConfigurationErrorsException>(() => ConfigurationReader.Read<RequiredSetting>());
			Assert.Contains("Test.Blank", e.Message);
			Assert.IsType<ConfigurationErrorsException>(e.InnerException);
		}

		[Fact]
		public void ReadsSettingsBaseAndEnvironment()
		{
			var typed = ConfigurationReader.Read<TypedSettings>(new StoredSettings());
			Assert.Equal((42, TimeSpan.FromSeconds(90)), (typed.Count, typed.Delay));

			Environment.SetEnvironmentVariable("EVVEREL_TEST_PORT", "8081");
			Assert.Equal(8081, ConfigurationReader.Read<EnvironmentSettings>(ConfigurationSources.EnvironmentVariables()).Port);
			// The environment variable is process-wide, so it is overwritten in place. A value
			// that cannot convert to int fails the read, with the cause as the inner exception.
			Environment.SetEnvironmentVariable("EVVEREL_TEST_PORT", "eighty");
			var e = Assert.Throws<ConfigurationErrorsException>(() => ConfigurationReader.Read<EnvironmentSettings>(ConfigurationSources.EnvironmentVariables()));
			Assert.NotNull(e.InnerException);
		}

		[Fact]
		public void AzureNationalCloudComesFromAppSettings()
		{
			Assert.Equal(AzureNationalCloud.Germany, AppOAuthConfig.AzureNationalCloud);
		}
	}
}
