/*
 * Drives the game scene with scripted input and checks the labels, live objects and components
 * that result. Each test calls toGame first, and may seed PlayerPrefs or earn BP before it. It
 * then sends click, press, release, type and wait commands through run and reads back state by
 * object name. Tests that seed PlayerPrefs click load before playing.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class game_tests : play
{
    [Fact]
    public void playing_starts_a_wave_of_five_steps_its_speed_and_the_base_repairs_when_spawning_ends()
    {
        toGame();
        earn(10);
        // The durability level is bought before the wave starts, so the base ends at 1200 instead
        // of the 1000 that the repair test sees untouched.
        run("wait 1", "click player_LvUp_durability", "click playing", "wait 1");
        Assert.Equal("Lv.1", text("waveLabel"));
        Color color = get<Button>("playing").colors.normalColor;
        Assert.True(color.b > color.r && color.b > color.g);
        // The first click started the wave, so later clicks step the speed through ×2, ×4 and ×8,
        // then back to ×1.
        foreach (string speed in new[] { "×2", "×4", "×8", "×1" })
        {
            run("click playing");
            Assert.Equal(speed, text("Text"));
        }
        // The playing button shows blue while spawning runs and turns white once the five enemies
        // are out.
        run("wait 600");
        Assert.Equal(5, count("enemy(Clone)"));
        Assert.Equal(Color.white, get<Button>("playing").colors.normalColor);
        Assert.Equal("1200", text("durabilityLabel"));
    }

    [Fact]
    public void wave_two_spawns_ten_two_at_once_on_the_seventh()
    {
        PlayerPrefs.SetInt("waveLv", 1);
        toGame();
        run("click load", "click playing");
        // The saved waveLv of 1 is the second wave, shown as Lv.2. It reaches 4 enemies 240 waits
        // after the first and 10 after 720 more.
        Assert.True(until(() => count("enemy(Clone)") == 1, 200));
        run("wait 240");
        Assert.Equal(4, count("enemy(Clone)"));
        run("wait 720");
        Assert.Equal(10, count("enemy(Clone)"));
        Assert.Equal("Lv.2", text("waveLabel"));
    }

    [Fact]
    public void enemies_fall_and_spin_one_killed_at_the_bottom_counts_as_a_kill_and_one_reaching_it_breaks_the_base()
    {
        toGame();
        run("click playing");
        Assert.True(until(() => count("enemy(Clone)") == 1, 200));
        Transform enemy = GameObject.Find("enemy(Clone)").transform;
        float y = enemy.position.y;
        Quaternion turn = enemy.rotation;
        run("wait 10");
        // Ten waits move the enemy down exactly 10 units, checked to three places, while its
        // rotation changes.
        Assert.Equal(y - 10, enemy.position.y, 3);
        Assert.NotEqual(turn, enemy.rotation);
        // An enemy killed just above the -600 bottom counts as a kill. Durability stays at 1000
        // and BP becomes 1.
        enemy.position = new Vector3(enemy.position.x, -599.5f, 0);
        enemy.GetComponent<enemy>().enemyHP_sub(100);
        run("wait 2");
        Assert.Equal("1000", text("durabilityLabel"));
        Assert.Equal("1", text("BPManager"));
        // The rest of the wave reaches the bottom and drains durability to 0, which sets the
        // game-over flag.
        Assert.True(until(() => text("durabilityLabel") == "0", 1500));
        Assert.True(get<player_control>("player").gameOverFlag);
    }

    [Fact]
    public void from_wave_ten_enemies_have_a_thousand_hp_and_drop_two_bp()
    {
        PlayerPrefs.SetInt("waveLv", 9);
        toGame();
        run("click load", "click playing");
        Assert.True(until(() => count("enemy(Clone)") > 0, 200));
        enemy first = get<enemy>("enemy(Clone)");
        // 999 damage leaves 1 HP, so the enemy stays live. The last point removes it and drops 2
        // BP.
        first.enemyHP_sub(999);
        run("wait 1");
        Assert.Contains(first.gameObject, Engine.liveObjects);
        first.enemyHP_sub(1);
        run("wait 2");
        Assert.DoesNotContain(first.gameObject, Engine.liveObjects);
        Assert.Equal("2", text("BPManager"));
    }

    [Fact]
    public void kills_earn_bp_that_upgrades_spend()
    {
        toGame();
        run("click playing", "press mouse0");
        Assert.True(until(() => text("BPManager") == "5", 1200));
        // Five kills at 1 BP each plus 5 earned make the 10 BP that the power level costs, leaving
        // 0.
        earn(5);
        run("wait 1", "click normal_LvUp_power", "wait 1");
        Assert.Equal("0", text("BPManager"));
        Assert.Equal("Normal Lv.1", text("NormalLv"));
    }

    [Fact]
    public void the_upgrade_panel_slides_in_stops_fire_and_its_sixteen_buttons_level_up()
    {
        toGame();
        run("click upgrade", "wait 13");
        Assert.Equal(60, GameObject.Find("bsPanel").transform.localPosition.y);
        // While the panel is open, holding fire makes no normal bullets.
        run("press mouse0", "wait 20", "release mouse0");
        Assert.Equal(0, count("bullet_normal(Clone)"));
        // With 0 BP the click buys nothing, and the label still shows level 0 at 40 BP.
        run("click remain_LvUp_bullet", "wait 1");
        Assert.Equal("-bullet Lv.0 :BP40", text("RemainLv-bulletLv"));

        // 900 BP pays for exactly one click on every panel button, leaving 0.
        earn(900);
        run("wait 1");
        foreach (GameObject button in onPanel().Where(o => o.GetComponent<Button>() != null)) run("click " + button.name);
        run("wait 1");
        Assert.Equal("0", text("BPManager"));
        // Top labels end in Lv and have no hyphen. Sub-labels have a hyphen and show their next
        // price.
        Assert.Equal(new[] { "Player Lv.3", "Normal Lv.1", "Explosion Lv.3", "Line Lv.3", "Remain Lv.3", "Avatar Lv.3" },
            onPanel().Where(o => o.name.EndsWith("Lv") && !o.name.Contains('-')).Select(o => o.GetComponent<Text>().text));
        Assert.All(onPanel().Where(o => o.name.Contains('-')), o => Assert.Contains(" Lv.1 :BP", o.GetComponent<Text>().text));
        run("press bullet_remain", "wait 1");
        Assert.Equal("1", text("bulletCount"));

        // Escape slides the panel back to y 1200 within thirteen waits.
        run("release bullet_remain", "press keyEscape", "wait 1", "release keyEscape", "wait 13");
        Assert.Equal(1200, GameObject.Find("bsPanel").transform.localPosition.y);
    }

    [Fact]
    public void explosion_times_stops_at_three_and_avatar_interval_at_forty_five()
    {
        toGame();
        earn(1000000);
        run("wait 1");
        for (int i = 0; i < 3; i++) run("click explosion_LvUp_times", "wait 1");
        for (int i = 0; i < 45; i++) run("click avatar_LvUp_interval", "wait 1");
        string bp = text("BPManager");
        // Past the caps of 3 and 45, further clicks cost nothing and the labels show MAX.
        run("click explosion_LvUp_times", "click avatar_LvUp_interval", "wait 1");
        Assert.Equal(bp, text("BPManager"));
        Assert.Equal("-times Lv.MAX :BP - ", text("ExplosionLv-timesLv"));
        Assert.Equal("-interval Lv.MAX :BP - ", text("AvatarLv-intervalLv"));
    }

    [Fact]
    public void repair_adds_the_repair_amount_for_ten_bp_but_not_at_full_durability()
    {
        toGame();
        earn(20);
        // Repair is free and does nothing at full durability. After the 10 BP durability level, it
        // costs 10 and raises 1000 to 1100.
        run("wait 1", "click repair", "wait 1");
        Assert.Equal("20", text("BPManager"));
        Assert.Equal("1000", text("durabilityLabel"));
        run("click player_LvUp_durability", "wait 1", "click repair", "wait 1");
        Assert.Equal("0", text("BPManager"));
        Assert.Equal("1100", text("durabilityLabel"));
    }

    [Fact]
    public void kills_score_ten_plus_the_running_bonus()
    {
        toGame();
        // One click starts the wave and three more reach ×8 speed.
        run("click playing", "click playing", "click playing", "click playing", "press mouse0");
        Assert.True(until(() => text("bonusTime") != "0 bonus", 600));
        Assert.True(until(() => text("BPManager") == "5", 600));
        // Five kills at 10 points each make 50, so anything above 50 comes from the bonus.
        Assert.True(int.Parse(text("score")) > 50);
        run("release mouse0", "wait 600");
        Assert.Equal("0 bonus", text("bonusTime"));
    }

    [Fact]
    public void at_zero_durability_the_board_shows_score_and_top_three_the_cloud_keeps_it_and_restart_reloads()
    {
        // Local scores of 300, 200 and 100 plus the loaded 250 give a board of 300, 250, 200, with
        // 100 dropped.
        localTopThree(300, 200, 100);
        PlayerPrefs.SetInt("scorePoint", 250);
        toGame();
        run("click load", "click playing");
        Assert.True(until(() => get<player_control>("player").gameOverFlag, 1400));
        run("wait 10");
        Assert.Equal(0, GameObject.Find("gameOverPanel").transform.localPosition.y);
        Assert.Equal("Score:250", text("gameOver_ScoreLabel"));
        Assert.Equal("Ranking\n1:300\n2:250\n3:200", text("gameOver_Ranking"));
        Assert.Equal(250, title_tests.records("guest").Single().GetInt("HIGH_SCORE"));
        // After game over, playing starts no wave and the label stays Lv.1.
        run("click playing", "wait 1");
        Assert.Equal("Lv.1", text("waveLabel"));

        run("click restart", "wait 10");
        Assert.Equal(-1000, GameObject.Find("gameOverPanel").transform.localPosition.y);
        run("wait 290");
        Assert.False(get<player_control>("player").gameOverFlag);
        Assert.Equal("Lv.0", text("waveLabel"));
    }

    [Fact]
    public void tweet_opens_the_intent_address_with_the_escaped_score()
    {
        PlayerPrefs.SetInt("scorePoint", 250);
        toGame();
        string opened = run("click load", "click tweet");
        Assert.StartsWith("open https://twitter.com/intent/tweet?text=", opened);
        Assert.Contains("%0AScore%3A250%0Ahttp%3A%2F%2Fgame-site.example%2F%0A%23", opened);
    }

    [Fact]
    public void save_between_waves_and_load_in_a_later_run_puts_the_game_back_behind_noise()
    {
        toGame();
        earn(30);
        run("wait 1", "click normal_LvUp_power", "click playing", "wait 1", "click save");
        // Saving during a wave writes no prefs file. The save after waveClearFlag is the one that
        // is loaded.
        Assert.False(File.Exists(prefsFile));
        run("press mouse0");
        Assert.True(until(() => get<enemy_generator>("EventSystem").waveClearFlag, 1200));
        run("release mouse0", "wait 1", "click save");
        string[] shown = { "score", "BPManager", "waveLabel", "durabilityLabel", "NormalLv", "NormalLv-powerLv" };
        string[] saved = shown.Select(text).ToArray();

        // host.start begins a new run before the load, so the comparison checks the save round
        // trip.
        host.start();
        toGame();
        run("click load", "wait 1");
        Assert.True(get<NoiseAndScratches>("Main Camera").enabled && get<Blur>("Main Camera").enabled);
        Assert.Equal(saved, shown.Select(text));
        run("wait 30");
        Assert.False(get<NoiseAndScratches>("Main Camera").enabled || get<Blur>("Main Camera").enabled);
    }

    /// <summary>
    /// Only direct children of bsPanel are kept, matched by the parent's name.
    /// </summary>
    static GameObject[] onPanel() => Engine.liveObjects.Where(o => o.transform.parent?.name == "bsPanel").ToArray();
}
