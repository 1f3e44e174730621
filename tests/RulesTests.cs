/*
 * Round-trips server-side and client-side rule containers through the WCF string serializer and
 * RulesPayloadModel. Fill gives a rule conditions, exceptions, an insert-signature action, a
 * schedule and processing options, so nested filter and layout types are exercised. Re-serializing
 * what was read back must reproduce the stored text exactly.
 */
using System.Linq;
using C2Common;
using EmailSignatures.Common;
using EmailSignatures.Common.Models;
using ER.Shared.Settings;
using ER.Shared.Settings.Filters;
using Xunit;

namespace EmailSignatures.Tests
{
	public class RulesTests
	{
		/// <summary>
		/// Generic over container and rule types, so one helper serves both server and client
		/// containers. It mutates the given rule, adds it, and returns the same container.
		/// </summary>
		internal static T Fill<T, TRule>(T container, TRule rule) where T : RulesContainerBase<TRule> where TRule : Rule
		{
			rule.Description = "for sales";
			rule.Conditions = new FilterCollectionSender(
				new FilterUserIsMemberOfGroupEx("g-1", EnumPersonType.PersonTypeSender, "Sales"),
				new FilterUserIsAdUserEx("u-1", EnumPersonType.PersonTypeSender, "ann@contoso.example", "Ann"),
				new FilterAllUsers());
			rule.Exceptions = new FilterCollection(new FilterRecipientsType(RecipientsType.External),
				new FilterFindKeyword { Keywords = new[] { new FilterFindKeyword.Keyword("nosig", true) } });
			var action = new ActionInsertSignature { UseReplyComposition = true };
			// Creates the reply layout so that its Html section can be set on the next line.
			action.CreateReplyCompositionLayoutIfNotExists();
			action.ReplyCompositionLayout.Html.Left.Visible = true;
			rule.Actions.Add(action);
			rule.Schedule.Active = true;
			rule.ProcessingOptions.StopIfNotApplied = true;
			container.Add(rule);
			return container;
		}

		[Fact]
		public void RulesRoundTripThroughPayload()
		{
			var rules = Fill(new RulesContainer(), new Rule("Sales"));
			var payload = new RulesPayloadModel();
			payload.SetRulesContainer(rules);

			var back = payload.GetRulesContainer<RulesContainer>();
			// Matching text shows that nothing was lost or reordered on the way back.
			Assert.Equal(payload.Payload, CSerializerString<RulesContainer>.SerializeWcf(back));
			var rule = back.Single();
			Assert.Equal("Sales", rule.Name);
			var sender = Assert.IsType<FilterCollectionSender>(rule.Conditions);
			Assert.Equal("g-1", Assert.IsType<FilterUserIsMemberOfGroupEx>(sender[0]).Group.Value);
			Assert.Equal("ann@contoso.example", Assert.IsType<FilterUserIsAdUserEx>(sender[1]).EmailAddress);
			var action = Assert.IsType<ActionInsertSignature>(rule.Actions.Single());
			Assert.True(action.ReplyCompositionLayout.Html.Left.Visible);
			// Fill never sets CompositionLayout, yet this flag reads back true, so it comes from
			// the action's default layout.
			Assert.True(action.CompositionLayout.Rtf.Bottom.AfterReplyMessage);
			Assert.True(rule.Schedule.Active && rule.ProcessingOptions.StopIfNotApplied);

			var client = Fill(new RulesContainerClientSide(), new RuleClientSide("Client") { OutlookOptions = { DefaultSignatureNewMessages = true } });
			// Here the container is serialized first and passed to the payload as text, through
			// the string constructor.
			var clientPayload = new RulesPayloadModel(CSerializerString<RulesContainerClientSide>.SerializeWcf(client));
			var clientBack = clientPayload.GetRulesContainer<RulesContainerClientSide>().Single();
			Assert.True(clientBack.OutlookOptions.DefaultSignatureNewMessages);
			Assert.Equal(clientPayload.Payload, CSerializerString<RulesContainerClientSide>.SerializeWcf(new RulesContainerClientSide(new[] { clientBack })));
		}
	}
}
