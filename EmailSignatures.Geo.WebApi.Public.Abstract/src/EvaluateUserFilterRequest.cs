/*
 * Pairs a FilterUser filter with a SenderDesc sender for filter evaluation.
 */
using ER.Shared.Settings.Filters;

namespace EmailSignatures.Geo.WebApi.Public.Abstract
{
    public class EvaluateUserFilterRequest
    {
        public FilterUser Filter { get; set; }
        public SenderDesc Sender { get; set; }
    }
}
