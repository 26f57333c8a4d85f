// Stand-in for the spline path component (Spline): a path enemies follow, placed in a scene or
// prefab; the game only holds and copies it.
using UnityEngine;

public class Spline : MonoBehaviour
{
}
