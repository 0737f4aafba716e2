/*
 * Plays the scene that Game builds and checks the results. It covers moon clicks, movement, mouse
 * look, the probe, orbits and the rooms shifting along the loop. xUnit makes a new instance per
 * test, so each test builds a fresh Game and records every played clip name in sounds. Click aims
 * at a body through the camera's projection, and Walk covers one leg of the room loop. Rooms reads
 * the letter of the room model standing in each slot. Everything passes through the static Host
 * and Input, so the tests must run one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in holds one scene at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the start's scene and plays it with a player's commands
public class GameTests
{
    /// <summary>
    /// The same order as Game's moonTable.
    /// </summary>
    static readonly string[] password =
        { "Caduceus", "Neith", "Luna", "Phobos", "Deimos", "Io", "Europa", "Ganymede", "Callisto", "Dione", "Rhea", "Titan", "Iapetus" };
    /// <summary>
    /// Field initializers run before the constructor body, so Game's Host.Clear and Host.played
    /// assignment happen before the += below. In the other order, the subscriber would be dropped.
    /// </summary>
    readonly Game game = new Game();
    readonly List<string> sounds = new List<string>();

    /// <summary>
    /// Added to the console printer that Game set, so clip names are both printed and recorded.
    /// </summary>
    public GameTests() => Host.played += clip => sounds.Add(clip.name);

    /// <summary>
    /// Single throws when no object or more than one has the name; "Luna" and "Luna Body" are
    /// distinct.
    /// </summary>
    static GameObject Find(string name) => Host.objects.Single(o => o.name == name);

    static string Material(string name) => Find(name).GetComponent<MeshRenderer>().material.name;

    static Vector3 Angles(string name) => Find(name).transform.localEulerAngles;

    /// <summary>
    /// Projects the body's current position and clicks that pixel for one frame.
    /// </summary>
    void Click(string moon)
    {
        Vector3 pixel = game.camera.WorldToScreenPoint(Find(moon + " Body").transform.position);
        game.Run(FormattableString.Invariant($"click {pixel.x} {pixel.y}"));
    }

    // A leg of the loop: speed up toward the next slot, then brake to a stop at its centre
    void Walk(char key)
    {
        game.Run(key + " 47");
        game.Run(Opposite(key) + " 47");
    }

    /// <summary>
    /// "wasd" index to "sdwa": w gives s, a gives d, s gives w, d gives a.
    /// </summary>
    static char Opposite(char key) => "sdwa"["wasd".IndexOf(key)];

    // The room letters in slots one, four, three and two
    static string Rooms() => new string(new[] { new Vector3(0, 0, 0), new Vector3(10.1f, 0, 0), new Vector3(10.1f, 0, 10.1f), new Vector3(0, 0, 10.1f) }
        .Select(slot => Host.objects.Single(o => o.name.StartsWith("Room ") && o.transform.position.Equals(slot)).name[5]).ToArray());

    [Fact]
    public void MoonsInOrderWin()
    {
        foreach (string moon in password)
        {
            Click(moon);
        }
        // One good sound per moon; the win text is then active.
        Assert.Equal(Enumerable.Repeat("good", 13), sounds);
        Assert.True(Find("Win Text").activeSelf);
        Click("Caduceus");
        // A click after winning makes no sound, and Neith stays lit.
        Assert.Equal(13, sounds.Count);
        Assert.Equal("lit", Material("Neith"));
    }

    [Fact]
    public void WrongMoonUnlightsAllAndRestarts()
    {
        Click("Caduceus");
        Click("Luna");
        Assert.Equal(new[] { "good", "bad" }, sounds);
        // A wrong click unlights every moon and every body.
        Assert.All(password, moon => Assert.Equal("unlit|unlit", Material(moon) + "|" + Material(moon + " Body")));
        Click("Caduceus");
        Assert.Equal("good", sounds[2]);
    }

    [Fact]
    public void SecondClickUnlightsSilentlyAndThirdRestarts()
    {
        Click("Caduceus");
        Click("Caduceus");
        Assert.Equal(new[] { "good" }, sounds);
        Assert.Equal("unlit|unlit", Material("Caduceus") + "|" + Material("Caduceus Body"));
        // Lit again, it is checked against Neith and fails
        Click("Caduceus");
        Assert.Equal(new[] { "good", "bad" }, sounds);
        Assert.Equal("unlit", Material("Caduceus"));
    }

    [Fact]
    public void ClickOnNoMoonChangesNothing()
    {
        // A plain collider between the camera and Caduceus's body, then a click on empty sky
        new GameObject("Wall").AddComponent<SphereCollider>().transform.position = new Vector3(-3, 1, 4);
        Click("Caduceus");
        // Below the frame's centre, where the ray meets no collider.
        game.Run("click 400 100");
        Assert.Empty(sounds);
        Assert.Equal("unlit", Material("Caduceus Body"));
    }

    [Theory]
    [InlineData('w', 0, 1)]
    [InlineData('d', 1, 0)]
    [InlineData('a', -1, 0)]
    [InlineData('s', 0, -1)]
    public void KeysMoveThePlayer(char key, int x, int z)
    {
        game.Run(key + " 10");
        // Each frame adds 100 * 10 * dt * dt to the speed
        float distance = 1000 / 3600f / 60 * 55;
        Vector3 position = Find("Player").transform.position;
        Assert.Equal(x * distance, position.x, 4);
        Assert.Equal(z * distance, position.z, 4);
    }

    [Theory]
    [InlineData(SmoothMouseLook.RotationAxes.MouseXAndY, 345, 15)]
    [InlineData(SmoothMouseLook.RotationAxes.MouseX, 0, 15)]
    [InlineData(SmoothMouseLook.RotationAxes.MouseY, 345, 0)]
    public void MouseTurnsTheCamera(SmoothMouseLook.RotationAxes axes, float pitch, float yaw)
    {
        SmoothMouseLook look = Find("Main Camera").GetComponent<SmoothMouseLook>();
        look.axes = axes;
        // Smoothing off: each branch keeps the newest sample
        look.frameCounter = 1;
        game.Run("mouse 1 1");
        // 345 is a pitch of -15 degrees, read back in 0 to 360.
        Assert.Equal(pitch, Angles("Main Camera").x, 3);
        Assert.Equal(yaw, Angles("Main Camera").y, 3);
    }

    [Fact]
    public void MouseLookClampsAndAverages()
    {
        // 370 wraps to 10 before the clamp; -370 wraps to -10.
        Assert.Equal(10, SmoothMouseLook.ClampAngle(370, 0, 360));
        Assert.Equal(-10, SmoothMouseLook.ClampAngle(-370, -360, 0));
        // Totals 1.5, 3, ... 45; the view averages the last 19, from 18 to 45
        game.Run("mouse 0.1 0 30");
        Assert.Equal(31.5f, Angles("Main Camera").y, 3);
        // Pitch stops at 60 up
        game.Run("mouse 0 10 30");
        Assert.Equal(300, Angles("Main Camera").x, 3);
    }

    [Fact]
    public void ProbeTurnsWithTheCamera()
    {
        game.Run("mouse 2 1 5");
        Vector3 camera = Angles("Main Camera"), probe = Angles("Probe Model");
        Assert.Equal(camera.x, probe.x, 3);
        Assert.Equal(camera.y + 90, probe.y, 3);
    }

    [Fact]
    public void MoonOrbitsItsPlanet()
    {
        Transform luna = Find("Luna").transform;
        Vector3 before = luna.localPosition;
        game.Run("wait 30");
        Vector3 after = luna.localPosition;
        float Angle(Vector3 v) => MathF.Atan2(v.x, v.z) * 180 / MathF.PI;
        Assert.Equal(MathF.Sqrt(before.x * before.x + before.z * before.z), MathF.Sqrt(after.x * after.x + after.z * after.z), 4);
        Assert.Equal(luna.GetComponent<PlanetOrbit>().orbitRate * 0.5f, Angle(after) - Angle(before), 2);
    }

    [Fact]
    public void WalkingTheLoopShiftsTheRooms()
    {
        // After each leg, either way; leg five wraps room 5 forward to 7 (G), and the first leg
        // walked back wraps room 2 backward to 7
        string[] states = { "ABCG", "ABCD", "EBCD", "EFCD", "EFGD", "EFGA" };
        // d, w, a, s goes once round the loop from slot one; the last d and w start a second
        // round.
        string keys = "dwasdw";
        for (int i = 0; i < keys.Length; i++)
        {
            Walk(keys[i]);
            Assert.Equal(states[i], Rooms());
        }
        for (int i = keys.Length - 1; i >= 0; i--)
        {
            Walk(Opposite(keys[i]));
            Assert.Equal(states[i], Rooms());
        }
    }

    [Fact]
    public void ActiveRoomOutsideOneToFourStays()
    {
        // One frame first, so every component has run Start before the messages arrive.
        game.Run("wait 1");
        GameObject rooms = Find("Rooms");
        rooms.SendMessageUpwards("SetActiveRoom", 4);
        rooms.SendMessageUpwards("SetActiveRoom", 5);
        rooms.SendMessageUpwards("UpdateRoom", true);
        Assert.Equal("ABCD", Rooms());
    }

    [Fact]
    public void EscapeQuitsTheLoop()
    {
        // esc quits on the first frame, so "d 10" is never read and the player stays at x = 0.
        Console.SetIn(new StringReader("esc\nd 10\n"));
        Game.Main();
        Assert.True(Host.quit);
        Assert.Equal(0, Find("Player").transform.position.x);
    }
}
