/*
 * Pairs a distance with a 2D raycast hit, starting at zero and default.
 */
using UnityEngine;

public class DirectionRay
{
    public DirectionRay()
    {
        Distance = 0.0f;
        RayHit = new RaycastHit2D();
    }

    public float Distance { get; set; }

    public RaycastHit2D RayHit { get; set; }
}
