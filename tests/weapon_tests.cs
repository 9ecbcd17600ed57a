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
        run("press mouse0", "wait 1", "release mouse0");
        Assert.Equal(1, count("bullet_normal(Clone)"));
        Assert.True(until(() => text("score") == "10", 200));
        Assert.Equal(0, count("bullet_normal(Clone)"));
    }

    [Fact]
    public void a_right_click_parks_remain_shells_as_areas_that_hurt_enemies_then_give_the_shot_back()
    {
        toGame();
        run("press bullet_remain", "wait 1");
        Assert.Equal("0", text("bulletCount"));
        park();
        Assert.Equal(0, count("remain_area(Clone)"));

        earn(40);
        run("wait 1", "click remain_LvUp_bullet");
        park();
        Assert.Equal(1, count("remain_area(Clone)"));
        Assert.Equal("0", text("bulletCount"));
        run("click playing");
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
        run("click load", "wait 1");
        Assert.Equal(0, count("remain_area(Clone)"));
        Assert.Equal("1", text("bulletCount"));
    }

    // Fires a remain shell from the held key towards the top of the screen and parks it.
    static void park()
    {
        run("mouse 960 840", "press mouse0", "wait 1", "release mouse0", "wait 70", "press mouse1", "wait 1", "release mouse1");
    }
}
