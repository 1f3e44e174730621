namespace EmailSignatures.Common.Models
{
    /// <summary>
    /// Per region feature switches; every switch defaults to false.
    /// </summary>
    public class TenantGeoFeaturesModel
    {
        /// <summary>
        /// Indicates if auto generated Received ARC Headers should be removed after stamping.
        /// </summary>
        public bool RemoveARCHeaders { get; set; }

        /// <summary>
        /// Indicates if user photos should be synchronized. This feature will be removed later.
        /// </summary>
        public bool SyncUserPhotos { get; set; }

        /// <summary>
        /// Indicates if sent items email addin is enabled. This feature will be removed later.
        /// </summary>
        public bool SentItemsUpdateEnabled { get; set; }

        /// <summary>
        /// Indicates if diagnostics logging is enabled.
        /// </summary>
        public bool DiagnosticsLoggingEnabled { get; set; }

        /// <summary>
        /// Indicates if removing unnecessary empty nodes should be disabled.
        /// </summary>
        public bool EmptyNodesRemovingDisabled { get; set; }

        /// <summary>
        /// Indicates if we should not use regex for plain text in RSF templates.
        /// </summary>
        public bool RegexForPlainTextInRsfDisabled { get; set; }

        /// <summary>
        /// Off by default, like the other switches.
        /// </summary>
        public bool CacheOnGremlinEnabled { get; set; }
    }
}
