using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sits on a skill's Detector. While the Detector is active, its trigger collider lists the enemies
/// in range of the landing spot.
/// </summary>
public class DetectEnemyInRange : MonoBehaviour
{
	/// <summary>
	/// Enemies in range. The skills clear it themselves.
	/// </summary>
	public List<GameObject> lstEnemyInRange = new List<GameObject>();

	/// <summary>
	/// Preset ring spots, where the effects go when no enemy is listed.
	/// </summary>
	public GameObject[] ringDisplaySkill;

	void OnTriggerEnter2D (Collider2D other)
	{
		if(other.CompareTag("Enemy")) lstEnemyInRange.Add(other.gameObject);
	}
}
