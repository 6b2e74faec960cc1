/*
 * Component carrying a single public integer, OreadyTime, with no behaviour of its own.
 */
using UnityEngine;

public class TimeControler : MonoBehaviour
{
	public int OreadyTime;
}
