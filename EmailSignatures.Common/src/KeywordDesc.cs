/*
 * Keyword entries and a list of them that rejects duplicates and shares one dirty indicator. Each
 * KeywordDesc holds its text, a Trim flag that defaults to true, and search locations as flags
 * that default to subject plus body. The container passes its indicator to each item it adds, and
 * to all items when the indicator is replaced. Adding or removing marks it dirty, and
 * HasSubjectKeywords and HasBodyKeywords test the location bits.
 */
using Common;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EmailSignatures.Common
{
	[DataContractAttribute(Namespace = "http://www.calnelia.com")]
	public class KeywordDesc
	{
		#region Private fields.

		/// <summary>
		/// DataContractSerializer runs no field initializers, so this is null after deserialization
		/// until the container assigns one.
		/// </summary>
		[NonSerialized]
		protected CDirtyIndicator m_dirtyIndicator = new CDirtyIndicator();

		private string m_strKeyword = "";
		private bool m_bTrim = true;
		/// <summary>
		/// Combined flags: both subject and body are searched unless changed.
		/// </summary>
		private EnumTextSearchLocation m_searchLocation = EnumTextSearchLocation.locationSubject | EnumTextSearchLocation.locationBody;

		#endregion

		#region Constructors.

		public KeywordDesc() {}
		public KeywordDesc(string strKeyword)
		{
			m_strKeyword = strKeyword;
		}
		public KeywordDesc(string strKeyword, bool bTrim)
		{
			m_strKeyword = strKeyword;
			m_bTrim = bTrim;
		}

		#endregion

		#region Public properties.

		[DataMemberAttribute]
		public string Keyword
		{
			get { return m_strKeyword; }
			set { m_strKeyword = value; }
		}
		[DataMemberAttribute]
		public bool Trim
		{
			get { return m_bTrim; }
			set { m_bTrim = value; }
		}
		[DataMemberAttribute]
		public EnumTextSearchLocation SearchLocation
		{
			get { return m_searchLocation; }
			set { m_searchLocation = value; }
		}

		#endregion

		#region Dirty indicator.

		public CDirtyIndicator DirtyIndicator
		{
			get { return m_dirtyIndicator; }
			set { m_dirtyIndicator = value; }
		}

		#endregion
	}

	[CollectionDataContractAttribute(Namespace = "http://www.calnelia.com")]
	public class KeywordDescContainer : List<KeywordDesc>, IDirtyIndicatorHost
	{
		#region Private fields.

		[NonSerialized]
		protected CDirtyIndicator m_dirtyIndicator = new CDirtyIndicator();

		#endregion

		#region Constructors.

		public KeywordDescContainer() {}

		#endregion

		/// <summary>
		/// This hides List.Add. Calls through a List&lt;KeywordDesc&gt; or ICollection reference
		/// reach the base method and skip the duplicate check and the dirty flag.
		/// </summary>
		public bool Add(KeywordDesc desc)
		{
			// Plain string equality, so "Key" and "key" count as different. A duplicate returns
			// false and leaves the indicator unchanged.
			if(this.Exists(item => item.Keyword == desc.Keyword))
				return false; // disallow adding duplicates

			desc.DirtyIndicator = m_dirtyIndicator;
			base.Add(desc);
			// The indicator can be null after deserialization, which is why it is checked here.
			if(m_dirtyIndicator != null)
				m_dirtyIndicator.IsDirty = true;
			return true;
		}

		public new void Remove(KeywordDesc desc)
		{
			// Marks the list dirty even when desc was not in it.
			base.Remove(desc);

			if(m_dirtyIndicator != null)
				m_dirtyIndicator.IsDirty = true;
		}

		public bool HasSubjectKeywords()
		{
			foreach(KeywordDesc keyword in this)
			{
				// Bitwise test: a keyword with subject plus body has the subject bit set, so it
				// counts here and in HasBodyKeywords.
				if((keyword.SearchLocation & EnumTextSearchLocation.locationSubject) != 0)
					return true;
			}
			return false;
		}

		public bool HasBodyKeywords()
		{
			foreach(KeywordDesc keyword in this)
			{
				if((keyword.SearchLocation & EnumTextSearchLocation.locationBody) != 0)
					return true;
			}
			return false;
		}

		#region IDirtyIndicatorHost members.

		public CDirtyIndicator DirtyIndicator
		{
			get { return m_dirtyIndicator; }
			set
			{
				m_dirtyIndicator = value;
				// Items added before this setter runs switch to the new indicator, so later edits
				// report to the new owner.
				foreach(KeywordDesc keyword in this)
					keyword.DirtyIndicator = value;
			}
		}

		#endregion
	}
}
