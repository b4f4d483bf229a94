// Includes the possible return states from an Http request to verify an
// iOS transaction.

using UnityEngine;

public enum GADInAppResolution
{
    /// <summary>
    /// Implicit values 0 to 3; an unset value reads as RESOLUTION_SUCCESS.
    /// </summary>
    RESOLUTION_SUCCESS,
    RESOLUTION_FAILURE,
    RESOLUTION_INVALID_PRODUCT,
    RESOLUTION_CANCELLED,
}
