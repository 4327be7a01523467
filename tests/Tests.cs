/*
 * xUnit checks drive Play through its text commands and read back either Screen's dump or the
 * scene's objects directly. xUnit builds a new Tests instance per fact, so each starts from a new
 * Play whose constructor clears the static Scene.roots. AudioSource.played is static and never
 * reset, so sound checks read each object's own plays count instead.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Tests
{
    Play play = new();

    int Plays(GameObject sounding) => sounding.GetComponent<AudioSource>().plays;

    [Fact]
    public void Running()
    {
        // 0.25 s at 1/64 s is 16 frames of LeftArrow, and x is expected to go from 0 to -5.
        play.Command("LeftArrow 0.25");
        Assert.StartsWith("x -5 flipX True [run, True]", play.Screen());
        play.Command("RightArrow 0.5");
        Assert.StartsWith("x 5 flipX False [run, True]", play.Screen());
        play.Command("wait 0.1");
        Assert.Contains("[run, False]", play.Screen());
    }

    [Fact]
    public void Depth()
    {
        play.Command("wait 2");
        Assert.Equal("", play.score.text);
        // 2 s was 128 frames; the extra 0.01 s rounds to one more frame, and the text is expected
        // to appear on that 129th frame.
        play.Command("wait 0.01");
        Assert.Equal("地下1層", play.score.text);
        play.Command("wait 2.02");
        Assert.Equal("地下2層", play.score.text);
    }

    [Fact]
    public void RisingPlatforms()
    {
        var platforms = play.manager.transform;
        // Child 5 starts at (13, 11), the last platform placed by Play's constructor.
        var top = platforms.GetChild(5);
        play.Command("wait 1");
        Assert.Equal(16, top.position.y);
        play.Command("wait 0.01");
        Assert.Equal((null, 6, -14f), (top.parent, platforms.childCount, platforms.GetChild(5).position.y));
        Assert.InRange(platforms.GetChild(5).position.x, -13, 14);
    }

    [Fact]
    public void LandingAndSpikes()
    {
        var floor = play.Find("floor");
        var sting = play.Find("sting");
        play.Command("hit upsting");
        play.Command("hit floor");
        play.Command("hit sting");
        Assert.Equal((1, 1), (Plays(floor), Plays(sting)));
        Assert.Contains("hurt 2 hp 4 ", play.Screen());
        // Normal (1, 0) makes this a sideways contact for the player, unlike the default (0, 1).
        play.Command("hit floor 1 0");
        play.Command("hit upsting");
        Assert.Equal((false, true), (sting.GetComponent<BoxCollider2D>().enabled, floor.GetComponent<BoxCollider2D>().enabled));
        Assert.Contains("hurt 3 hp 1 ", play.Screen());
        Assert.Equal(0, Plays(play.player));
        play.Command("hit sting");
        Assert.Equal(1, Plays(play.player));
    }

    [Fact]
    public void Hearts()
    {
        var hearts = Enumerable.Empty<GameObject>();
        for (int second = 0, touched = 0; second < 300; second++)
        {
            play.Command("wait 1");
            hearts = hearts.Union(Scene.All().Where(g => g.tag == "heart")).ToList();
            // Skips once two hearts were touched or when no heart has an enabled collider.
            if (touched == 2 || play.Find("heart") is not { } heart) continue;
            play.Command("hit heart");
            if (touched++ == 0) play.Command("hit sting");
            Assert.Contains(touched == 1 ? "hp 7 " : "hp 9 ", play.Screen());
            Assert.Contains(play.message.text, new[] { "陳小美我愛你", "撒啷嘿呦", "你家的乖狗狗男友愛你~" });
            Assert.False(heart.GetComponent<CapsuleCollider2D>().enabled);
        }
        Assert.All(hearts, h => Assert.Equal(h.GetComponent<SpriteRenderer>().color.a == 0, !h.GetComponent<CapsuleCollider2D>().enabled));
        Assert.InRange(hearts.Count(h => h.GetComponent<SpriteRenderer>().color.a > 0), 6, 45);
    }

    [Fact]
    public void Border()
    {
        play.Command("enter border");
        Assert.Equal(1, Plays(play.player));
    }
}
