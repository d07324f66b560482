/*
 * Makes a UI image reject every raycast, so pointer events pass through it.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform)), RequireComponent(typeof(Image))]
public class RaycastIgnore : MonoBehaviour, ICanvasRaycastFilter
{

    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        return false;
    }


}
