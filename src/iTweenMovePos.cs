/*
 * Stores a magenta default colour and a 0.4 radius, plus a private path reference.
 */
using UnityEngine;

public class iTweenMovePos : MonoBehaviour
{
    private iTweenObjPath _parentPath;

    public Color Color = Color.magenta;
    public float Radius = 0.4f;
}
