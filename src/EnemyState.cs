/*
 * Declares two enemy states, Idle1 and Idle2, with no other values.
 */
using UnityEngine;
public enum EnemyState
{
	Idle1,
	Idle2
}
