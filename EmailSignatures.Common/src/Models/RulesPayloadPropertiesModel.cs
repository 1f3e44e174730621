/*
 * Metadata of one stored rules payload: when and by whom it last changed, and its hash.
 */
using C2Common;
using System;

namespace EmailSignatures.Common.Models
{
    public class RulesPayloadPropertiesModel
    {
        public DateTimeOffset? LastModificationTime { get; set; }

        public string LastModificationUser { get; set; }

        public string RulesHash { get; set; }
    }
}
