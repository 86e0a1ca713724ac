/*
 * Empty MonoBehaviour with no fields or methods of its own.
 */
using UnityEngine;

public class ArcControl : MonoBehaviour {
}
