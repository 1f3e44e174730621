using C2Common;

namespace EmailSignatures.Common.Models
{
    /// <summary>
    /// Represents a rules inside the cloud.
    /// </summary>
    public class RulesPayloadModel
    {
        /// <summary>
        /// Rules container serialized to string.
        /// </summary>
        public string Payload { get; set; }

        public RulesPayloadPropertiesModel Properties { get; set; }

        public RulesPayloadModel()
            : this(string.Empty, new RulesPayloadPropertiesModel())
        {
        }

        public RulesPayloadModel(string strPayload)
            : this(strPayload, new RulesPayloadPropertiesModel())
        {
        }

        public RulesPayloadModel(string strPayload, RulesPayloadPropertiesModel payloadInfo)
        {
            // Blank or whitespace payloads are stored as null, so "no rules" has one form.
            Payload = string.IsNullOrWhiteSpace(strPayload) ? null : strPayload;
            Properties = payloadInfo;
        }

        /// <summary>
        /// Properties stays null on this path.
        /// </summary>
        public RulesPayloadModel(RulesContainer rulesContainer)
        {
            SetRulesContainer(rulesContainer);
        }

        /// <summary>
        /// Serializes a rules container into a string payload.
        /// <param name="rulesContainer">A rules to serialize.</param>
        /// </summary>
        public void SetRulesContainer(RulesContainer rulesContainer)
        {
            // A null container is stored as a null payload.
            Payload = (rulesContainer != null) ? C2Common.CSerializerString<RulesContainer>.SerializeWcf(rulesContainer) : null;
        }

        /// <summary>
        /// Deserializes a rules container from string payload.
        /// <returns>Successfully deserialized rules container, otherwise returns a new one.</returns>
        /// </summary>
        public RulesContainer GetRulesContainer()
        {
            // Per the summary, a bad or missing payload yields a new container rather than an
            // exception.
            return CSerializerString<RulesContainer>.DeserializeSafeWcf(Payload);
        }

        public T GetRulesContainer<T>() where T : class, new()
        {
            return CSerializerString<T>.DeserializeSafeWcf(Payload);
        }
    }
}
