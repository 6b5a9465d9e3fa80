using System;

namespace Brarovo.Front.Api.RendaVik.Enums
{
    /// <summary>
    /// Enumeration containing transaction options flags
    /// </summary>
    [Flags]
    public enum PB_APPTRX_FLAGS : uint
    {
        /// <summary>
        /// No any flags are set
        /// </summary>
        PB_TF_NONE = 0,

        /// <summary>
        /// Indicates that contactless card reading should be performed before card reading prompt is displayed.
        /// </summary>
        /// <remarks>
        /// If contactless card has not been read during timeout of two seconds standard card reading prompt will be displayed.
        /// </remarks>
        PB_TF_CONTACLESS_CARD_REQUEST = (1 << 0),

        /// <summary>
        /// Indicates that EMV esponse field must be used if it is present
        /// </summary>
        /// <remarks>
        /// EMV implements additional security features for card reading using a chip and a host. This flag must be always set for card payment transactions otherwise card transactions may be cancelled by POSbridge terminal.
        /// </remarks>
        PB_TF_EMV_ADDITIONAL_DATA = (1 << 1),

        /// <summary>
        /// Indicates that data must be obtained before it is printed
        /// </summary>
        /// <remarks>
        /// For FN_DATA_EXCHANGE function it is useful to use this flag for cases when the data must be printed by POS than processed as arrived.
        /// </remarks>
        PB_TF_GET_DATA_BEFORE_PRINT     = (1 << 5),

        /// <summary>
        /// Indicates that transaction amount edit disabled for sell operation
        /// </summary>
        /// <remarks>
        /// If this flag is not set operator will be prompted to edit transaction sum before cabling and card reading process
        /// </remarks>
        PB_TF_AMOUNT_EDIT_DISABLE = (1 << 15),

        /// <summary>
        /// Indicates that it should be used first additional merchant profiles by host if any and global profile if not. For M2M scenario transaction results may differ for different profile because merchant may have different privileges or application flags for different profile.
        /// </summary>
        PB_TF_MERCHANT_PROFILE_1 = (1 << 16),

        /// <summary>
        /// Indicates that it should be used second additional merchant profiles by host if any and global profile if not. For M2M scenario transaction results may differ for different profile because merchant may have different privileges or application flags for different profile.
        /// </summary>
        PB_TF_MERCHANT_PROFILE_2 = (1 << 17),

        /// <summary>
        /// Indicates that it should be used third additional merchant profiles by host if any and global profile if not. For M2M scenario transaction results may differ for different profile because merchant may have different privileges or application flags for different profile
        /// </summary>
        PB_TF_MERCHANT_PROFILE_3 = (1 << 18),

        /// <summary>
        /// Indicates that it should be used fourth additional merchant profiles by host if any and global profile if not. For M2M scenario transaction results may differ for different profile because merchant may have different privileges or application flags for different profile.
        /// </summary>
        PB_TF_MERCHANT_PROFILE_4 = (1 << 19),
    }
}
