/*
 * Holds the keywords a rule removes, and builds a display name and a clickable description for the
 * rule editor. The container and every keyword in it share one dirty indicator, which is set
 * through the DirtyIndicator property, so edits mark the owner as changed. After deserialization,
 * a missing keyword list is replaced with an empty one.
 */
using Common;
using ER.Shared.Settings;
using System;
using System.Runtime.Serialization;
using System.Text;

namespace EmailSignatures.Common
{
	/// <summary>
	/// Rule action that removes listed keywords; its ID is kept across serialization and changes only
	/// through SetNewIDAfterClone.
	/// </summary>
	[DataContractAttribute(Namespace = "http://www.calnelia.com")]
	public class ActionRemoveKeyword : IRuleActionDesc, IDirtyIndicatorHost
	{
		#region Private fields.

		/// <summary>
		/// Serialized under the name "ID" even though it is private. It changes only on
		/// deserialization or through SetNewIDAfterClone.
		/// </summary>
		[DataMember(Name = "ID")]
		private string m_strID = Guid.NewGuid().ToString();

		/// <summary>
		/// DataContractSerializer runs no field initializers, so after deserialization this stays
		/// null until a host assigns DirtyIndicator.
		/// </summary>
		[NonSerialized]
		protected CDirtyIndicator m_dirtyIndicator = new CDirtyIndicator();

		private KeywordDescContainer m_keywords = new KeywordDescContainer();

		#endregion

		#region Constructors.

		public ActionRemoveKeyword() {}

		#endregion

		#region Public properties.

		[DataMember]
		public KeywordDescContainer Keywords
		{
			get { return m_keywords; }
			set { m_keywords = value; }
		}

		#endregion

		#region Serialization event handlers.

		/// <summary>
		/// Without this, data lacking Keywords would leave the list null. Description and the
		/// DirtyIndicator setter both iterate it and would then fail.
		/// </summary>
		[OnDeserialized]
		private void AfterDeserialized(StreamingContext context)
		{
			if(m_keywords == null)
				m_keywords = new KeywordDescContainer();
		}

		#endregion

		#region Public properties.

		public string DisplayName
		{
			get { return "Remove keywords"; }
		}

		public CDescription Description
		{
			get
			{
				var desc = new CDescription();

				desc.Add(new CDescriptionPartText("Remove keywords"));

				StringBuilder keywords = new StringBuilder();
				// Joins the keywords with "; ", so "a" and "b" become "a; b". An empty list gives
				// an empty link text.
				foreach(KeywordDesc desc_keyword in m_keywords)
				{
					if(keywords.Length > 0)
						keywords.Append("; ");
					keywords.Append(desc_keyword.Keyword);
				}
				// The link carries this action, so the editor can open it for editing.
				desc.Add(new CDescriptionPartLink(keywords.ToString(), this));

				return desc;
			}
		}
		
		public string ID
		{
			get { return m_strID; }
		}

		#endregion

		#region IRuleActionDesc members.

		public void SetNewIDAfterClone(string newID)
		{
			m_strID = newID;
		}

		#endregion

		#region IDirtyIndicatorHost members.

		public CDirtyIndicator DirtyIndicator
		{
			get { return m_dirtyIndicator; }
			set
			{
				m_dirtyIndicator = value;
				// The container passes the same indicator on to each keyword, so the whole tree
				// reports to one object.
				m_keywords.DirtyIndicator = value;
			}
		}

		#endregion
	}
}
