/*
 * Checks the title scene's fade timing when scenes change and its account handling against the
 * cloud store. Stored records are read through records, which queries the my_app_data bucket by
 * CHARACTER_NAME and expects a HIGH_SCORE field.
 */
using System.Linq;
using KiiCorp.Cloud.Storage;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class title_tests : play
{
    [Fact]
    public void each_button_fades_out_loads_its_scene_and_back_fades_to_the_title()
    {
        run("wait 101");
        Assert.Equal(0, get<SpriteRenderer>("background_fade").color.a, 2);
        Assert.Equal(1, get<CanvasGroup>("Canvas").alpha, 2);

        foreach ((string button, string scene, string back) in new[] {
            ("option", "scene_option", "back"), ("credit", "scene_credit", "back"),
            ("ranking", "scene_ranking", "back"), ("start", "scene_game", "title") })
        {
            // The title holds for 299 waits behind a fully opaque fade and switches scene on the
            // 300th.
            run("click " + button, "wait 299");
            Assert.Equal("scene_title", host.scene);
            Assert.Equal(1, get<SpriteRenderer>("background_fade").color.a, 2);
            run("wait 1");
            Assert.Equal(scene, host.scene);
            run("wait 300", "click " + back, "wait 300");
            Assert.Equal("scene_title", host.scene);
        }
    }

    [Fact]
    public void names_sign_up_with_a_record_log_in_and_mistakes_show_a_fading_error()
    {
        Assert.Equal("user:guest", text("Label_user"));
        // Sign-up logs the new name in and creates a record with HIGH_SCORE 0. The 70 saved next
        // is read back after the later login.
        run("type InputFieldUserId alice", "type InputFieldPassWord secret", "click signup");
        Assert.Equal("user:alice", text("Label_user"));
        Assert.Equal(0, records("alice").Single().GetInt("HIGH_SCORE"));
        get<KiiManager_main>("KiiInitialize").SaveHighScoreData(70, 2);

        // A repeated sign-up shows an error that fades almost completely within 100 waits.
        run("click signup", "wait 1");
        Assert.Equal("registered name", text("errorCanvas"));
        run("wait 100");
        Assert.True(get<Text>("errorCanvas").color.a < 0.01f);

        run("type InputFieldUserId guest", "type InputFieldPassWord guest", "click login");
        Assert.Equal("user:guest", text("Label_user"));
        // A wrong password keeps the previous user logged in.
        run("type InputFieldUserId alice", "click login");
        Assert.Equal("Password is incorrect", text("errorCanvas"));
        Assert.Equal("user:guest", text("Label_user"));
        run("type InputFieldPassWord secret", "click login");
        Assert.Equal("user:alice", text("Label_user"));

        KiiManager_main cloud = get<KiiManager_main>("KiiInitialize");
        cloud.LoadHighScoreData();
        Assert.Equal(70, typeof(KiiManager_main).GetField("myHighScore", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(cloud));
        cloud.setUserID("bob");     // as a sign-up leaves it when the record's save fails
        cloud.SaveHighScoreData(40, 1);
        Assert.Equal(40, records("bob").Single().GetInt("HIGH_SCORE"));
        run("click option", "wait 300", "click back", "wait 300");
        Assert.Equal("user:alice", text("Label_user"));
    }

    [Fact]
    public void with_nobody_logged_in_and_guest_taken_the_title_logs_in_as_guest()
    {
        // With CurrentUser cleared, the title logs in as guest and leaves exactly one guest
        // record.
        typeof(KiiUser).GetProperty("CurrentUser").SetValue(null, null);
        run("click option", "wait 300", "click back", "wait 300");
        Assert.Equal("user:guest", text("Label_user"));
        Assert.Equal("guest", KiiUser.CurrentUser.Username);
        Assert.Single(records("guest"));
    }

    internal static KiiQueryResult<KiiObject> records(string name)
    {
        KiiQueryResult<KiiObject> found = null;
        // found is returned as the callback left it, so it is null if the callback has not run by
        // the time Query returns.
        Kii.Bucket("my_app_data").Query(new KiiQuery(KiiClause.Equals("CHARACTER_NAME", name)), (result, e) => found = result);
        return found;
    }
}
