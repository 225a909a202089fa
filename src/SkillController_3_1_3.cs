using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Drag-and-drop controller for one skill. It follows the pointer while held, tints the ring by
/// drop validity, and on a valid release spends pkuse, plays its sound and shows effects.
/// </summary>
public class SkillController_3_1_3 : MonoBehaviour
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
																  /// Points used to use skill.
																  /// </summary>

	private bool isLanded;                                        /// <summary>
																  /// Is the skill landed?
																  /// </summary>
	private AudioSource audioSkill;                               /// <summary>
												                  /// Audio of this Skill.
												                  /// </summary>
	private SpriteRenderer imgRingRenderer;                       /// <summary>
																  /// Renderer of an image that is a warning band next to skill.
																  /// </summary>
	private Transform thisGameObjectTransform;                    /// <summary>
																  /// The this game object's transform.
																  /// </summary>

	void Awake ()
	{
		// GameObject.Find returns only active objects, so BG_1 and BG_2 must be active when this
		// object awakes.
		allyBase = GameObject.Find("BG_1").transform;
		enemyBase = GameObject.Find("BG_2").transform;

		audioSkill = GetComponent<AudioSource>();

		// Transform is cached once for the position reads and writes below.
		thisGameObjectTransform = transform;

		imgRingRenderer = imgRing.GetComponent<SpriteRenderer>();
	}

	void OnEnable ()
	{
		// Reset on every enable, so a pooled skill can be dragged again.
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
				Vector3 temp = thisGameObjectTransform.position;
				// Only x and y follow the pointer. z is kept, so the skill stays in its depth
				// plane.
				temp.x = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
				temp.y = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
				thisGameObjectTransform.position = temp;

				// Drop area is y in [-0.9, 0.84], and x from 3.5 past the ally base to 1.8 before
				// the enemy base. With bases at x = -8 and 8, x must lie in [-4.5, 6.2].
				if(thisGameObjectTransform.position.y >= -0.9f && thisGameObjectTransform.position.y <= 0.84f
				   && thisGameObjectTransform.position.x >= allyBase.position.x + 3.5f
				   && thisGameObjectTransform.position.x <= enemyBase.position.x - 1.8f)
				{
					imgRingRenderer.color = new Color(255, 255, 255);
				}
				else
				{
					// Red tint marks a spot where releasing cancels the skill.
					imgRingRenderer.color = new Color(255, 0, 0);
				}
			}

			if(Input.GetMouseButtonUp(0))
			{
				// Cleared on every release, accepted or not.
				GamePlayManager.instance.isTouch = false;

				if(thisGameObjectTransform.position.y >= -0.9f && thisGameObjectTransform.position.y <= 0.84f
				   && thisGameObjectTransform.position.x >= allyBase.position.x + 3.5f
				   && thisGameObjectTransform.position.x <= enemyBase.position.x - 1.8f)
				{
					if(thisGameObjectTransform.position.y >= -0.9f && thisGameObjectTransform.position.y <= 0.84f
						 && thisGameObjectTransform.position.x >= allyBase.position.x + 3.5f
						 && thisGameObjectTransform.position.x <= enemyBase.position.x - 1.8f)
					{
						isLanded = true;

						Detector.SetActive(true);

						GamePlayManager.instance.curBlackSkill.SetActive(true);

						if(!GamePlayManager.instance.useSkill) GamePlayManager.instance.useSkill = true;

						// Spent only on an accepted drop.
						GamePlayManager.instance.fPK -= pkuse;

						// DisplaySkill at 0.2 s reads the enemy list before Disable at 0.3 s
						// clears it. Keep that order.
						Invoke("Disable", 0.3f);
						Invoke("DisplaySkill", 0.2f);
					}
					else gameObject.SetActive(false);
				}
				else gameObject.SetActive(false);
			}
		}
	}

	void DisplaySkill ()
	{
		// Sound plays only while the sound setting is on. It plays on an object of its own at the
		// camera, as loud as audioSkill, so Disable at 0.3 s doesn't cut it off.
		if(GamePlayManager.instance.isOnSound) AudioSource.PlayClipAtPoint(audioSkill.clip, Camera.main.transform.position, audioSkill.volume);

		// With no enemies listed, one effect is placed on each preset ring spot.
		if(Detector.GetComponent<DetectEnemyInRange>().lstEnemyInRange.Count <= 0)
		{
			for(int i = 0; i < Detector.GetComponent<DetectEnemyInRange>().ringDisplaySkill.Length; i++)
			{
				GameObject temp = Instantiate(effect, new Vector3(Detector.GetComponent<DetectEnemyInRange>().ringDisplaySkill[i].transform.position.x, Detector.GetComponent<DetectEnemyInRange>().ringDisplaySkill[i].transform.position.y, 0), Quaternion.identity);
				lstSkillDisplay.Add(temp);
			}
		}
		else
		{
			for(int i = 0; i < Detector.GetComponent<DetectEnemyInRange>().lstEnemyInRange.Count; i++)
			{
				bool isReused = false;
				for(int k = 0; k < lstSkillDisplay.Count; k++)
				{
					// The first inactive pooled effect, if any, is moved 0.3 above the enemy and
					// reactivated.
					if(!lstSkillDisplay[k].activeInHierarchy)
					{
						lstSkillDisplay[k].transform.position = new Vector3(Detector.GetComponent<DetectEnemyInRange>().lstEnemyInRange[i].transform.position.x, Detector.GetComponent<DetectEnemyInRange>().lstEnemyInRange[i].transform.position.y + 0.3f, 0);
						lstSkillDisplay[k].SetActive(true);
						isReused = true;
						break;
					}
				}

				// Only when no pooled effect is inactive is a new one created at that spot.
				if(isReused) continue;
				GameObject temp = Instantiate(effect, new Vector3(Detector.GetComponent<DetectEnemyInRange>().lstEnemyInRange[i].transform.position.x, Detector.GetComponent<DetectEnemyInRange>().lstEnemyInRange[i].transform.position.y + 0.3f, 0), Quaternion.identity);
				lstSkillDisplay.Add(temp);
			}
		}
	}

	void Disable ()
	{
		// The enemy list is cleared before deactivating, so the next cast starts empty.
		Detector.GetComponent<DetectEnemyInRange>().lstEnemyInRange.Clear();

		gameObject.SetActive(false);
	}
}
