using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Drag-and-drop controller for one skill. It follows the pointer while held, tints the ring by
/// drop validity, and on a valid release spends pkuse, plays its sound and shows effects.
/// </summary>
public class SkillController_3_1_1 : MonoBehaviour
{
	public GameObject effect;                                     /// <summary>
															      /// Effect of skill.
															      /// </summary>
	public GameObject Detector;                                   /// <summary>
																  /// Detector of this skill.
																  /// </summary>
	public GameObject imgRing;                                    /// <summary>
																  /// The image ring.
																  /// </summary>
	[SerializeField]
	private float pkuse;                                          /// <summary>
																  /// Points used to summon this skill.
																  /// </summary>

	private Transform allyBase;                                   /// <summary>
																  /// The ally base.
																  /// </summary>
	private Transform enemyBase;                                  /// <summary>
																  /// The enemy base.
																  /// </summary>
	private GameObject effect_1;                                  /// <summary>
																  /// Effect when skill is released.
																  /// </summary>
	private List<GameObject> lstSkillDisplay = new List<GameObject>();/// <summary>
																	  /// List of skill in display.
																	  /// </summary>

	private bool isLanded;                                        /// <summary>
																  /// Is the skill landed?
																  /// </summary>
	private AudioSource audioSkill;                               /// <summary>
												                  /// Audio of this skill.
												                  /// </summary>
	private Transform thisGameObjectTransform;                    /// <summary>
																  /// The this game object's transform.
																  /// </summary>
	private SpriteRenderer imgRingRenderer;                       /// <summary>
																  /// Renderer of an image that is a warning band next to skill.
																  /// </summary>

	void Awake ()
	{
		// GameObject.Find returns only active objects, so BG_1 and BG_2 must be active when this
		// object awakes.
		allyBase = GameObject.Find("BG_1").transform;
		enemyBase = GameObject.Find("BG_2").transform;

		audioSkill = GetComponent<AudioSource>();

		// Transform is cached once and used for every position read and write below.
		thisGameObjectTransform = transform;

		imgRingRenderer = imgRing.GetComponent<SpriteRenderer>();
	}

	void OnEnable ()
	{
		isLanded = false;

		//This skill have a Detector that detect enemy around.
		Detector.SetActive(false);

		// This skill also empties the enemy list on enable, so a cast never starts with enemies
		// left from an earlier one.
		Detector.GetComponent<DetectEnemyInRange>().lstEnemyInRange.Clear();
	}

	void Update ()
	{
		if(!isLanded)
		{
			if(Input.GetMouseButton(0))
			{
				//DROP EVERYWHERE
				Vector3 temp = thisGameObjectTransform.position;
				// Only x and y follow the pointer; z is kept.
				temp.x = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
				temp.y = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
				thisGameObjectTransform.position = temp;

				// Drop area is y in [-1.74, 1.43], and x from 1.3 past the ally base to 1.9 before
				// the enemy base. With bases at x = -8 and 8, x must lie in [-6.7, 6.1]. Keep this
				// in step with the release test.
				if(thisGameObjectTransform.position.y >= -1.74f && thisGameObjectTransform.position.y <= 1.43f
				   && thisGameObjectTransform.position.x >= allyBase.position.x + 1.3f
				   && thisGameObjectTransform.position.x <= enemyBase.position.x - 1.9f)
				{
					imgRingRenderer.color = new Color(255, 255, 255);
				}
				else
				{
					//Drop fail;
					imgRingRenderer.color = new Color(255, 0, 0);
				}
			}

			if(Input.GetMouseButtonUp(0))
			{
				// Cleared on every release, accepted or not.
				GamePlayManager.instance.isTouch = false;

				if(thisGameObjectTransform.position.y >= -1.74f && thisGameObjectTransform.position.y <= 1.43f
				   && thisGameObjectTransform.position.x >= allyBase.position.x + 1.3f
				   && thisGameObjectTransform.position.x <= enemyBase.position.x - 1.9f)
				{
					isLanded = true;

					Detector.SetActive(true);

					GamePlayManager.instance.curBlackSkill.SetActive(true);

					if(!GamePlayManager.instance.useSkill) GamePlayManager.instance.useSkill = true;

					// Deducted only when the drop lands inside the area.
					GamePlayManager.instance.fPK -= pkuse;

					// DisplaySkill (0.2 s) must run before Disable (0.3 s), because Disable clears
					// the enemy list it reads.
					Invoke("Disable", 0.3f);
					Invoke("DisplaySkill", 0.2f);
				}
				else gameObject.SetActive(false);
			}
		}
	}

	void DisplaySkill ()
	{
		// Sound plays only while the game's sound setting is on. It plays on an object of its own
		// at the camera, as loud as audioSkill, so Disable at 0.3 s doesn't cut it off.
		if(GamePlayManager.instance.isOnSound) AudioSource.PlayClipAtPoint(audioSkill.clip, Camera.main.transform.position, audioSkill.volume);

		// The enemy loop runs first. With an empty list it does nothing, and the fallback below
		// places the effects instead.
		for(int i = 0; i < Detector.GetComponent<DetectEnemyInRange>().lstEnemyInRange.Count; i++)
		{
			bool isReused = false;
			for(int k = 0; k < lstSkillDisplay.Count; k++)
			{
				if(!lstSkillDisplay[k].activeInHierarchy)
				{
					// A reused inactive effect is moved 0.2 left and 0.3 above the enemy.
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

		if(Detector.GetComponent<DetectEnemyInRange>().lstEnemyInRange.Count <= 0)
		{
			for(int j = 0; j < Detector.GetComponent<DetectEnemyInRange>().ringDisplaySkill.Length; j++)
			{
				// Fallback effects go 0.3 above each preset ring spot.
				GameObject temp = Instantiate(effect, new Vector3(Detector.GetComponent<DetectEnemyInRange>().ringDisplaySkill[j].transform.position.x, Detector.GetComponent<DetectEnemyInRange>().ringDisplaySkill[j].transform.position.y + 0.3f, 0), Quaternion.identity);
				lstSkillDisplay.Add(temp);
			}
		}
	}

	void Disable ()
	{
		// Deactivates first and then clears the list. OnEnable clears it again before the next
		// cast.
		gameObject.SetActive(false);

		Detector.GetComponent<DetectEnemyInRange>().lstEnemyInRange.Clear();
	}
}
