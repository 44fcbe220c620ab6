/*
 * Base for shapes defined by vertices: Create builds the mesh, CreateOutline draws the outline
 * VectorLine, and Destory removes the shape.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class PitchDrawing : MonoBehaviour
{
    public Vector3[] vertices;
    public DrawingManager.DrawingColor color;
    public DrawingManager.DrawingColor outlineColor;
    public VectorLine outline;
    public bool dontDrawOutline;
    public List<Grabber> grabbers;

    public abstract Mesh Create();
    public abstract void CreateOutline();
    public abstract void Destory();
}
