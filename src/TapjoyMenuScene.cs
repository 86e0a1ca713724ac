/*
 * Empty MonoBehaviour with no fields or methods, only attachable to objects.
 */
using UnityEngine;

public class TapjoyMenuScene : MonoBehaviour
{
}
