/*
 * Holds private achievement flags, each starting false, for kill counts, levels reached and
 * amounts of health or resource restored, alongside running totals that start at zero.
 */
using UnityEngine;

public class CharacterAchievements : MonoBehaviour
{
	private bool _10unitkill = false;
	private bool _50unitkill = false;
	private bool _100unitkill = false;
	private bool _level5reached = false;
	private bool _level10reached = false;
	private bool _level20reached = false;
	private bool _restore1000hp = false;
	private bool _restore5000hp = false;
	private bool _restore10000hp = false;
	private bool _restore1000resource = false;
	private bool _restore5000resource = false;
	private bool _restore10000resource = false;

	private int totalUnitKilled = 0;
	private int totalLevelReached = 0;
	private int totalRestoredHp = 0;
	private int totalRestoredResource = 0;
}
