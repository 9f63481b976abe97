/*
 * Integer ids for quest progress counters; ProductManager adds to MAKE_WEAPON_COUNT.
 */
using UnityEngine;

public class QuestDefine
{
	public const int TAP_COUNT = 1001;
	public const int SELL_WEAPON_COUNT = 1002;
	public const int MAKE_WEAPON_COUNT = 1003;
	public const int BREAK_WEAPON_COUNT = 1004;
	public const int EMPLOY_SOL_COUNT = 1005;
}
