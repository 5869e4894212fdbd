namespace CI.WSANative.IAPStore
{
    /// <summary>
    /// Outcome of fulfilling a consumable purchase. Only Succeeded means it was fulfilled; the
    /// pending and server error cases may succeed on a later attempt.
    /// </summary>
    public enum WSAFulfillmentResult
    {
        /// <summary>
        /// Found nothing to be fulfilled, typically be because nothing is purchase yet.
        /// </summary>
        NothingToFulfill,
        /// <summary>
        /// Purchase pending for external payment to be completed. 
        /// </summary>
        PurchasePending,
        /// <summary>
        /// Purchase reverted from external payment.
        /// </summary>
        PurchaseReverted,
        /// <summary>
        /// Fulfillment failed due to server error .
        /// </summary>
        ServerError,
        /// <summary>
        /// Fulfillment succeeded.
        /// </summary>
        Succeeded
    }
}
