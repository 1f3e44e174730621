using System;
using System.Runtime.Serialization;

namespace EmailSignatures.Common.Models
{
    /// <summary>
    /// Directory sync state; every time is converted to local time after deserialization.
    /// </summary>
    public class TenantDirSyncModel
    {
        public bool IsSyncing { get; set; }

        /// <remarks>
        /// Czas jay w lokalnej strefie czasowej
        /// </remarks>
        public DateTime? LastSyncTime { get; set; }

        /// <remarks>
        /// Czas jay w lokalnej strefie czasowej
        /// </remarks>
        public DateTime? LastSyncTimeEnd { get; set; } // Pole nie jest wykorzystywane przez maila, ale wykorzystywane jest w PANELU

        /// <remarks>
        /// Czas jay w lokalnej strefie czasowej
        /// </remarks>
        public DateTime? NextSyncTime { get; set; }

        /// <summary>
        /// Czas wygenerowania cache w lokalnej strefie czasowej
        /// </summary>
        public DateTime? LastManualCacheWriteTime { get; set; }

        public bool TokenErrors { get; set; }


        public TenantDirSyncModel()
        {
        }

        /// <summary>
        /// LastSyncTimeEnd is not set here and stays null.
        /// </summary>
        public TenantDirSyncModel(bool bIsSyncing, DateTime? lastSyncTime, DateTime? nextSyncTime, DateTime? lastManualCacheWriteTime, bool bTokenErrors)
        {
            IsSyncing = bIsSyncing;
            LastSyncTime = lastSyncTime;
            NextSyncTime = nextSyncTime;
            LastManualCacheWriteTime = lastManualCacheWriteTime;
            TokenErrors = bTokenErrors;
        }

        /// <summary>
        /// Times arrive as UTC with an unspecified kind. SpecifyKind marks them as UTC so
        /// ToLocalTime shifts them exactly once.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // Nalezy -wszystkie- czasy 'normalizowac' do lokalnego czasu i stref czasowych

            if (LastSyncTime.HasValue)
            {
                LastSyncTime = DateTime.SpecifyKind(LastSyncTime.Value, DateTimeKind.Utc).ToLocalTime();
            }
            if (NextSyncTime.HasValue)
            {
                NextSyncTime = DateTime.SpecifyKind(NextSyncTime.Value, DateTimeKind.Utc).ToLocalTime();
            }
            if (LastSyncTimeEnd.HasValue)
            {
                LastSyncTimeEnd = DateTime.SpecifyKind(LastSyncTimeEnd.Value, DateTimeKind.Utc).ToLocalTime();
            }
            if (LastManualCacheWriteTime.HasValue)
            {
                LastManualCacheWriteTime = DateTime.SpecifyKind(LastManualCacheWriteTime.Value, DateTimeKind.Utc).ToLocalTime();
            }
        }
    }
}
