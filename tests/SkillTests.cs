using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The scene is static, as in Unity, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each skill dragged and released in the example's scene.
/// </summary>
public class SkillTests
{
	private static Scene Cast(string skillName, float x, float y, params float[] enemies)
	{
		List<Vector3> points = new List<Vector3>();
		for(int i = 0; i < enemies.Length; i += 2) points.Add(new Vector3(enemies[i], enemies[i + 1]));
		Scene scene = Scene.Build(skillName, points);
		scene.Hold(x, y);
		scene.Release();
		return scene;
	}

	// One enemy stands inside the Detector's range and one outside it: only the inside one is struck.
	// SkillController_5_1 lands at x = 19, where its ring is white.
	[Theory]
	[InlineData("SkillController_2_1_3", 0f, 0f, new[] { "(0.30, 0.30)" })]
	[InlineData("SkillController_3_1_1", 0f, 0f, new[] { "(0.30, 0.30)" })]
	[InlineData("SkillController_3_1_2", 0f, 0f, new[] { "(0.50, 0.30)" })]
	[InlineData("SkillController_3_1_3", 0f, 0f, new[] { "(0.50, 0.30)" })]
	[InlineData("SkillController_5_1", 19f, 0.5f, new[] { "(-4.46, 0.50)" })]
	[InlineData("SkillController_5_2", 0f, 0.5f, new[] { "(-4.46, -0.60)", "(-4.00, 0.50)" })]
	public void DropInsideLandsAndShowsEffects(string skillName, float x, float y, string[] effects)
	{
		Scene scene = Cast(skillName, x, y, 0.5f, 0f, 3f, 0f);

		Assert.Equal(255f, scene.imgRingRenderer.color.g);
		Assert.Equal(70f, scene.manager.fPK);
		Assert.True(scene.manager.useSkill);
		Assert.False(scene.manager.isTouch);
		Assert.True(scene.manager.curBlackSkill.activeSelf);
		Assert.False(scene.skill.activeSelf);
		Assert.Equal(effects, scene.Effects());
	}

	[Theory]
	[InlineData("SkillController_2_1_3", -5f, 0f)]
	[InlineData("SkillController_3_1_1", 0f, 1.5f)]
	[InlineData("SkillController_3_1_2", 5.5f, 0f)]
	[InlineData("SkillController_3_1_3", 0f, -1f)]
	[InlineData("SkillController_5_1", -4f, 0f)]
	[InlineData("SkillController_5_2", 0f, -0.7f)]
	public void DropOutsideCancels(string skillName, float x, float y)
	{
		Scene scene = Cast(skillName, x, y, 0.5f, 0f);

		Assert.Equal(0f, scene.imgRingRenderer.color.g);
		Assert.Equal(100f, scene.manager.fPK);
		Assert.False(scene.manager.useSkill);
		Assert.False(scene.manager.isTouch);
		Assert.False(scene.manager.curBlackSkill.activeSelf);
		Assert.False(scene.skill.activeSelf);
		Assert.Empty(scene.Effects());
	}

	[Theory]
	[InlineData("SkillController_2_1_3", new[] { "(-0.60, 0.00)", "(0.00, 0.60)", "(0.60, 0.00)" })]
	[InlineData("SkillController_3_1_1", new[] { "(-0.60, 0.30)", "(0.00, 0.90)", "(0.60, 0.30)" })]
	[InlineData("SkillController_3_1_2", new[] { "(-0.60, 0.00)", "(0.00, 0.60)", "(0.60, 0.00)" })]
	[InlineData("SkillController_3_1_3", new[] { "(-0.60, 0.00)", "(0.00, 0.60)", "(0.60, 0.00)" })]
	public void NoEnemyInRangePutsAnEffectOnEachRingSpot(string skillName, string[] effects)
	{
		Scene scene = Cast(skillName, 0f, 0f, 3f, 0f);

		Assert.Equal(effects, scene.Effects());
	}

	[Theory]
	[InlineData("SkillController_3_1_1")]
	[InlineData("SkillController_3_1_2")]
	[InlineData("SkillController_3_1_3")]
	public void SoundPlaysOnlyWhileSoundIsOn(string skillName)
	{
		Scene scene = Scene.Build(skillName, new List<Vector3>());
		scene.manager.isOnSound = false;
		scene.Hold(0f, 0f);
		scene.Release();
		Assert.False(scene.SoundPlaying());

		// The skill's object has turned inactive by now, and the sound goes on.
		Assert.True(Cast(skillName, 0f, 0f).SoundPlaying());
	}

	[Theory]
	[InlineData("SkillController_5_1", new[] { "(-4.46, -0.50)" })]
	[InlineData("SkillController_5_2", new[] { "(-4.46, -1.60)", "(-4.00, -0.50)" })]
	public void SecondCastMovesTheSameEffects(string skillName, string[] effects)
	{
		Scene scene = Cast(skillName, 0f, 0.5f);
		int objects = Engine.objects.Count;

		scene.Hold(0f, -0.5f);
		scene.Release();

		Assert.Equal(40f, scene.manager.fPK);
		Assert.Equal(objects, Engine.objects.Count);
		Assert.Equal(effects, scene.Effects());
	}

	// The effect of the first cast has finished and is inactive, and the enemy has moved: the next
	// cast moves that effect over the enemy and shows it again, and makes no new one.
	[Theory]
	[InlineData("SkillController_2_1_3", "(0.80, -0.20)")]
	[InlineData("SkillController_3_1_1", "(0.80, -0.20)")]
	[InlineData("SkillController_3_1_2", "(1.00, -0.20)")]
	[InlineData("SkillController_3_1_3", "(1.00, -0.20)")]
	public void DetectorSkillReusesAnInactiveEffect(string skillName, string effect)
	{
		Scene scene = Cast(skillName, 0f, 0f, 0.5f, 0f);
		Engine.objects.Find(found => found.name == "Effect(Clone)").SetActive(false);
		GameObject.Find("Enemy").transform.position = new Vector3(1f, -0.5f);

		scene.Hold(0f, 0f);
		scene.Release();

		Assert.Single(Engine.objects.FindAll(found => found.name == "Effect(Clone)"));
		Assert.Equal(new[] { effect }, scene.Effects());
	}

	[Theory]
	[InlineData("GamePlayManager", "0", "0")]
	[InlineData("SkillController_5_1", "0")]
	[InlineData("SkillController_5_1", "0", "0", "1")]
	[InlineData("SkillController_5_1", "0", "zero")]
	public void StartRejectsBadArguments(params string[] args)
	{
		Assert.Equal(1, Program.Main(args));
	}
}
