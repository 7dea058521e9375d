/*
 * The camera follower that skateControls keeps a reference to; no script calls into it.
 */
using UnityEngine;

public class camFollow : MonoBehaviour
{
}
