/*
 * Drives the game through Host, which launches the scene and takes text commands (tap, drag, run a
 * number of frames, shop, draw, item, restart and others), and then checks engine objects, static
 * game state and saved settings. Before each test the constructor points saved settings at a newly
 * created temporary file and launches the game. A second Host.Launch inside a test starts the game
 * again and reads back what the first run saved. Tests never run in parallel, because they share
 * one static engine world.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static world, as Unity is: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    public GameTests()
    {
        // Path.GetTempFileName creates the file empty, so each test's saved settings start in a
        // file of their own.
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.GetTempFileName());
        Host.Launch();
    }

    /// <summary>
    /// Host.Do answers each command with a string, and any text other than an empty one fails the
    /// test with that text as the message.
    /// </summary>
    static void Do(string command) => Assert.Equal("", Host.Do(command));
    static PlayerScript Player => Scene.player.GetComponent<PlayerScript>();
    static AudioSource Music => GameObject.Find("Audio").GetComponent<AudioSource>();
    /// <summary>
    /// An item counts as owned when its "locking" child is inactive.
    /// </summary>
    static bool Owned(GameObject item) => !item.transform.Find("locking").gameObject.activeSelf;
    /// <summary>
    /// Gives null while the tip panel is hidden, so a test can tell "no tip shown" apart from a tip
    /// with empty text.
    /// </summary>
    static string Tip => Scene.shop.tips.activeSelf ? Scene.shop.tips.transform.Find("Unlocked").GetComponent<Text>().text : null;

    /// <summary>Steers to the middle of the front ring's group in the ball's colour (or the next group) and flies through.</summary>
    static void FlyThroughFrontRing(int group = 0)
    {
        GameObject front = Scene.hurdles.hurdlesGenerated[0];
        while (Scene.player.transform.position.z < front.transform.position.z - 3) Do("run 1");
        var parts = front.GetComponent<Hurdle>().typeofhurdles[group].parts;
        int degrees = Host.Angle(parts[parts.Count / 2].transform.position) - Host.Angle(Scene.ball.transform.position);
        // Wraps the difference into -180..179 and then scales it by 1.92, because a drag of 192
        // turns the ball 100 degrees. For example, -270 gives ((-270 + 540) % 360) - 180 = 90, and
        // 90 * 1920 / 1000 = 172, with the integer division cutting off the remainder.
        Do("drag " + (((degrees % 360) + 540) % 360 - 180) * 1920 / 1000);
        // Thirty frames are enough to carry the ball through the ring.
        Do("run 30");
    }

    [Fact]
    public void LaunchPlaysMusic_AndTheToggledSettingsLastToTheNextLaunch()
    {
        Assert.True(Music.isPlaying);
        Assert.True(GameManager.vibrationON);
        Do("vibration");
        Do("sound");
        Assert.False(Music.isPlaying);

        Host.Launch();
        Assert.False(GameManager.vibrationON);
        Assert.False(GameManager.soundON);
        Assert.Equal("soundOFFSprite", Scene.soundImage.sprite.name);
        Assert.True(GameManager.Instance.passSound.mute);
        Assert.False(Music.isPlaying);
    }

    [Fact]
    public void RingSize15_LowersTheStarsAtTheStart()
    {
        Do("ring 1.5");
        Assert.Equal(1.5f, Scene.ringSpawnPoint.transform.Cast<Transform>().Last().localScale.x);
        Assert.False(AdsController.bannerBottom);
        Do("tap");
        Assert.Equal(-166, Scene.stars.transform.localPosition.y);
        Assert.True(Scene.stars.activeSelf);
    }

    [Fact]
    public void ChosenRingSize_IsSpawnedAtTheNextLaunch()
    {
        Do("ring 1.5");
        Host.Launch();
        Assert.Equal(1.5f, Scene.ringSpawnPoint.transform.Cast<Transform>().Last().localScale.x);
        Assert.False(AdsController.bannerBottom);
    }

    [Fact]
    public void TapToStart_HidesTheMenuAndStartsTheRun()
    {
        Do("tap");
        Assert.True(GameManager.gameStarted);
        Assert.Null(GameObject.Find("SettingsButtons"));
        Assert.Null(GameObject.Find("Title"));
        Assert.True(Scene.ringSpawnPoint.transform.Cast<Transform>().Last().gameObject.activeSelf);
        Assert.True(Scene.stars.activeSelf);
    }

    [Fact]
    public void Flight_IsScaledForDifficulty2_AndReplacesPassedRingsAhead()
    {
        Assert.Equal(12f, Player.speed, 3);
        var rings = Scene.hurdles.hurdlesGenerated;
        // The rings start at z 50 and are spaced 18 apart. Passing the front ring drops it and
        // adds a new ring 18 past the last one, at 140.
        Assert.Equal(new[] { 50f, 68, 86, 104, 122 }, rings.Select(r => r.transform.position.z));
        Do("tap");
        FlyThroughFrontRing();
        Assert.Equal(new[] { 68f, 86, 104, 122, 140 }, rings.Select(r => r.transform.position.z));
        // After the pass, the ball takes the first available colour of the ring that is now at the
        // front, the one at z 68.
        Assert.Equal((Color)rings[0].GetComponent<Hurdle>().availableColors[0], Player.rend.materials[0].color);
        Assert.True(Player.speed > 12);
        // The ball's colour is set every frame; the trail's material from the frame before is released.
        Material trail = Player.trailren.material;
        Do("run 1");
        // Checks with == rather than Assert.Null, so an overloaded Object equality, as in Unity,
        // decides whether the released material counts as null.
        Assert.True(trail == null);
    }

    [Fact]
    public void Drag_Turns100DegreesAWorldUnit()
    {
        Do("drag 192");
        // The ball starts at 180 degrees, so 192 adds 100 degrees, giving 280, and -96 takes away
        // 50, giving 230.
        Assert.Equal(280, Host.Angle(Scene.ball.transform.position));
        Do("drag -96");
        Assert.Equal(230, Host.Angle(Scene.ball.transform.position));
    }

    [Fact]
    public void Pause_FreezesTheFlight()
    {
        Do("tap");
        Do("pause");
        float z = Scene.player.transform.position.z;
        Do("run 30");
        Assert.Equal(z, Scene.player.transform.position.z);
        Do("resume");
        Do("run 30");
        Assert.True(Scene.player.transform.position.z > z + 5);
    }

    [Fact]
    public void Draw_UnlocksOneLockedGlobeFor50Stars_ThenTooFewStarsShowsTheTip()
    {
        GameManager.starScore = 60;
        Do("shop");
        Do("draw");
        // A draw costs 50, so 60 stars leave 10. One globe is owned from the start and the draw
        // adds a second.
        Assert.Equal(10, GameManager.starScore);
        var unlocked = Scene.shop.totalGlobeList.Where(Owned).ToList();
        Assert.Equal(2, unlocked.Count);
        // The globe item's name matches the ball's mesh name once "Globe" is lowercased.
        Assert.Equal(unlocked[1].name.Replace("Globe", "globe"), Scene.ball.GetComponent<MeshFilter>().mesh.name);

        Do("draw");
        // With 10 stars the draw is refused and the star count stays as it was.
        Assert.Equal(10, GameManager.starScore);
        Assert.Equal("钻石不足", Tip);

        // After relaunching, the star count and the owned globes come back unchanged, so both are
        // saved.
        Host.Launch();
        Assert.Equal(10, GameManager.starScore);
        Do("shop");
        Assert.Equal(unlocked.Select(item => item.name), Scene.shop.totalGlobeList.Where(Owned).Select(item => item.name));
    }

    [Fact]
    public void ShopItems_LockedShowsTheTip_OwnedGlobeChangesTheBall_VideoAdds30()
    {
        // These keys are saved before the launch, so item 2 in both lists starts owned and item 1
        // stays locked.
        PlayerPrefs.SetInt("globeList2", 1);
        PlayerPrefs.SetInt("bgList2", 1);
        Host.Launch();
        Do("shop");
        Do("item 1");
        Assert.Equal("未解锁", Tip);
        Do("item 2");
        Assert.Equal("globe 2", Scene.ball.GetComponent<MeshFilter>().mesh.name);
        Do("backgrounds");
        Do("item 2");
        Assert.Equal("Background 2", GameObject.Find("Background").GetComponent<Image>().sprite.name);
        Do("video");
        // The video adds 30 stars to a count that started at 0.
        Assert.Equal(30, GameManager.starScore);
    }

    [Fact]
    public void RingPassedInTheBallsColour_ScoresAStar()
    {
        Do("tap");
        FlyThroughFrontRing();
        Assert.Equal(1, GameManager.score);
        Assert.Equal(1, GameManager.starScore);
        Assert.Equal("1", GameManager.Instance.scoreText.text);
        Assert.False(GameManager.gameover);
    }

    [Fact]
    public void RingHitInAnotherColour_EndsTheRun()
    {
        GameManager.starScore = 7;
        var rings = Scene.hurdles.hurdlesGenerated.ToList();
        Do("tap");
        // Group 1 of the front ring is in a colour other than the ball's, so flying through it
        // ends the run.
        FlyThroughFrontRing(1);
        Assert.True(GameManager.gameover);
        Assert.False(GameManager.gameStarted);
        Assert.True(GameManager.Instance.GameOverObject.activeSelf);
        // Every ring from before the run is gone once the run ends.
        Assert.All(rings, ring => Assert.True(ring == null));
        int angle = Host.Angle(Scene.ball.transform.position);
        Do("drag 192");
        // Dragging after game over no longer turns the ball.
        Assert.Equal(angle, Host.Angle(Scene.ball.transform.position));

        Host.Launch();
        // The stars set before the run are still there after a relaunch.
        Assert.Equal(7, GameManager.starScore);
    }

    [Fact]
    public void Restart_KeepsOneAudioObjectAndAdsController_AndANewRunStarts()
    {
        Do("tap");
        FlyThroughFrontRing(1);
        Do("restart");
        // After a restart there is still just one Audio object and one AdsController.
        Assert.Equal(1, Engine.objects.Count(g => g.name == "Audio"));
        Assert.Equal(1, Engine.objects.Count(g => g.GetComponent<AdsController>() != null));
        Assert.True(Music.isPlaying);
        Do("tap");
        FlyThroughFrontRing();
        Assert.Equal(1, GameManager.score);
    }
}
