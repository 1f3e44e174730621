/*
 * Serializable rule action that inserts a signature, with an optional second layout for replies.
 * The constructor adjusts the inherited CompositionLayout so that, for HTML, RTF and plain text,
 * the top block is hidden and the bottom block is shown after the replied-to message.
 * CreateReplyCompositionLayoutIfNotExists builds ReplyCompositionLayout on first need with the
 * same settings. UseReplyComposition and UsedCompositionSettingsId are stored as plain serialized
 * values.
 */
using ER.Shared.Settings;
using ER.Shared.Settings.Actions;
using ER.Shared.Settings.Disclaimers;
using System.Runtime.Serialization;

namespace EmailSignatures.Common
{
	[DataContractAttribute(Namespace = "http://www.calnelia.com")]
	public class ActionInsertSignature : ActionApplyMessageComposition
	{
		[DataMemberAttribute]
		public CompositionLayoutsContainer ReplyCompositionLayout { get; set; }

		[DataMemberAttribute]
		public bool UseReplyComposition { get; set; }

		[DataMemberAttribute]
		public System.Guid UsedCompositionSettingsId { get; set; }

		/// <summary>
		/// Runs only on normal construction. DataContractSerializer skips constructors, so
		/// deserialized instances keep whatever layout the data holds.
		/// </summary>
		public ActionInsertSignature()
		{
			CompositionLayout.Html.Top.Visible = false;
			CompositionLayout.Html.Bottom.Visible = true;
			CompositionLayout.Html.Left.Visible = false;
			CompositionLayout.Html.Right.Visible = false;
			CompositionLayout.Html.Bottom.AfterReplyMessage = true;


			CompositionLayout.Rtf.Top.Visible = false;
			CompositionLayout.Rtf.Bottom.Visible = true;
			CompositionLayout.Rtf.Bottom.AfterReplyMessage = true;

			CompositionLayout.PureText.Top.Visible = false;
			CompositionLayout.PureText.Bottom.Visible = true;
			CompositionLayout.PureText.Bottom.AfterReplyMessage = true;
		}

		public void CreateReplyCompositionLayoutIfNotExists()
		{
			// An existing layout is left untouched, so repeated calls never discard edited reply
			// settings.
			if(ReplyCompositionLayout != null)
				return;

			ReplyCompositionLayout = new CompositionLayoutsContainer();

			ReplyCompositionLayout.Html.Top.Visible = false;
			ReplyCompositionLayout.Html.Bottom.Visible = true;
			ReplyCompositionLayout.Html.Left.Visible = false;
			ReplyCompositionLayout.Html.Right.Visible = false;
			ReplyCompositionLayout.Html.Bottom.AfterReplyMessage = true;


			ReplyCompositionLayout.Rtf.Top.Visible = false;
			ReplyCompositionLayout.Rtf.Bottom.Visible = true;
			ReplyCompositionLayout.Rtf.Bottom.AfterReplyMessage = true;

			ReplyCompositionLayout.PureText.Top.Visible = false;
			ReplyCompositionLayout.PureText.Bottom.Visible = true;
			ReplyCompositionLayout.PureText.Bottom.AfterReplyMessage = true;
		}
	}
}
