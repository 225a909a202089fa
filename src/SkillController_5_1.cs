/*
 * A drag-and-drop skill marker. While the left mouse button is held, it follows the cursor and
 * tints its ring by whether it sits inside a fixed rectangle. Releasing inside spends pkuse from
 * GamePlayManager's fPK, turns on curBlackSkill, hides the marker after 0.2 s and places an effect
 * at the release height after 0.3 s. Releasing outside just deactivates the marker.
 */
using UnityEngine;

public class SkillController_5_1 : MonoBehaviour
{
	public GameObject effect;

	public GameObject imgRing;

	[SerializeField]
	private float pkuse;

	private GameObject effect_1;

	/// <summary>
	/// Set by a landed release so later frames skip dragging and release handling; OnEnable clears
	/// it so a reactivated marker works again.
	/// </summary>
	private bool isLanded;

	private Transform thisGameObjectTransform;

	private SpriteRenderer imgRingRenderer;

	private void Start()
	{
		thisGameObjectTransform = transform;
		imgRingRenderer = imgRing.GetComponent<SpriteRenderer>();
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
			// Only x and y follow the cursor; z keeps its current value.
			position.x = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
			position.y = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
			thisGameObjectTransform.position = position;
			// Inclusive drop rectangle x in [-3.55, 20.8], y in [-1.6, 1.19]; e.g. a cursor at (0,
			// 1.19) counts as inside.
			if (thisGameObjectTransform.position.y >= -1.6f && thisGameObjectTransform.position.y <= 1.19f && thisGameObjectTransform.position.x >= -3.55f && thisGameObjectTransform.position.x <= 20.8f)
			{
				imgRingRenderer.color = new Color(255f, 255f, 255f);
			}
			else
			{
				imgRingRenderer.color = new Color(255f, 0f, 0f);
			}
		}
		// Release is handled only on the frame the button goes up, using the last dragged
		// position.
		if (!Input.GetMouseButtonUp(0))
		{
			return;
		}
		// Cleared on every release, whether or not the marker lands.
		GamePlayManager.instance.isTouch = false;
		if (thisGameObjectTransform.position.y >= -1.6f && thisGameObjectTransform.position.y <= 1.19f && thisGameObjectTransform.position.x >= -3.55f && thisGameObjectTransform.position.x <= 20.8f)
		{
			isLanded = true;
			GamePlayManager.instance.curBlackSkill.SetActive(true);
			if (!GamePlayManager.instance.useSkill)
			{
				GamePlayManager.instance.useSkill = true;
			}
			GamePlayManager.instance.fPK -= pkuse;
			Invoke("DisableObject", 0.2f);
			Invoke("InstanceSkillBot", 0.3f);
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

	private void InstanceSkillBot()
	{
		// The effect is created on the first landing only; later landings move and reactivate the
		// same instance.
		if (effect_1 == null)
		{
			effect_1 = Object.Instantiate(effect, new Vector3(-4.46f, thisGameObjectTransform.position.y), Quaternion.identity);
		}
		else
		{
			effect_1.transform.position = new Vector3(-4.46f, thisGameObjectTransform.position.y);
			effect_1.SetActive(true);
		}
	}
}
