/*
 * Delivery mode for a real-time package: reliable (0) or unreliable (1).
 */
using UnityEngine;

public enum GP_RTM_PackageType {

		RELIABLE = 0 , // 0,
   		UNRELIABLE = 1 // 1
}
