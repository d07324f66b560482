/*
 * Log verbosity levels, ordered from VERBOSE (0) to ERROR (3).
 */
using UnityEngine;
public enum GPLogLevel {
	VERBOSE = 0 , // 0
	INFO = 1 , // 1
	WARNING = 2 , // 2
	ERROR = 3 // 3
}
