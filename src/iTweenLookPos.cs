/*
 * Stores a cyan default colour and a 0.4 radius, plus a private path reference.
 */
using UnityEngine;

public class iTweenLookPos : MonoBehaviour
{
    private iTweenObjPath _parentPath;

    public Color Color = Color.cyan;
    public float Radius = 0.4f;
}
