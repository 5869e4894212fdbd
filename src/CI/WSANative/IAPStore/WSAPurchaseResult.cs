using System;

namespace CI.WSANative.IAPStore
{
    /// <summary>
    /// Logic platform independent representation of a Windows Store Purchase Response
    /// </summary>
    public class WSAPurchaseResult
    {
        /// <summary>
        /// The purchase result status
        /// </summary>
        public WSAPurchaseResultStatus Status { get; internal set; }

        /// <summary>
        /// The transaction ID
        /// </summary>
        public Guid TransactionId { get; internal set; }

        /// <summary>
        /// The purchase's Receipt XML
        /// </summary>
        public string ReceiptXml { get; internal set; }

        /// <summary>
        /// ID of the purchased offer.
        /// </summary>
        public string OfferId { get; internal set; }
    }
}
