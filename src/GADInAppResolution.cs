/*
 * Outcome of an in-app purchase flow: success, failure, invalid product or cancelled.
 */
using UnityEngine;

public enum GADInAppResolution {
	RESOLUTION_SUCCESS,
	RESOLUTION_FAILURE,
	RESOLUTION_INVALID_PRODUCT,
	RESOLUTION_CANCELLED
	
}
