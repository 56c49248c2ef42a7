using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue #8: each test fails on one plain slip of the given code and passes with its mend.
/// </summary>
public class SlipTests
{
	static HostSession NewSession()
	{
		return new HostSession(Path.GetTempFileName());
	}

	static T Add<T>(string name) where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}

	[Fact]
	public void ADartsTripleFillsItsOwnSlotSoEveryDartsScoreCanBeEarned()
	{
		NewSession();
		AchievementTracker tracker = Add<AchievementTracker>("achievements");
		tracker.spriteIcon_Cover = Add<dfSprite>("cover");
		tracker.spriteIcon_Main = Add<dfSprite>("main");
		tracker.spriteIcon_Top = Add<dfSprite>("top");
		tracker.titleLabel = Add<dfLabel>("title");
		tracker.multiplierLabel = Add<dfLabel>("multiplier");
		tracker.descriptionLabel = Add<dfLabel>("description");
		tracker.panelTween = Add<dfTweenGroup>("panel");
		Player player = new Player();
		player.persistentID = 4242;
		// Every darts score but the triple 20 (slot 61) has been hit already.
		for (int i = 0; i < 61; i++) PlayerPrefs.SetInt(Types.prefs_track_HitScore_Darts_Array[i] + 4242, 1);

		tracker.newShotScore(player, 1, 0, 60, 20, false, true, false, false, 3);

		Assert.Equal(1, PlayerPrefs.GetInt(Types.prefs_track_HitScore_Darts_Array[61] + 4242, 0));
		Assert.Equal(1, PlayerPrefs.GetInt(Types.achieve_HitEveryScore_Darts.prefKey + 4242, 0));
		Assert.Equal(Types.achieve_HitEveryScore_Darts.title, tracker.titleLabel.Text);
	}

	[Fact]
	public void ABirdShotInFlightNoLongerFliesOut()
	{
		NewSession();
		GameObject bird = new GameObject("bird");
		Animator animator = bird.AddComponent<Animator>();
		bird.AddComponent<SphereCollider>();
		Reaction_BirdFlying reaction = bird.AddComponent<Reaction_BirdFlying>();
		reaction.StartFlying();

		reaction.OnCollisionEnter();

		// The Animator stand-in keeps its parameters but has no GetBool (no game code reads one).
		Dictionary<string, bool> bools = (Dictionary<string, bool>)typeof(Animator)
			.GetField("bools", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(animator);
		Assert.False(bools["fly_out"]);
		Assert.True(bools["hit"]);
	}

	[Fact]
	public void ACustomGameLastsTheTurnsChosenAndTheMenuShowsThemAgain()
	{
		HostSession host = NewSession();
		host.Do("click CustomGame");
		Assert.Equal("", host.Do("select customGameMenu_Dropdown_NumTurns 2"));
		Assert.Contains("customGameMenu_Dropdown_NumTurns \"3\"", host.Show());

		Assert.Equal("", host.Do("click Start"));
		host.Do("wait 2");

		Assert.Equal(3, PlayerPrefs.GetInt("numTurns"));
		Assert.Contains("splashScreen_PreGame_NumTurns \"3\"", host.Show());
	}
}
