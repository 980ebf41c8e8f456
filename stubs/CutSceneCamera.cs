// Stand-in for the intro's camera animation, which can't be had here: it animates nothing, and the
// warm-up only turns it off.
using UnityEngine;

public class CutSceneCamera : MonoBehaviour
{
}
