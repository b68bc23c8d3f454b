/*
 * Checks scene 1's visual effects: each test loads the scene, advances simulated time with
 * Engine.Run or Engine.Frame, then asserts on transforms, active flags or whether objects still
 * exist. Timing checks take one reading just before an expected moment and one just after it. This
 * pins down when a spark, burst or projectile goes away without depending on exact frame
 * boundaries. The camera's static rotating flag is set back inside the test, because the SceneTest
 * constructor does not reset it.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class EffectTests : SceneTest
{
    [Fact]
    public void EffectsSpinTurnAndOrbit()
    {
        Load(1);
        var spark = Find("Spark").transform.rotation;
        // Spark is turned about its up axis only: up still points up while forward has moved.
        Near(Vector3.up, spark * Vector3.up);
        Assert.NotEqual(Vector3.forward, spark * Vector3.forward);

        var sparkles = Find("Sparkles").transform;
        var camera = Find("EffectCamera").transform;
        float spin = sparkles.eulerAngles.y, turn = camera.eulerAngles.y, radius = Vector3.Distance(camera.position, sparkles.position);
        Engine.Run(1);
        // After one second Sparkles has spun 40 degrees and the camera has turned 30, each checked
        // to two decimals; a start of 10 gives 50 and 40. The unchanged radius shows the camera
        // orbits Sparkles rather than drifting.
        Assert.Equal(spin + 40, sparkles.eulerAngles.y, 2);
        Assert.Equal(turn + 30, camera.eulerAngles.y, 2);
        Assert.Equal(radius, Vector3.Distance(camera.position, sparkles.position), 3);

        // With rotating cleared, the camera holds its position for half a second. The flag is set
        // back before the assertion, so a failure cannot leave it off for later tests.
        CFX_Demo_RotateCamera.rotating = false;
        var at = camera.position;
        Engine.Run(0.5f);
        CFX_Demo_RotateCamera.rotating = true;
        Near(at, camera.position);
    }

    [Fact]
    public void SpentEffectsRemoveThemselves()
    {
        Load(1);
        // The spark is still present at 1.8 s and gone by 2.8 s, so its removal falls between
        // them; Burst is gone by then as well.
        Engine.Run(1.8f);
        Assert.NotNull(Find("Spark"));
        Engine.Run(1);
        Assert.Null(Find("Spark"));
        Assert.Null(Find("Burst"));
    }

    [Fact]
    public void OnlyDeactivateKeepsTheSpentEffect()
    {
        Load(1);
        // With OnlyDeactivate set, the spent spark is only switched off, and Burst still exists,
        // unlike in the default case above.
        Get<CFX_AutoDestructShuriken>("Spark").OnlyDeactivate = true;
        Engine.Run(2.8f);
        Assert.False(Active("Spark"));
        Assert.NotNull(Find("Burst"));
    }

    [Fact]
    public void UnlockEditingClearsLocked()
    {
        Load(1);
        var help = Get<CFX_InspectorHelp>("Sparkles");
        // The handler is non-public, so it is found by reflection through its ContextMenu label;
        // Single fails the test if no method, or more than one, carries that label.
        typeof(CFX_InspectorHelp).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic)
            .Single(m => m.GetCustomAttribute<ContextMenu>()?.menuItem == "Unlock editing").Invoke(help, null);
        Assert.False(help.Locked);
    }

    [Fact]
    public void CombatTextFacesTheCameraAndScalesWithDistance()
    {
        Load(1);
        var text = Find("CombatText").transform;
        var camera = Find("MainCamera").transform;
        camera.rotation = Quaternion.Euler(10, 20, 0);
        // The camera sits 20 units straight behind the text. At that distance one frame scales the
        // text to 0.85 on every axis and turns its forward to match the camera's.
        camera.position = text.position + new Vector3(0, 0, -20);
        Engine.Frame();
        Near(new Vector3(0.85f, 0.85f, 0.85f), text.localScale);
        Near(camera.rotation * Vector3.forward, text.rotation * Vector3.forward);
    }

    [Fact]
    public void CombatTextKeepsItsScaleOutsideTheRangeOrWhenNotDetecting()
    {
        Load(1);
        var text = Find("CombatText").transform;
        var camera = Find("MainCamera").transform;
        var scale = text.localScale;
        // At 10 and at 45 units the scale stays what it was at load, unlike at 20.
        foreach (var away in new[] { 10f, 45f })
        {
            camera.position = text.position + new Vector3(0, 0, -away);
            Engine.Frame();
            Near(scale, text.localScale);
        }
        var ai = Get<Emerald_AI>("WildHorse");
        // Trigger detection alone stops the scaling at 20 units; switching the behavior to
        // Companion brings it back while Trigger is still set.
        ai.CurrentDetectionRef = Emerald_AI.DetectionType.Trigger;
        camera.position = text.position + new Vector3(0, 0, -20);
        Engine.Frame();
        Near(scale, text.localScale);
        ai.BehaviorRef = Emerald_AI.CurrentBehavior.Companion;
        Engine.Frame();
        Near(new Vector3(0.85f, 0.85f, 0.85f), text.localScale);
    }

    [Fact]
    public void ProjectileDespawnsAfterItsTimeout()
    {
        Load(1);
        // The projectile's timeout falls between 2.9 and 3.1 seconds after load.
        Engine.Run(2.9f);
        Assert.True(Active("Projectile"));
        Engine.Run(0.2f);
        Assert.False(Active("Projectile"));
    }

    [Fact]
    public void DisabledProjectileStartsItsTimeoutAfresh()
    {
        Load(1);
        Engine.Run(2);
        // Switching the object off and on restarts the timer. Two seconds later it is still
        // active, although four have passed since load, and it goes about three seconds after
        // being re-enabled.
        Find("Projectile").SetActive(false);
        Find("Projectile").SetActive(true);
        Engine.Run(2);
        Assert.True(Active("Projectile"));
        Engine.Run(1.1f);
        Assert.False(Active("Projectile"));
    }
}
