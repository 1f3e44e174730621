/*
 * Describes a combined rules state: a single last-modification time and user plus separate hashes
 * for server and client rules. The two-argument constructor merges the per-payload metadata of the
 * server and client payloads into this view.
 */
using C2Common;
using System;

namespace EmailSignatures.Common.Models
{
    public class RulesPropertiesModel
    {
        public DateTimeOffset? LastModificationTime { get; set; }

        public string LastModificationUser { get; set; }

        public string ServerRulesHash { get; set; }

        public string ClientRulesHash { get; set; }

        public RulesPropertiesModel()
        {
        }

        /// <summary>
        /// Laczy w siebie info o plikach payload dotyczace serwerowych i klienckich regulek.
        /// </summary>
        /// <param name="serverRulesProperties">Atrybuty plika payload dla regulek serwerowych.</param>
        /// <param name="clientRulesProperties">Atrybuty plika payload dla regulek klienckich.</param>
        public RulesPropertiesModel(RulesPayloadPropertiesModel serverRulesProperties, RulesPayloadPropertiesModel clientRulesProperties)
        {
            // Both arguments are dereferenced, so a null one throws NullReferenceException; a null
            // hash is copied as is.
            ServerRulesHash = serverRulesProperties.RulesHash;
            ClientRulesHash = clientRulesProperties.RulesHash;

            DateTimeOffset? serverRulesModificationTime = serverRulesProperties.LastModificationTime;
            DateTimeOffset? clientRulesModificationTime = clientRulesProperties.LastModificationTime;

            // Server values win only when both times exist and the server's is strictly later;
            // e.g. server 10:05 against client 10:00 takes the server's time and user, while a tie
            // or a missing server time falls to the client, even when the client time is null.
            if (serverRulesModificationTime.HasValue && clientRulesModificationTime.HasValue && serverRulesModificationTime > clientRulesModificationTime)
            {
                LastModificationTime = serverRulesProperties.LastModificationTime;
                LastModificationUser = serverRulesProperties.LastModificationUser;
            }
            else
            {
                LastModificationTime = clientRulesProperties.LastModificationTime;
                LastModificationUser = clientRulesProperties.LastModificationUser;
            }

        }
    }
}
