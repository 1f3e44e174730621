using System.Collections.Generic;

namespace Common
{
	/// <summary>
	/// A flag shared by an object and its parts, set when any of them changes.
	/// </summary>
	public class CDirtyIndicator
	{
		public bool IsDirty { get; set; }
	}

	/// <summary>
	/// An object that reports its changes to a dirty indicator.
	/// </summary>
	public interface IDirtyIndicatorHost
	{
		CDirtyIndicator DirtyIndicator { get; set; }
	}

	/// <summary>
	/// A description shown to the user, made of text parts and links, in order.
	/// </summary>
	public class CDescription : List<CDescriptionPartText>
	{
	}

	/// <summary>
	/// A plain text part of a description.
	/// </summary>
	public class CDescriptionPartText
	{
		public CDescriptionPartText(string strText)
		{
			Text = strText;
		}

		public string Text { get; }
	}

	/// <summary>
	/// A text part that links to the object it describes, such as the action to edit.
	/// </summary>
	public class CDescriptionPartLink : CDescriptionPartText
	{
		public CDescriptionPartLink(string strText, object target) : base(strText)
		{
			Target = target;
		}

		public object Target { get; }
	}
}
