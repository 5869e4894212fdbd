using System;

namespace CI.WSANative.IAPStore
{
    /// <summary>
    /// Logic platform independent representation of a Windows Store Offer License
    /// </summary>
    public class WSAProductLicense
    {
        /// <summary>
        /// Determines if the license is active
        /// </summary>
        public bool IsActive { get; internal set; }

        /// <summary>
        /// Determines if the license is a trial
        /// </summary>
        public bool IsTrial { get; internal set; }

        /// <summary>
        /// Determines if the license is for a consumable product
        /// </summary>
        public bool IsConsumable { get; internal set; }

        /// <summary>
        /// Gets the expiration date of the license
        /// </summary>
        public DateTimeOffset ExpirationDate { get; internal set; }
    }
}
