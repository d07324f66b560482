/*
 * Requested size of a player photo: small (0) or normal (1).
 */
using UnityEngine;


public enum GK_PhotoSize  {
	GKPhotoSizeSmall   = 0,
	GKPhotoSizeNormal  = 1
}
