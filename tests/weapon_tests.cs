/*
 * Weapon tests start a game from the title, spend BP given by earn on weapon levels, and fire
 * through host commands: pressing and releasing keys or mouse buttons, moving the mouse in screen
 * pixels, and waiting frames. A screen point maps to the world by taking off 960 and 540, so mouse
 * 760 600 lands at (-200, 60). Each test then polls with until, one frame at a time, for the
 * score, the counts of clones and the bulletCount label.
 */
using UnityEngine;
using Xunit;

public class weapon_tests : play
{
    [Fact]
    public void a_normal_shot_flies_at_an_enemy_and_its_hundred_power_kills_a_first_wave_one()
    {
        toGame();
        run("click playing");
        Assert.True(until(() => count("enemy(Clone)") > 0, 200));
        // A click is a press and a release one frame apart.
        run("press mouse0", "wait 1", "release mouse0");
        Assert.Equal(1, count("bullet_normal(Clone)"));
        // One kill scores 10, and by then the shot that hit is gone.
        Assert.True(until(() => text("score") == "10", 200));
        Assert.Equal(0, count("bullet_normal(Clone)"));
    }

    [Fact]
    public void a_right_click_parks_remain_shells_as_areas_that_hurt_enemies_then_give_the_shot_back()
    {
        toGame();
        run("press bullet_remain", "wait 1");
        // Before its level is bought, the remain weapon shows 0 shells, so parking makes no area.
        Assert.Equal("0", text("bulletCount"));
        park();
        Assert.Equal(0, count("remain_area(Clone)"));

        earn(40);
        run("wait 1", "click remain_LvUp_bullet");
        park();
        Assert.Equal(1, count("remain_area(Clone)"));
        Assert.Equal("0", text("bulletCount"));
        run("click playing");
        // The area must score a hit once the wave plays, then vanish. One more frame then lets the
        // shell count return to 1.
        Assert.True(until(() => text("score") != "0", 600));
        Assert.True(until(() => count("remain_area(Clone)") == 0, 600));
        run("wait 1");
        Assert.Equal("1", text("bulletCount"));
    }

    [Fact]
    public void load_removes_parked_remain_areas_and_gives_their_shots_back()
    {
        toGame();
        earn(40);
        run("wait 1", "click remain_LvUp_bullet", "press bullet_remain");
        park();
        // Loading is checked within one frame to clear the parked area and hand its shell back.
        run("click load", "wait 1");
        Assert.Equal(0, count("remain_area(Clone)"));
        Assert.Equal("1", text("bulletCount"));
    }

    [Fact]
    public void an_explosion_bursts_at_the_click_into_a_shock_wave_that_kills_and_its_shell_returns_later()
    {
        toGame();
        earn(200);
        run("wait 10", "click explosion_LvUp_bullet", "click playing");
        Assert.True(until(() => count("enemy(Clone)") > 0, 200));
        Vector3 enemy = GameObject.Find("enemy(Clone)").transform.position;
        // The click is aimed 100 world units below the enemy: its x plus 960 and its y minus 100
        // plus 540 undo the screen-to-world offset.
        run("press bullet_explosion", $"mouse {enemy.x + 960} {enemy.y - 100 + 540}", "press mouse0", "wait 1", "release mouse0");
        Assert.True(until(() => count("shockWave(Clone)") > 0, 100));
        Assert.True(until(() => text("score") == "10", 30));
        Assert.True(until(() => count("bullet_explosion(Clone)") == 0, 30));
        run("wait 1");
        // The label must begin with 0:299. here. The final wait of up to 18000 frames, 300 seconds
        // at 60 a second, covers the shell's return.
        Assert.StartsWith("0:299.", text("bulletCount"));
        // With the explosion key released and the left button held, normal shots clear the wave
        // before the explosion key is pressed again.
        run("release bullet_explosion", "press mouse0");
        Assert.True(until(() => get<enemy_generator>("EventSystem").waveClearFlag, 1000));
        run("release mouse0", "press bullet_explosion");
        Assert.True(until(() => text("bulletCount") == "1", 18000));
    }

    [Fact]
    public void two_line_shells_set_a_laser_that_hurts_enemies_crossing_it_and_gives_both_back_when_faded()
    {
        toGame();
        earn(30);
        // The two clicks land at (-400, 160) and (400, 160), ten frames apart. Together they spend
        // both line shells on one laser.
        run("wait 10", "click line_LvUp_bullet", "press bullet_line",
            "mouse 560 700", "press mouse0", "wait 1", "release mouse0", "wait 10",
            "mouse 1360 700", "press mouse0", "wait 1", "release mouse0");
        Assert.True(until(() => count("laser(Clone)") == 1, 100));
        // These names carry no (Clone), so both line shell objects are counted by their exact
        // names.
        Assert.Equal(0, count("bullet_line1") + count("bullet_line2"));
        Assert.Equal("0", text("bulletCount"));
        run("click playing");
        Assert.True(until(() => text("score") != "0", 600));
        Assert.True(until(() => count("laser(Clone)") == 0, 600));
        run("wait 1");
        Assert.Equal("2", text("bulletCount"));
    }

    [Fact]
    public void an_avatar_stands_at_the_click_fires_at_enemies_and_gives_its_shot_back()
    {
        toGame();
        earn(50);
        run("wait 10", "click avatar_LvUp_bullet", "click playing", "press bullet_avatar", "mouse 760 600", "press mouse0", "wait 1", "release mouse0", "wait 1");
        // Mouse 760 600 less 960 and 540 gives the expected (-200, 60).
        Assert.Equal(new Vector3(-200, 60, 0), GameObject.Find("bullet_avatar(Clone)").transform.position);
        Assert.Equal("0", text("bulletCount"));
        Assert.True(until(() => text("score") != "0", 600));
        Assert.True(until(() => count("bullet_avatar(Clone)") == 0, 600));
        run("wait 1");
        Assert.Equal("1", text("bulletCount"));
    }

    // Fires a remain shell from the held key towards the top of the screen and parks it.
    static void park()
    {
        // Mouse 960 840 is world (0, 300). The shell flies for 70 frames before the right button
        // parks it.
        run("mouse 960 840", "press mouse0", "wait 1", "release mouse0", "wait 70", "press mouse1", "wait 1", "release mouse1");
    }
}
