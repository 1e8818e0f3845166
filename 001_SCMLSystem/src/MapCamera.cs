/*
 * Holds the two perspective map cameras, whose field of view GameCamera resizes as it zooms.
 */
using UnityEngine;

public class MapCamera : MonoBehaviour
{
	public Camera BackgroundCamera;
	public Camera ForegroundCamera;
}
