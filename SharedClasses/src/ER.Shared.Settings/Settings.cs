using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ER.Shared.Settings
{
	/// <summary>
	/// A rule: conditions, exceptions and the actions applied when it matches.
	/// </summary>
	public interface IRule
	{
	}

	/// <summary>
	/// An action of a rule.
	/// </summary>
	public interface IRuleActionDesc
	{
		/// <summary>
		/// Gives a cloned action its own ID.
		/// </summary>
		void SetNewIDAfterClone(string strNewID);
	}

	/// <summary>
	/// The actions of a rule, in the order they are applied.
	/// </summary>
	[CollectionDataContract(Namespace = "http://www.calnelia.com")]
	public class CRuleActionsContainer : List<IRuleActionDesc>
	{
	}

	/// <summary>
	/// Whether rule processing goes on after this rule was or was not applied.
	/// </summary>
	[DataContract(Namespace = "http://www.calnelia.com")]
	public class RuleProcessingOptions
	{
		[DataMember]
		public bool StopIfApplied { get; set; }

		[DataMember]
		public bool StopIfNotApplied { get; set; }
	}
}

namespace ER.Shared.Settings.Scheduler
{
	/// <summary>
	/// The schedule of a rule; an inactive schedule does not limit when the rule applies.
	/// </summary>
	[DataContract(Namespace = "http://www.calnelia.com")]
	public class CScheduleDesc
	{
		[DataMember]
		public bool Active { get; set; }
	}
}
