// The start: it does the engine's and the scene's part for one skill. Unity would load the scene
// and run the frame loop; here the scene is built in code on the stand-in engine
// (stubs/UnityEngine) and one drag is played as a player does it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What the game's scene holds for one skill.
/// </summary>
public class Scene
{
	public GamePlayManager manager;
	public GameObject skill;
	public GameObject effect;
	public SpriteRenderer imgRingRenderer;
	public AudioSource audioSkill;

	/// <summary>
	/// Builds the scene afresh for the skill class named, with an enemy at each point; null when
	/// there is no such skill.
	/// </summary>
	public static Scene Build(string skillName, List<Vector3> enemies)
	{
		Type type = typeof(GamePlayManager).Assembly.GetType(skillName);
		if(type == null || !skillName.StartsWith("SkillController_")) return null;

		Engine.Reset();
		Scene scene = new Scene();

		GameObject mainCamera = new GameObject("Main Camera");
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		new GameObject("BG_1").transform.position = new Vector3(-8, 0);
		new GameObject("BG_2").transform.position = new Vector3(8, 0);

		GameObject blackSkill = new GameObject("BlackSkill");
		blackSkill.SetActive(false);
		scene.manager = new GameObject("GamePlayManager").AddComponent<GamePlayManager>();
		scene.manager.fPK = 100;
		scene.manager.isOnSound = true;
		scene.manager.curBlackSkill = blackSkill;

		scene.effect = new GameObject("Effect");
		scene.effect.SetActive(false);

		// The skill waits inactive until its button is pressed. The engine fills its serialized
		// fields from the scene.
		scene.skill = new GameObject(skillName);
		scene.skill.SetActive(false);
		Component controller = scene.skill.AddComponent(type);
		type.GetField("pkuse", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(controller, 30f);
		type.GetField("effect").SetValue(controller, scene.effect);
		foreach(string ringName in new string[] { "imgRing", "imgRing_1", "imgRing_2" })
		{
			FieldInfo ringField = type.GetField(ringName);
			if(ringField == null) continue;
			GameObject imgRing = Child(ringName, scene.skill, 0, 0);
			SpriteRenderer ringRenderer = imgRing.AddComponent<SpriteRenderer>();
			if(scene.imgRingRenderer == null) scene.imgRingRenderer = ringRenderer;
			ringField.SetValue(controller, imgRing);
		}
		scene.audioSkill = scene.skill.AddComponent<AudioSource>();
		scene.audioSkill.clip = new AudioClip();

		FieldInfo detectorField = type.GetField("Detector");
		if(detectorField != null)
		{
			GameObject detector = Child("Detector", scene.skill, 0, 0);
			DetectEnemyInRange detect = detector.AddComponent<DetectEnemyInRange>();
			CircleCollider2D range = detector.AddComponent<CircleCollider2D>();
			range.radius = 1.5f;
			range.isTrigger = true;
			detect.ringDisplaySkill = new GameObject[] { Child("RingSpot", detector, -0.6f, 0), Child("RingSpot", detector, 0, 0.6f), Child("RingSpot", detector, 0.6f, 0) };
			detectorField.SetValue(controller, detector);
		}

		foreach(Vector3 point in enemies)
		{
			GameObject enemy = new GameObject("Enemy");
			enemy.tag = "Enemy";
			enemy.transform.position = point;
			enemy.AddComponent<CircleCollider2D>().radius = 0.3f;
		}
		return scene;
	}

	/// <summary>
	/// A child at (x, y) from its parent, which stands at the origin while the scene is built.
	/// </summary>
	private static GameObject Child(string name, GameObject parent, float x, float y)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform);
		child.transform.position = new Vector3(x, y);
		return child;
	}

	/// <summary>
	/// Presses the skill's button and holds the pointer at (x, y) in world units for a few frames.
	/// </summary>
	public void Hold(float x, float y)
	{
		Camera camera = Camera.main;
		float pixelsPerUnit = camera.pixelHeight / (camera.orthographicSize * 2);
		Input.mousePosition = new Vector3((x - camera.transform.position.x) * pixelsPerUnit + camera.pixelWidth / 2f, (y - camera.transform.position.y) * pixelsPerUnit + camera.pixelHeight / 2f);
		Input.mouseButtonHeld = true;
		manager.isTouch = true;
		skill.SetActive(true);
		for(int i = 0; i < 3; i++) Engine.Frame(0.02f);
	}

	/// <summary>
	/// Releases the pointer and runs the frames up to 0.5 s after it.
	/// </summary>
	public void Release()
	{
		Input.mouseButtonHeld = false;
		float releaseTime = Time.time;
		while(Time.time < releaseTime + 0.5f) Engine.Frame(0.02f);
	}

	/// <summary>
	/// Whether the skill's sound is playing, from any object.
	/// </summary>
	public bool SoundPlaying()
	{
		return Engine.objects.Exists(found => found.GetComponent<AudioSource>() is AudioSource source && source.clip == audioSkill.clip && source.isPlaying);
	}

	/// <summary>
	/// The position of each effect shown, as "(x, y)".
	/// </summary>
	public List<string> Effects()
	{
		List<string> shown = new List<string>();
		foreach(GameObject shownEffect in Engine.objects)
		{
			if(shownEffect.name == effect.name + "(Clone)" && shownEffect.activeInHierarchy)
			{
				shown.Add(string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", shownEffect.transform.position.x, shownEffect.transform.position.y));
			}
		}
		return shown;
	}
}

public static class Program
{
	public static int Main(string[] args)
	{
		float[] numbers = new float[Math.Max(args.Length - 1, 0)];
		bool readable = args.Length >= 3 && args.Length % 2 == 1;
		for(int i = 0; readable && i < numbers.Length; i++)
		{
			readable = float.TryParse(args[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i]);
		}
		List<Vector3> enemies = new List<Vector3>();
		for(int i = 2; readable && i < numbers.Length; i += 2) enemies.Add(new Vector3(numbers[i], numbers[i + 1]));

		Scene scene = readable ? Scene.Build(args[0], enemies) : null;
		if(scene == null)
		{
			Console.Error.WriteLine("usage: dotnet run --project example -- <SkillController class> <x> <y> [<enemy x> <enemy y>]...");
			return 1;
		}

		float fPK = scene.manager.fPK;
		scene.Hold(numbers[0], numbers[1]);
		Console.WriteLine("ring while held: " + (scene.imgRingRenderer.color.g > 0 ? "white" : "red"));
		scene.Release();
		Console.WriteLine("skill: " + (scene.manager.curBlackSkill.activeSelf ? "landed" : "cancelled"));
		Console.WriteLine("fPK: " + fPK.ToString(CultureInfo.InvariantCulture) + " -> " + scene.manager.fPK.ToString(CultureInfo.InvariantCulture));
		Console.WriteLine("useSkill: " + scene.manager.useSkill + ", isTouch: " + scene.manager.isTouch);
		Console.WriteLine("black overlay shown: " + scene.manager.curBlackSkill.activeSelf);
		Console.WriteLine("sound playing: " + scene.SoundPlaying());
		Console.WriteLine("skill object active: " + scene.skill.activeSelf);
		Console.WriteLine("effects shown: " + string.Join(" ", scene.Effects()));
		return 0;
	}
}
