/*
 * Pairs the product's working mode with a sequence of extension property names.
 */
using System.Collections.Generic;

namespace EmailSignatures.Common.Models
{
    public class ProductInfoModel
    {
        public ProductWorkingMode WorkingMode { get; set; }

        public IEnumerable<string> ExtensionProperties { get; set; }
    }
}
