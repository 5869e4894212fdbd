namespace CI.WSANative.IAPStore
{
    /// <summary>
    /// Outcome of a purchase request. Only Succeeded is a new purchase; NotFulfilled means payment
    /// went through but fulfillment is still owed.
    /// </summary>
    public enum WSAPurchaseResultStatus
    {
        /// <summary>
        /// The person has already purchased this product.
        /// </summary>        
        AlreadyPurchased,
        /// <summary>
        /// The purchased product is not fulfilled because of a transient error. This can happen due to a variety of reasons: for example, when persons are making purchases offline. You should try to fulfill the purchase later.
        /// </summary>        
        NotFulfilled,
        /// <summary>
        /// The person chose to cancel the purchase.
        /// </summary>        
        NotPurchased,
        /// <summary>
        /// The purchase process succeeded.
        /// </summary>        
        Succeeded,
    }
}
