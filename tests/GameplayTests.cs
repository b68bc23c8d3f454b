/*
 * Drives scene 1's mission flow through GameplayController, choosing the mission by seeding the MS
 * pref before Load. Results are read back from PlayerPrefs, active panels, shown text and printed
 * log lines. The tests cover the opening clip, the countdown, completion by slider or by driving
 * the cart, pausing, and the restart, next and menu buttons. Game is a property, so after a reload
 * it resolves to the new controller.
 */
using System.Linq;
using MalbersAnimations;
using MalbersAnimations.HAP;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class GameplayTests : SceneTest
{
    GameplayController Game => Get<GameplayController>("Gameplay");

    /// <summary>
    /// Places the cart at the named object, shifted along z, then runs a tenth of a second so the
    /// arrival checks see the new position; an offset of 4 counts as arriving and 6 does not.
    /// </summary>
    void DriveTo(string place, float offset)
    {
        Find("HorseAndCart").transform.position = Find(place).transform.position + new Vector3(0, 0, offset);
        Engine.Run(0.1f);
    }

    [Fact]
    public void CatchingMissionPlaysTheClipThenShowsTheHorse()
    {
        // Mission 5 opens on FirstVideo with the timer at 110. Horse1 is hidden but already placed
        // on one of the four HorsePosition spots and uses the very texture of the clip's horse.
        Load(1, ("MS", 5));
        Assert.True(Active("FirstVideo") && !Active("Horse1"));
        Assert.Equal("110", Shown("TimeText"));
        var horse = Find("Horse1").transform.position;
        Assert.Contains(Enumerable.Range(0, 4), i => Find("HorsePosition" + i).transform.position.Equals(horse));
        var skin = Get<SkinnedMeshRenderer>("Horse1").material.mainTexture;
        Assert.NotNull(skin);
        Assert.Same(skin, Get<SkinnedMeshRenderer>("VideoHorse").material.mainTexture);

        // The clip lasts between 6.9 and 7.1 seconds; after it, Horse1 and mission 5's
        // instructions appear.
        Engine.Run(6.9f);
        Assert.True(Active("FirstVideo"));
        Engine.Run(0.2f);
        Assert.True(!Active("FirstVideo") && Active("Horse1") && Active("InstructionsPanel") && Active("Instruction5"));
    }

    [Fact]
    public void CartMissionShowsTheCartAndInstructionsAtOnce()
    {
        Load(1, ("MS", 8));
        // Mission 8 skips the clip: the slider is hidden, the cart and instructions show at once,
        // and Horse1 stays hidden even after the clip's length.
        Assert.True(!Active("PlayerSlider") && Active("HorseAndCart") && Active("InstructionsPanel") && Active("Instruction8"));
        Assert.False(Active("FirstVideo"));
        Engine.Run(7.1f);
        Assert.False(Active("Horse1"));
    }

    [Fact]
    public void CountdownWaitsForTheInstructionsThenFailsOnce()
    {
        Load(1, ("MS", 3));
        // With the instructions still open, the timer reads 90 after two seconds. Once they close,
        // ten seconds take it to 80 and 81 more run it out. Failure fires once: an extra second
        // adds neither a second interstitial nor a second FailedPanel line.
        Engine.Run(2);
        Assert.Equal("90", Shown("TimeText"));
        Game.SetActiveFalse(Find("Instruction3"));
        Assert.False(Active("Instruction3") || Active("InstructionsPanel"));
        Engine.Run(10);
        Assert.Equal("80", Shown("TimeText"));
        Engine.Run(81);
        Assert.True(Active("FailedPanel"));
        Assert.Equal(0, Time.timeScale);
        Engine.Run(1);
        Assert.Equal(1, Count("ads: interstitial 1 would show"));
        Assert.Equal(1, Count("FailedPanel shown"));
    }

    [Fact]
    public void FullSliderCompletesTheMissionOnce()
    {
        // Completing mission 5 moves Mission from 2 to 6, one past the mission played, and coins
        // from 100 to 5100. Setting 100 again must not pay or unlock twice.
        Load(1, ("MS", 5), ("Mission", 2), ("PlayerCoins", 100));
        var slider = Get<Slider>("PlayerSlider");
        slider.value = 99;
        Assert.False(Active("CompletePanel"));
        slider.value = 100;
        Assert.True(Active("CompletePanel"));
        Assert.Equal(0, Time.timeScale);
        slider.value = 100;
        Assert.Equal((6, 5100), (PlayerPrefs.GetInt("Mission"), PlayerPrefs.GetInt("PlayerCoins")));
    }

    [Fact]
    public void ReplayingAnEarlierMissionNeverLowersTheUnlock()
    {
        // Replaying mission 1 with Mission already at 7 leaves the unlock at 7. With no coins
        // seeded, the balance becomes the 5000 reward.
        Load(1, ("MS", 1), ("Mission", 7));
        Get<Slider>("PlayerSlider").value = 100;
        Assert.Equal((7, 5000), (PlayerPrefs.GetInt("Mission"), PlayerPrefs.GetInt("PlayerCoins")));
    }

    [Fact]
    public void CartMissionGoesToTheDestinationThenHome()
    {
        Load(1, ("MS", 2));
        Engine.Frame();
        var arrow = Find("Arrow").transform;
        // The destination is one of two farms. Arrow sits on the rider, and its forward must equal
        // the normalised offset from arrow to farm.
        var target = Get<ArrowHelper>("HorseAndCart").EnemyHorse;
        Assert.Contains(target.name, new[] { "FarmA", "FarmB" });
        Near(Find("Rider").transform.position, arrow.position);
        var way = target.transform.position - arrow.position;
        Near(way * (1 / Vector3.Distance(target.transform.position, arrow.position)), arrow.rotation * Vector3.forward);

        // Reaching the farm opens ReachedPanel and retargets the arrow to Home Position; closing
        // the panel shows Grass, and reaching home then completes the mission.
        DriveTo(target.name, 4);
        Assert.True(Active("ReachedPanel"));
        Assert.Equal("Home Position", Get<ArrowHelper>("HorseAndCart").EnemyHorse.name);
        Game.CloseReached();
        Assert.True(!Active("ReachedPanel") && Active("Grass"));
        DriveTo("Home Position", 4);
        Assert.True(Active("CompletePanel"));
    }

    [Fact]
    public void CartMissionNeedsTheDestinationFirstAndFiveUnits()
    {
        Load(1, ("MS", 4));
        Engine.Frame();
        // Arriving home before the farm does nothing, and stopping 6 units from the farm is
        // outside the arrival range, so neither panel opens.
        DriveTo("Home Position", 0);
        DriveTo(Get<ArrowHelper>("HorseAndCart").EnemyHorse.name, 6);
        Assert.False(Active("CompletePanel") || Active("ReachedPanel"));
    }

    [Fact]
    public void PauseStopsTheGameAndResumeUndoesIt()
    {
        Load(1, ("MS", 2));
        // The instructions are closed first so the countdown runs. Pause then disables
        // PullingHorses, sets a tiny timeScale, mutes audio and logs an interstitial.
        Game.SetActiveFalse(Find("Instruction2"));
        Game.OnClickPause();
        Assert.False(Get<PullingHorses>("HorseAndCart").enabled);
        Assert.True(Active("PausePanel"));
        Assert.Equal((0.00001f, 0f), (Time.timeScale, AudioListener.volume));
        Assert.Contains("ads: interstitial 1 would show", Printed);
        // Five seconds under pause leave the timer at 80; after resuming, five more take it to 75.
        Engine.Run(5);
        Assert.Equal("80", Shown("TimeText"));

        Game.OnClickResume();
        Assert.True(Get<PullingHorses>("HorseAndCart").enabled && !Active("PausePanel"));
        Assert.Equal((1f, 1f), (Time.timeScale, AudioListener.volume));
        Engine.Run(5);
        Assert.Equal("75", Shown("TimeText"));
    }

    [Fact]
    public void RestartNextMissionAndMainMenu()
    {
        Load(1, ("MS", 4));
        var first = Game;
        // Restart reloads the scene on the next frame, giving a new controller. Next raises MS
        // from 4 to 5, and the reloaded timer starts at 110 as in the clip test.
        first.OnclickRestart();
        Engine.Frame();
        Assert.NotSame(first, Game);
        Game.OnclickNext();
        Assert.Equal(5, PlayerPrefs.GetInt("MS"));
        Engine.Frame();
        Assert.Equal("110", Shown("TimeText"));
        // Main menu logs the second interstitial and loads the menu scene on the following frame.
        Game.OnclickMainMenu();
        Assert.Contains("ads: interstitial 2 would show", Printed);
        Engine.Frame();
        Assert.NotNull(Find("MainMenu"));
    }

    [Fact]
    public void RunAndWalkDriveTheHorseOfTheMission()
    {
        Load(1, ("MS", 0));
        // In mission 0, Run sets Horse1's Speed3, Walk sets Speed2 and clears Speed3, and
        // SetVerticalAxis holds the Vertical axis at 1.
        Game.OnclickRun();
        var horse = Get<Animal>("Horse1");
        Assert.True(horse.Speed3);
        Game.OnclickWalk();
        Assert.True(horse.Speed2 && !horse.Speed3);
        Game.SetVerticalAxis();
        Assert.Equal(1, CrossPlatformInputManager.GetAxis("Vertical"));

        // In mission 8, Run goes to the cart's animal instead and leaves Horse1 untouched.
        Load(1, ("MS", 8));
        Game.OnclickRun();
        Assert.True(Get<Animal>("HorseAndCart").Speed3 && !Get<Animal>("Horse1").Speed3);
    }
}
