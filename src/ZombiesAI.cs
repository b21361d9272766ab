/*
 * Holds one static flag that the next frame shows as an explosion, then clears.
 */
using UnityEngine;

public class ZombiesAI : MonoBehaviour
{
	public static bool isRocketFire;
}
