using System.Collections.Generic;
using System.Runtime.Serialization;
using C2Common.AD;

namespace ER.Shared.Settings.Filters
{
	/// <summary>
	/// A condition of a rule.
	/// </summary>
	[DataContract(Namespace = "http://www.calnelia.com")]
	public abstract class Filter
	{
		public abstract bool IsValid();
	}

	/// <summary>
	/// A list of filters; derived lists keep their own contract names.
	/// </summary>
	[CollectionDataContract(Namespace = "http://www.calnelia.com")]
	public class FilterCollection : List<Filter>
	{
		public FilterCollection() {}

		public FilterCollection(params Filter[] filters) : base(filters) {}

		public FilterCollection(IEnumerable<Filter> filters) : base(filters) {}

		public FilterCollection(Filter filter)
		{
			Add(filter);
		}
	}

	/// <summary>
	/// Which person of the message a user filter looks at.
	/// </summary>
	public enum EnumPersonType
	{
		PersonTypeSender,
	}

	/// <summary>
	/// A filter on a person of the message.
	/// </summary>
	[DataContract(Namespace = "http://www.calnelia.com")]
	public class FilterUser : Filter
	{
		[DataMember]
		public EnumPersonType PersonType { get; set; }

		public override bool IsValid()
		{
			return true;
		}
	}

	/// <summary>
	/// Matches when the person is the given directory user.
	/// </summary>
	[DataContract(Namespace = "http://www.calnelia.com")]
	public class FilterUserIsAdUser : FilterUser
	{
		public FilterUserIsAdUser(CDistinguishedName user, EnumPersonType personType)
		{
			User = user;
			PersonType = personType;
		}

		[DataMember]
		public CDistinguishedName User { get; set; }

		public override bool IsValid()
		{
			return !string.IsNullOrEmpty(User?.Value);
		}
	}

	/// <summary>
	/// Matches when the person is a member of the given directory group.
	/// </summary>
	[DataContract(Namespace = "http://www.calnelia.com")]
	public class FilterUserIsMemberOfGroup : FilterUser
	{
		public FilterUserIsMemberOfGroup(CDistinguishedName group, EnumPersonType personType)
		{
			Group = group;
			PersonType = personType;
		}

		[DataMember]
		public CDistinguishedName Group { get; set; }

		public override bool IsValid()
		{
			return !string.IsNullOrEmpty(Group?.Value);
		}
	}
}
