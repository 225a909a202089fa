using UnityEngine;

/// <summary>
/// The game's state that the skills read and change when they are dragged and released.
/// </summary>
public class GamePlayManager : MonoBehaviour
{
	public static GamePlayManager instance;

	/// <summary>
	/// Set while a skill is dragged. Cleared on every release, landed or not.
	/// </summary>
	public bool isTouch;

	/// <summary>
	/// The black overlay, shown when a skill lands.
	/// </summary>
	public GameObject curBlackSkill;

	/// <summary>
	/// Set when a skill lands.
	/// </summary>
	public bool useSkill;

	/// <summary>
	/// The player's points. A landing spends the skill's pkuse.
	/// </summary>
	public float fPK;

	/// <summary>
	/// Skill sounds play only while it is on.
	/// </summary>
	public bool isOnSound;

	void Awake ()
	{
		instance = this;
	}
}
