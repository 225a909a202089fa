using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Drag-and-drop controller for one skill. While the pointer is held, the skill follows it and the
/// ring is tinted by whether the spot is a valid drop. A valid release spends pkuse and shows
/// effects through the detector.
/// </summary>
public class SkillController_2_1_3 : MonoBehaviour
{
	public GameObject effect;                                     /// <summary>
															      /// Effect of Skill.
															      /// </summary>
	public GameObject Detector;                                   /// <summary>
																  /// Detector of this skill.
																  /// </summary>
	public GameObject imgRing;                                    /// <summary>
																  /// The image ring.
																  /// </summary>
	private Transform allyBase;                                   /// <summary>
																  /// The ally base.
																  /// </summary>
	private Transform enemyBase;                                  /// <summary>
																  /// The enemy base.
																  /// </summary>
	private List<GameObject> lstSkillDisplay = new List<GameObject>();/// <summary>
																	  /// List of skill in display.
																	  /// </summary>
	[SerializeField]
	private float pkuse;                                          /// <summary>
																  /// Points used to summon this skill.
																  /// </summary>

	private bool isLanded;                                        /// <summary>
																  /// Is the skill landed?
																  /// </summary>
	private SpriteRenderer imgRingRenderer;                       /// <summary>
																  /// Renderer of an image that is a warning band next to skill.
																  /// </summary>

	void Awake ()
	{
		// Both bases are found by name once. GameObject.Find returns only active objects, so BG_1
		// and BG_2 must be active when this object awakes.
		allyBase = GameObject.Find("BG_1").transform;
		enemyBase = GameObject.Find("BG_2").transform;

		imgRingRenderer = imgRing.GetComponent<SpriteRenderer>();
	}

	void OnEnable ()
	{
		// Reset on every enable, so a pooled skill can be dragged again after an earlier landing.
		isLanded = false;

		//This skill have a Detector that detect enemy around.
		Detector.SetActive(false);
	}

	void Update ()
	{
		if(!isLanded)
		{
			if(Input.GetMouseButton(0))
			{
				//DROP EVERYWHERE
				Vector3 temp = transform.position;
				// Only x and y follow the pointer. z keeps its current value, so the skill stays
				// in its own depth plane.
				temp.x = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
				temp.y = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
				transform.position = temp;

				// Drop area is y in [-0.9, 0.84], and x from 3.5 past the ally base to 1.8 before
				// the enemy base. With bases at x = -8 and 8, x must lie in [-4.5, 6.2]. This test
				// must match the release test below.
				if(transform.position.y >= -0.9f && transform.position.y <= 0.84f
				   && transform.position.x >= allyBase.position.x + 3.5f
				   && transform.position.x <= enemyBase.position.x - 1.8f)
				{
					imgRingRenderer.color = new Color(255, 255, 255);
				}
				else
				{
					//drop fail
					imgRingRenderer.color = new Color(255, 0, 0);
				}
			}

			if(Input.GetMouseButtonUp(0))
			{
				// Cleared on every release, whether or not the drop is accepted.
				GamePlayManager.instance.isTouch = false;

				if(transform.position.y >= -0.9f && transform.position.y <= 0.84f
				   && transform.position.x >= allyBase.position.x + 3.5f
				   && transform.position.x <= enemyBase.position.x - 1.8f)
				{
					isLanded = true;

					Detector.SetActive(true);

					GamePlayManager.instance.curBlackSkill.SetActive(true);

					if(!GamePlayManager.instance.useSkill) GamePlayManager.instance.useSkill = true;

					// Points are spent only on an accepted drop. A rejected drop just deactivates
					// the skill.
					GamePlayManager.instance.fPK -= pkuse;

					// DisplaySkill at 0.2 s runs before Disable at 0.3 s, which clears the enemy
					// list. Swapping the delays would leave the display with an empty list.
					Invoke("Disable", 0.3f);
					Invoke("DisplaySkill", 0.2f);
				}
				else gameObject.SetActive(false);
			}
		}
	}

	void DisplaySkill ()
	{
		// With no enemies listed, one effect is placed on each preset ring spot.
		if(Detector.GetComponent<DetectEnemyInRange>().lstEnemyInRange.Count <= 0)
		{
			for(int j = 0; j < Detector.GetComponent<DetectEnemyInRange>().ringDisplaySkill.Length; j++)
			{
				GameObject temp = Instantiate(effect, new Vector3(Detector.GetComponent<DetectEnemyInRange>().ringDisplaySkill[j].transform.position.x, Detector.GetComponent<DetectEnemyInRange>().ringDisplaySkill[j].transform.position.y, 0), Quaternion.identity);
				lstSkillDisplay.Add(temp);
			}
		}
		else
		{
			for(int i = 0; i < Detector.GetComponent<DetectEnemyInRange>().lstEnemyInRange.Count; i++)
			{
				bool isReused = false;
				// The first inactive effect in lstSkillDisplay, if any, is moved 0.2 left and 0.3
				// above the enemy and reactivated.
				for(int k = 0; k < lstSkillDisplay.Count; k++)
				{
					if(!lstSkillDisplay[k].activeInHierarchy)
					{
						lstSkillDisplay[k].transform.position = new Vector3(Detector.GetComponent<DetectEnemyInRange>().lstEnemyInRange[i].transform.position.x - 0.2f, Detector.GetComponent<DetectEnemyInRange>().lstEnemyInRange[i].transform.position.y + 0.3f, 0);
						lstSkillDisplay[k].SetActive(true);
						isReused = true;
						break;
					}
				}
				// Only when no pooled effect is inactive is a new one created at that spot.
				if(isReused) continue;
				GameObject temp = Instantiate(effect, new Vector3(Detector.GetComponent<DetectEnemyInRange>().lstEnemyInRange[i].transform.position.x - 0.2f, Detector.GetComponent<DetectEnemyInRange>().lstEnemyInRange[i].transform.position.y + 0.3f, 0), Quaternion.identity);
				lstSkillDisplay.Add(temp);
			}
		}
	}

	void Disable ()
	{
		Detector.GetComponent<DetectEnemyInRange>().lstEnemyInRange.Clear();

		gameObject.SetActive(false);
	}
}
