/*
 * Pairs a position with the grabber object used to edit it.
 */
using UnityEngine;

public class DrawingPoint
{
    public Vector3 point;
    public GameObject grabber;
}
