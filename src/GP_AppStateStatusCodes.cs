using UnityEngine;

/// <summary>
/// Numbers are not contiguous: 0 to 7, then 14 and 15, then 2000 to 2003 for key and size limits on
/// writes. Only STATUS_OK (0) is a plain success. The descriptions suggest retrying for 3, 5 and
/// 14. Code 7 is a developer error that a retry does not clear. Map unlisted raw integers to an
/// unknown case.
/// </summary>
public enum GP_AppStateStatusCodes {
	
	/**
	 * Success indicator.
	 */
	STATUS_OK = 0,
	
	/**
	 * An internal error occurred. Developers cannot do anything to fix this.
	 * Users can wait a little while and then try again or report the error to
	 * the developer.
	 */
	STATUS_INTERNAL_ERROR = 1,
	
	/**
	 * There is no data for the context being retrieved.
	 */
	STATUS_CLIENT_RECONNECT_REQUIRED = 2,
	
	/** Indicates a network error occurred, but the local data on the device matches
	 * (or is possibly even more recent) than the local data on the device.  Applications
	 * developers may want to retry the network operation before proceeding with the
	 * data contained in this response.
	 */
	STATUS_NETWORK_ERROR_STALE_DATA = 3,
	
	/**
	 * Indicates a network error occurred, so the data retrieved may be only a
	 * partial subset of the actual data available.
	 */
	STATUS_NETWORK_ERROR_NO_DATA = 4,
	
	/**
	 * A network error occurred, so a write operation could not be applied to the
	 * remote instance.  It should be retried at a later time when there is a
	 * network connection.
	 */
	STATUS_NETWORK_ERROR_OPERATION_DEFERRED = 5,
	
	/**
	 * The operation successfully completed, but with a warning that the server
	 * version could not be updated.
	 */
	STATUS_NETWORK_ERROR_OPERATION_FAILED = 6,
	
	/**
	 * Indicates an unrecoverable developer error has occurred, such as passing
	 * in bad data. Connecting with a different application id (for example, the wrong resources.xml
	 * file) may cause this error to occur. For more information see
	 * https://developers.google.com/games/services/console/enabling.
	 */
	STATUS_DEVELOPER_ERROR = 7,
	
	/**
	 * An operation failed because it was interrupted, but may be retried.
	 */
	STATUS_INTERRUPTED = 14,
	
	/**
	 * An operation timed out.
	 */
	STATUS_TIMEOUT = 15,
	
	/**
	 * The key has an out of date version.
	 *
	 * @since 16.0.0
	 */
	STATUS_WRITE_OUT_OF_DATE_VERSION = 2000,
	
	/**
	 * The local state would become too large.
	 *
	 * @since 16.0.0
	 */
	STATUS_WRITE_SIZE_EXCEEDED = 2001,
	
	/**
	 * The key does not exist on the server. It may have been cleared by another
	 * device.
	 *
	 * @since 16.0.0
	 */
	STATUS_STATE_KEY_NOT_FOUND = 2002,
	
	/**
	 * The maximum number of keys has been reached.
	 *
	 * @since 16.0.0
	 */
	STATUS_STATE_KEY_LIMIT_EXCEEDED = 2003
}
