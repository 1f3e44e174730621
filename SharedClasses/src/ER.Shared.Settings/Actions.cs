using System;
using System.Runtime.Serialization;
using ER.Shared.Settings.Disclaimers;

namespace ER.Shared.Settings.Actions
{
	/// <summary>
	/// An action that puts content into the message where its composition layout says.
	/// </summary>
	[DataContract(Namespace = "http://www.calnelia.com")]
	public class ActionApplyMessageComposition : IRuleActionDesc
	{
		[DataMember]
		public string ID { get; set; } = Guid.NewGuid().ToString();

		[DataMember]
		public CompositionLayoutsContainer CompositionLayout { get; set; } = new CompositionLayoutsContainer();

		public void SetNewIDAfterClone(string strNewID)
		{
			ID = strNewID;
		}
	}

	/// <summary>
	/// An action that sends the message in one body format.
	/// </summary>
	[DataContract(Namespace = "http://www.calnelia.com")]
	public class ActionForceEmailFormat : IRuleActionDesc
	{
		[DataMember]
		public string ID { get; set; } = Guid.NewGuid().ToString();

		public void SetNewIDAfterClone(string strNewID)
		{
			ID = strNewID;
		}
	}
}

namespace ER.Shared.Settings.Disclaimers
{
	/// <summary>
	/// Where inserted content goes, for each body format: HTML has four sides, RTF and plain text
	/// only top and bottom.
	/// </summary>
	[DataContract(Namespace = "http://www.calnelia.com")]
	public class CompositionLayoutsContainer
	{
		[DataMember]
		public CompositionLayoutHtml Html { get; set; } = new CompositionLayoutHtml();

		[DataMember]
		public CompositionLayoutText Rtf { get; set; } = new CompositionLayoutText();

		[DataMember]
		public CompositionLayoutText PureText { get; set; } = new CompositionLayoutText();
	}

	[DataContract(Namespace = "http://www.calnelia.com")]
	public class CompositionLayoutText
	{
		[DataMember]
		public CompositionLayoutPart Top { get; set; } = new CompositionLayoutPart();

		[DataMember]
		public CompositionLayoutBottomPart Bottom { get; set; } = new CompositionLayoutBottomPart();
	}

	[DataContract(Namespace = "http://www.calnelia.com")]
	public class CompositionLayoutHtml : CompositionLayoutText
	{
		[DataMember]
		public CompositionLayoutPart Left { get; set; } = new CompositionLayoutPart();

		[DataMember]
		public CompositionLayoutPart Right { get; set; } = new CompositionLayoutPart();
	}

	[DataContract(Namespace = "http://www.calnelia.com")]
	public class CompositionLayoutPart
	{
		[DataMember]
		public bool Visible { get; set; }
	}

	/// <summary>
	/// The bottom part can go after the quoted text of a reply instead of before it.
	/// </summary>
	[DataContract(Namespace = "http://www.calnelia.com")]
	public class CompositionLayoutBottomPart : CompositionLayoutPart
	{
		[DataMember]
		public bool AfterReplyMessage { get; set; }
	}
}
