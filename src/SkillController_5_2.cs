/*
 * A two-ring drag-and-drop skill marker. It follows the cursor while the left button is held and
 * tints both rings together by whether it sits inside a drop rectangle. A release inside spends
 * pkuse from fPK, activates curBlackSkill, hides the marker after 0.2 s and places two effects
 * after 0.3 s. A release outside only deactivates it.
 */
using UnityEngine;

public class SkillController_5_2 : MonoBehaviour
{
	public GameObject effect;

	public GameObject imgRing_1;

	public GameObject imgRing_2;

	[SerializeField]
	private float pkuse;

	private GameObject effect_1;

	private GameObject effect_2;

	private bool isLanded;

	private Transform thisGameObjectTransform;

	/// <summary>
	/// Filled from both rings in Start so each tint change applies to the two rings at once.
	/// </summary>
	private SpriteRenderer[] imgRingRenderer = new SpriteRenderer[2];

	private void Start()
	{
		thisGameObjectTransform = transform;
		imgRingRenderer[0] = imgRing_1.GetComponent<SpriteRenderer>();
		imgRingRenderer[1] = imgRing_2.GetComponent<SpriteRenderer>();
	}

	private void OnEnable()
	{
		isLanded = false;
	}

	private void Update()
	{
		if (isLanded)
		{
			return;
		}
		if (Input.GetMouseButton(0))
		{
			Vector3 position = thisGameObjectTransform.position;
			position.x = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
			position.y = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
			thisGameObjectTransform.position = position;
			// Inclusive zone x in [-3.55, 20.8], y in [-0.6, 1.16]; the lower y bound is the only
			// value that differs from the single-ring marker.
			if (thisGameObjectTransform.position.y >= -0.6f && thisGameObjectTransform.position.y <= 1.16f && thisGameObjectTransform.position.x >= -3.55f && thisGameObjectTransform.position.x <= 20.8f)
			{
				imgRingRenderer[0].color = new Color(255f, 255f, 255f);
				imgRingRenderer[1].color = new Color(255f, 255f, 255f);
			}
			else
			{
				imgRingRenderer[0].color = new Color(255f, 0f, 0f);
				imgRingRenderer[1].color = new Color(255f, 0f, 0f);
			}
		}
		if (!Input.GetMouseButtonUp(0))
		{
			return;
		}
		// Cleared on every release, landed or not.
		GamePlayManager.instance.isTouch = false;
		if (thisGameObjectTransform.position.y >= -0.6f && thisGameObjectTransform.position.y <= 1.16f && thisGameObjectTransform.position.x >= -3.55f && thisGameObjectTransform.position.x <= 20.8f)
		{
			isLanded = true;
			GamePlayManager.instance.curBlackSkill.SetActive(true);
			if (!GamePlayManager.instance.useSkill)
			{
				GamePlayManager.instance.useSkill = true;
			}
			// Deducted once per landed release.
			GamePlayManager.instance.fPK -= pkuse;
			Invoke("DisableObject", 0.2f);
			Invoke("InstanceSkillBotMid", 0.3f);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	private void DisableObject()
	{
		gameObject.SetActive(false);
	}

	private void InstanceSkillBotMid()
	{
		// Both effects are created together on the first landing, so checking effect_1 alone shows
		// whether effect_2 exists too; later landings move and reactivate both.
		if (effect_1 == null)
		{
			// Offsets trace as: release at y 0.5 puts effect_1 at (-4.46, -0.6) and effect_2 at
			// (-4, 0.5).
			effect_1 = Object.Instantiate(effect, new Vector3(-4.46f, thisGameObjectTransform.position.y - 1.1f), Quaternion.identity);
			effect_2 = Object.Instantiate(effect, new Vector3(-4f, thisGameObjectTransform.position.y), Quaternion.identity);
			return;
		}
		effect_1.transform.position = new Vector3(-4.46f, thisGameObjectTransform.position.y - 1.1f);
		effect_2.transform.position = new Vector3(-4f, thisGameObjectTransform.position.y);
		effect_1.SetActive(true);
		effect_2.SetActive(true);
	}
}
