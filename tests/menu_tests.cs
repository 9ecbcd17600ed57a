/*
 * Menu tests drive the host from its title scene. Each opens a screen by a click and runs 300
 * frames, five seconds at the stub's 60 a second, before using that screen. They then check the
 * audio sources, PlayerPrefs keys, lines the host printed, or label text.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class menu_tests : play
{
    [Fact]
    public void option_sliders_set_the_music_and_effect_volumes()
    {
        run("click option", "wait 300", "slide bgmSlider 0.25", "slide seSlider 0.5");
        AudioSource[] sources = GameObject.Find("audioManager").GetComponents<AudioSource>();
        // The order of the sources on audioManager matters: the first is checked as the looping
        // music and the second as effects.
        Assert.Equal(0.25f, sources[0].volume);
        Assert.True(sources[0].loop);
        Assert.Equal(0.5f, sources[1].volume);
    }

    [Fact]
    public void save_data_clear_keeps_the_local_high_scores_and_ranking_clear_zeroes_them()
    {
        localTopThree(300, 200, 100);
        PlayerPrefs.SetInt("waveLv", 4);
        run("click option", "wait 300", "click saveDataClear");
        // The default of -1 comes back only for a missing key, so this checks that the key is gone
        // rather than set to zero.
        Assert.Equal(-1, PlayerPrefs.GetInt("waveLv", -1));
        Assert.Equal(new[] { 300, 200, 100 }, highScores());
        run("click rankingClear");
        Assert.Equal(new[] { 0, 0, 0 }, highScores());
    }

    [Fact]
    public void credit_buttons_open_their_five_addresses()
    {
        string opened = run("click credit", "wait 300", "click credit1", "click credit2", "click credit3", "click credit4", "click credit5");
        // Only printed lines starting with open are kept, with a trailing slash or carriage return
        // trimmed, so the five must appear in button order.
        Assert.Equal(Enumerable.Range(1, 5).Select(i => "open http://sound-credit" + i + ".example"),
            opened.Split('\n').Where(l => l.StartsWith("open")).Select(l => l.TrimEnd('/', '\r')));
    }

    [Fact]
    public void ranking_lists_high_scores_highest_first_padded_to_a_hundred_rows()
    {
        KiiManager_main cloud = get<KiiManager_main>("KiiInitialize");
        run("type InputFieldUserId bob", "type InputFieldPassWord pw", "click signup");
        cloud.SaveHighScoreData(500, 5);
        cloud.SaveHighScoreData(300, 3);
        // Carol's sign-up reuses the password still typed in its field.
        run("type InputFieldUserId carol", "click signup");
        cloud.SaveHighScoreData(900, 9);

        run("click ranking", "wait 300");
        string dashes = string.Concat(Enumerable.Repeat("-----\n", 97));
        // Bob's second, lower save adds no row, so he shows 500 only. Carol, bob and guest make
        // three rows, and 97 dash rows bring the total to a hundred.
        Assert.Equal("\ncarol\nbob\nguest\n" + dashes + "\n", text("Label_username"));
        Assert.Equal("\n900\n500\n0\n" + dashes + "\n", text("Label_score"));
    }

    /// <summary>
    /// Reads HighScore1 to HighScore3, where -1 marks a key that is missing.
    /// </summary>
    static int[] highScores() => new[] { 1, 2, 3 }.Select(i => PlayerPrefs.GetInt("HighScore" + i, -1)).ToArray();
}
