/*
 * An empty behaviour whose enabled flag the game's shake switches on.
 */
using UnityEngine;

public class Headbobber : MonoBehaviour
{
}
