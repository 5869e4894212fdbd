using System;

namespace CI.WSANative.IAPStore
{
    /// <summary>
    /// Logic platform independent representation of a Windows Store Unfulfilled Consumable
    /// </summary>
    public class WSAUnfulfilledConsumable
    {
        /// <summary>
        /// Gets the underlying Offer Id of the purchase.
        /// </summary>
        public string OfferId { get; internal set; }

        /// <summary>
        /// Gets the underlying Product Id of the purchase.
        /// </summary>
        public string ProductId { get; internal set; }

        /// <summary>
        /// Gets the transaction ID.
        /// </summary>
        public Guid TransactionId { get; internal set; }
    }
}
