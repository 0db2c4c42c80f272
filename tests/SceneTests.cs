/*
 * Loads each scene through Program.Load, runs it with Program.Frames and checks engine state,
 * private scene fields and the captured output lines. Load resets the scene clock and any pending
 * scene change, and each frame adds 0.1 s, so a frame count maps to seconds: 139 frames end at
 * 13.9 s. Get reads whichever scene Program.scene holds now, so call it before a scene change
 * replaces that scene.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Each test loads its scene through the example and runs its frames; one class, so none run in parallel.</summary>
public class SceneTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test compares only its own log lines.
    /// </summary>
    private readonly StringWriter output = new();

    public SceneTests()
    {
        System.Console.SetOut(output);
        // A test that quits leaves isPlaying false, and Frames would then run no frame at all.
        Application.isPlaying = true;
    }

    private static T Get<T>(string field) =>
        (T)Program.scene.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Program.scene);

    [Fact]
    public void MenuHidesTheCursorAndSpaceLoadsTheGameAfterTheTransition()
    {
        // Cursor state is static and carries over from earlier tests, so it starts opposite to
        // what the first frame should set.
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        var menu = Program.Load(0);
        Program.Frames(1, KeyCode.Space);
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.Equal(0, Get<AudioSource>("music").volume);
        Program.Frames(4);
        Program.Frames(1, KeyCode.Space);
        Program.Frames(4);
        // The second Space, at 0.6 s, logs nothing more; the change of scene comes at 1.1 s, one
        // frame after these ten.
        Assert.Equal("0.1 transition trigger start\n0.1 start play\n", output.ToString());
        Assert.Same(menu, Program.scene);
        Program.Frames(1);
        Assert.IsType<GameManager>(Program.scene);
    }

    [Fact]
    public void EscapeInTheMenuQuits()
    {
        Program.Load(0);
        Program.Frames(1, KeyCode.Escape);
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void WAcceleratesThroughAGearOnlyAfterTheCountdown()
    {
        Program.Load(1);
        var road = Get<Animator>("roadAnim");
        var accelerateUI = Get<GameObject>("accelerateUI");
        // At 13.9 s W has had no effect; by 15.0 s speed is about 1.5, so pitch is about 0.8 + 0.8
        // * 0.5 = 1.2.
        Program.Frames(139, KeyCode.W);
        Assert.Equal(1, road.speed);
        Program.Frames(11, KeyCode.W);
        Assert.True(accelerateUI.activeSelf);
        Assert.InRange(road.speed, 1.5f, 1.6f);
        Assert.Equal(road.speed - 1, Get<UnityEngine.UI.Slider>("slider").value, 3);
        Assert.Equal(0.8f + 0.8f * (road.speed - 1), Get<AudioSource>("engineSound").pitch, 3);
        Assert.Equal(road.speed - 1, Get<AudioSource[]>("musicPart")[1].volume, 3);

        // After the shift at 16.0 s, speed holds at exactly 2 through 17.9 s and rises again by
        // 18.1 s.
        Program.Frames(10, KeyCode.W);
        Assert.False(accelerateUI.activeSelf);
        Assert.Contains("16.0 camAnim trigger next\n16.0 gearShiftingSound play", output.ToString());
        Program.Frames(19, KeyCode.W);
        Assert.Equal(2, road.speed);
        Program.Frames(2, KeyCode.W);
        Assert.True(road.speed > 2);
    }

    [Fact]
    public void PastTheCriticalSpeedControlIsLostAndSpaceOnTheBrakePromptCrashes()
    {
        var drive = Program.Load(1);
        var road = Get<Animator>("roadAnim");
        var music = Get<AudioSource[]>("musicPart");
        var slamBrakes = Get<GameObject>("slamBrakes");
        // Control is lost at 27.0 s, the 270th frame, and not before.
        Program.Frames(269, KeyCode.W);
        Assert.False(Get<GameObject>("lostControl").activeSelf);
        Program.Frames(1, KeyCode.W);
        Assert.True(Get<GameObject>("lostControl").activeSelf);
        Assert.All(music[..4], layer => Assert.Equal(0, layer.volume));
        var speed = road.speed;

        Program.Frames(30, KeyCode.W);
        Assert.False(slamBrakes.activeSelf);
        Program.Frames(1, KeyCode.W);
        Assert.Equal(speed, road.speed);
        Assert.True(slamBrakes.activeSelf);
        Program.Frames(1, KeyCode.Space);
        Assert.Contains("\n30.2 crush trigger crush\n30.2 crushSound play", output.ToString());
        Assert.Equal(0, music[4].volume);
        Assert.Equal(0, Get<AudioSource>("engineSound").volume);
        // The scene changes at 32.2 s, 2 s after the crash, so 19 frames (to 32.1 s) keep the
        // drive scene.
        Program.Frames(19);
        Assert.Same(drive, Program.scene);
        Program.Frames(1);
        Assert.IsType<Exit>(Program.scene);
    }

    [Fact]
    public void EndQuitsOnSpaceOnlyAfterItsTime()
    {
        Program.Load(2);
        // Space at 0.2 s does nothing; Space at 2.1 s quits.
        Program.Frames(1);
        Program.Frames(1, KeyCode.Space);
        Program.Frames(18);
        Assert.True(Application.isPlaying);
        Program.Frames(1, KeyCode.Space);
        Assert.False(Application.isPlaying);
    }
}
