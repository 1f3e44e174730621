/*
 * Two flags describing a feature state, enabled and reinstallation required; the two-argument
 * constructor sets both, while the parameterless one leaves both false.
 */
namespace EmailSignatures.Common.Models
{
    public class TenantGeoFeatureSiuStateModel
    {
        public bool Enabled { get; set; }

        public bool RequiresReinstallation { get; set; }


        public TenantGeoFeatureSiuStateModel()
        {
        }

        public TenantGeoFeatureSiuStateModel(bool bEnabled, bool bRequiresReinstallation)
        {
            Enabled = bEnabled;
            RequiresReinstallation = bRequiresReinstallation;
        }
    }
}
