/*
 * Serializable rule made of a name, a description, an active flag, condition and exception filter
 * collections, actions, a schedule and processing options. It is identified by a GUID string
 * created at construction. The KnownType list tells DataContractSerializer which concrete action,
 * filter, collection and placeholder types may appear under base-typed members; a type absent from
 * it cannot be deserialized. Both construction and deserialization end in SetDefaults, which fills
 * in a schedule and processing options when they are null.
 */
using EVVEREL.PlaceholdersConditional;
using ER.Shared.Settings;
using ER.Shared.Settings.Actions;
using ER.Shared.Settings.Filters;
using ER.Shared.Settings.Scheduler;
using System;
using System.Runtime.Serialization;
using System.Security.Cryptography;

namespace EmailSignatures.Common
{
	[KnownType(typeof(ActionInsertSignature))]
	[KnownType(typeof(ActionForceEmailFormat))]
	[KnownType(typeof(FilterUserIsMemberOfGroupEx))]
	[KnownType(typeof(FilterUserIsAdUserEx))]
	[KnownType(typeof(FilterAllUsers))]
	[KnownType(typeof(FilterFindKeyword))]
	[KnownType(typeof(FilterAdProperties))]
	[KnownType(typeof(FilterRecipientsType))]
	[KnownType(typeof(PlaceholderConditional))]
	[KnownType(typeof(FilterCollectionSender))]
	[KnownType(typeof(FilterCollectionRecipient))]
	[KnownType(typeof(FilterCollectionRecipients))]
	[KnownType(typeof(FilterCollectionKeywords))]
	[DataContractAttribute(Namespace = "http://www.calnelia.com", Name = "Rule")]
	public class Rule : IRule
	{
		#region Constructors.

		/// <summary>
		/// Chains to Rule(string), so SetDefaults runs on both constructors.
		/// </summary>
		public Rule() : this(string.Empty) { }

		#endregion Constructors.

		#region Private fields.

		/// <summary>
		/// Deserialization skips this initializer, so a loaded rule's ID comes only from the data.
		/// </summary>
		private string m_strID = Guid.NewGuid().ToString();
		private string m_strName = "";
		private bool m_bActive = true;
		private string m_strDescription = "";

		protected CRuleActionsContainer m_actions = new CRuleActionsContainer();
		private FilterCollection m_conditions = new FilterCollection();
		private FilterCollection m_exceptions = new FilterCollection();

		private CScheduleDesc m_scheduler = new CScheduleDesc();

		#endregion Private fields.

		#region Constructors.

		public Rule(string strName)
		{
			m_strName = strName;
			SetDefaults();
		}

		#endregion Constructors.

		#region Public properties.

		[DataMemberAttribute]
		public string ID
		{
			get { return m_strID; }
			set { m_strID = value; }
		}

		[DataMemberAttribute]
		public string Name
		{
			get { return m_strName; }
			set { m_strName = value; }
		}

		[DataMemberAttribute]
		public FilterCollection Conditions
		{
			get { return m_conditions; }
			set { m_conditions = value; }
		}

		[DataMemberAttribute]
		public FilterCollection Exceptions
		{
			get { return m_exceptions; }
			set { m_exceptions = value; }
		}

		[DataMemberAttribute]
		public CRuleActionsContainer Actions
		{
			get { return m_actions; }
			set { m_actions = value; }
		}

		[DataMemberAttribute]
		public bool Active
		{
			get { return m_bActive; }
			set { m_bActive = value; }
		}

		[DataMemberAttribute]
		public string Description
		{
			get { return m_strDescription; }
			set { m_strDescription = value; }
		}

		public string ContentHash
		{
			get
			{
				throw new NotImplementedException();
			}

			set
			{
				throw new NotImplementedException();
			}
		}

		[DataMemberAttribute]
		public RuleProcessingOptions ProcessingOptions { get; set; }

		[DataMemberAttribute]
		public CScheduleDesc Schedule
		{
			get { return m_scheduler; }
			set { m_scheduler = value; }
		}

		#endregion Public properties.

		#region Serialization event handlers.

		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			// DataContractSerializer runs no constructor or initializer, so this is the only place
			// loaded rules get their defaults. Conditions, Exceptions and Actions are not
			// defaulted and stay null if absent from the data.
			SetDefaults();
		}

		#endregion Serialization event handlers.

		#region Private methods.

		private void SetDefaults()
		{
			// On construction the initializer has already created the schedule, so this branch
			// runs only for loaded data without one, and gives an inactive schedule there.
			if(m_scheduler == null)
			{
				m_scheduler = new CScheduleDesc();
				m_scheduler.Active = false;
			}

			// The auto-property has no initializer, so both paths create it here. A rule then
			// stops further processing when applied and continues when not.
			if(ProcessingOptions == null)
				ProcessingOptions = new RuleProcessingOptions { StopIfApplied = true, StopIfNotApplied = false };
		}


		#endregion Private methods.
	}
}
