// The host's five scenes, built in code as the engine would load them from scene files: the
// objects and names the scripts look up, the prefabs with their fields linked, and every button,
// input field and slider bound to its handler. Sprites and sounds are blank placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Scripts find the objects by name, so each name used here has to match the name a script looks
/// up.
/// </summary>
public static class scenes
{
    /// <summary>
    /// For an unknown name, nothing is built; load still prints the name and sets scene.
    /// </summary>
    public static void build(string name)
    {
        switch (name)
        {
            case "scene_title": title(); break;
            case "scene_option": option(); break;
            case "scene_credit": credit(); break;
            case "scene_ranking": ranking(); break;
            case "scene_game": game(); break;
        }
    }

    // Made once at the start and kept across scenes.
    public static void kept()
    {
        GameObject audio = new GameObject("audioManager");
        // Order matters: audioControl.Start takes the first AudioSource for the looping BGM and
        // the second for sound effects.
        audio.AddComponent<AudioSource>().clip = new AudioClip { name = "bgm" };
        audio.AddComponent<AudioSource>();
        // Fourteen clips named se0 to se13, indexed 0 to 13 by sePlay; any higher number is out of
        // the array.
        audio.AddComponent<audioControl>().seClips = Enumerable.Range(0, 14).Select(i => new AudioClip { name = "se" + i }).ToArray();
        // Kept with DontDestroyOnLoad so it outlives every later scene change.
        UnityEngine.Object.DontDestroyOnLoad(audio);

        GameObject kii = new GameObject("KiiInitialize");
        kii.AddComponent<KiiManager_main>();
        UnityEngine.Object.DontDestroyOnLoad(kii);
    }

    static void title()
    {
        GameObject canvas = common<fadeInOut_sceneTitle>();
        // Each button gets its own my_button, and the selector picks which of its methods becomes
        // the click listener.
        myButton("start", b => b.OnClick_Start, 0, 100, canvas);
        myButton("option", b => b.OnClick_Option, 0, 0, canvas);
        myButton("credit", b => b.OnClick_Credit, 0, -100, canvas);
        myButton("ranking", b => b.OnClick_Ranking, 0, -200, canvas);

        // A root object with no parent; its errorLabelScript writes to the Text on the same
        // object.
        GameObject error = obj("errorCanvas", 600, -450, null);
        error.AddComponent<CanvasGroup>();
        error.AddComponent<errorLabelScript>().Qtext = error.AddComponent<Text>();

        GameObject panel = obj("loginPanel", 600, -250, canvas);
        KiiManager_NonBlocking login = panel.AddComponent<KiiManager_NonBlocking>();
        label("Label_user", "user:", 0, 120, panel);
        // Both listeners ignore the value passed in. The value-changed event is still what makes
        // login refresh the user ID and password.
        obj("InputFieldUserId", 0, 60, panel).AddComponent<InputField>().onValueChanged.AddListener(_ => login.SetInputValues_userID());
        obj("InputFieldPassWord", 0, 0, panel).AddComponent<InputField>().onValueChanged.AddListener(_ => login.SetInputValues_passWord());
        // Plain buttons bind straight to a method on the login component, with no my_button.
        button("signup", login.Signup, -100, -60, panel);
        button("login", login.Login, 100, -60, panel);
    }

    static void option()
    {
        GameObject canvas = common<fadeInOut_sceneOption>();
        option settings = obj("option", 0, 0, canvas).AddComponent<option>();
        // As with the login fields, the slider's value is dropped and only the call to setBGM or
        // setSE is made.
        obj("bgmSlider", 0, 200, canvas).AddComponent<Slider>().onValueChanged.AddListener(_ => settings.setBGM());
        obj("seSlider", 0, 100, canvas).AddComponent<Slider>().onValueChanged.AddListener(_ => settings.setSE());
        myButton("saveDataClear", b => b.OnClick_SaveDataClear, 0, -100, canvas);
        myButton("rankingClear", b => b.OnClick_RankingClear, 0, -200, canvas);
        myButton("back", b => b.OnClick_BackToTitle, 0, -400, canvas);
    }

    static void credit()
    {
        GameObject canvas = common<fadeInOut_sceneCredit>();
        // The loop makes credit1 to credit5 and places them from y 300 down by 100 each, so
        // credit5 sits at -100.
        Func<my_button, UnityAction>[] links = { b => b.Credit1, b => b.Credit2, b => b.Credit3, b => b.Credit4, b => b.Credit5 };
        for (int i = 0; i < links.Length; i++)
        {
            myButton("credit" + (i + 1), links[i], 0, 300 - i * 100, canvas);
        }
        myButton("back", b => b.OnClick_BackToTitle_Credit, 0, -400, canvas);
    }

    static void ranking()
    {
        GameObject canvas = common<fadeInOut_sceneRanking>();
        // Both labels start empty.
        label("Label_username", "", -200, 0, canvas);
        label("Label_score", "", 200, 0, canvas);
        obj("ranking", 0, 0, canvas).AddComponent<ranking>();
        myButton("back", b => b.OnClick_BackToTitle_Ranking, 0, -480, canvas);
    }

    static void game()
    {
        GameObject canvas = common<fadeInOut_sceneGame>();
        // Camera.main in the stub takes the first object with a Camera, and
        // bullet_flight.clickedPoint depends on it. Both image effects start disabled.
        GameObject camera = obj("Main Camera", 0, 0, null);
        camera.AddComponent<Camera>();
        camera.AddComponent<NoiseAndScratches>().enabled = false;
        camera.AddComponent<Blur>().enabled = false;

        // prefabs
        GameObject breakEffect = effect("effect_break"), breakingEffect = effect("effect_breaking");
        GameObject explosionEffect = effect("effect_explosion"), littleEffect = effect("effect_break_little");

        // The enemy prefab sits at y 600 with a collider of radius 64.
        GameObject enemyPrefab = prefab("enemy", 0, 600, 64);
        enemyPrefab.AddComponent<SpriteRenderer>();
        enemy enemyScript = enemyPrefab.AddComponent<enemy>();
        enemyScript.effect_obj_break = breakEffect;
        enemyScript.effect_obj_breaking = breakingEffect;

        GameObject normal = prefab("bullet_normal", 0, 0, 16);
        normal.AddComponent<bullet_normal_child>().effect_obj_explosion = explosionEffect;

        GameObject shockWave = prefab("shockWave", 0, 0, 128);
        shockWave.AddComponent<SpriteRenderer>();
        shockWave.AddComponent<shockWave_play>().effect_obj_break_little = littleEffect;

        GameObject remainArea = prefab("remain_area", 0, 0, 64);
        remainArea.tag = "Tag_remain_area";
        remainArea.AddComponent<ParticleSystem>().main.duration = 1;
        remainArea.AddComponent<remain_area>().effect_obj_break_little = littleEffect;

        // A radius of 0 gives the laser no circle collider, and the same holds for the avatar,
        // explosion and line shells.
        GameObject laser = prefab("laser", 0, 0, 0);
        laser.tag = "Tag_laser";
        laser.AddComponent<LineRenderer>();
        laser.AddComponent<laser_play>().effect_obj_break_little = littleEffect;

        GameObject remain = prefab("bullet_remain", 0, 0, 16);
        bullet_remain remainScript = remain.AddComponent<bullet_remain>();
        remainScript.remain_play_obj = remainArea;
        remainScript.effect_obj_explosion = explosionEffect;

        GameObject avatar = prefab("bullet_avatar", 0, 0, 0);
        avatar.tag = "Tag_avatar";
        // Prefabs chain: the avatar clones the normal bullet, the explosion shell the shock wave,
        // the line shell the laser and the remain shell the remain area.
        avatar.AddComponent<bullet_avatar>().bullet_normal_obj = normal;
        GameObject explosion = prefab("bullet_explosion", 0, 0, 0);
        explosion.AddComponent<bullet_explosion>().shockWave_obj = shockWave;
        GameObject line = prefab("bullet_line", 0, 0, 0);
        line.AddComponent<bullet_line>().laser_obj = laser;

        // the base and its labels
        GameObject player = obj("player", 0, -460, null);
        player_control control = player.AddComponent<player_control>();
        control.bullet_normal_obj = normal;
        control.bullet_explosion_obj = explosion;
        control.bullet_line_obj = line;
        control.bullet_remain_obj = remain;
        control.bullet_avatar_obj = avatar;
        obj("player_left", -80, 0, player);
        obj("player_right", 80, 0, player);
        label("bulletType", "Normal", -860, -440, canvas);
        label("bulletCount", "∞", -860, -490, canvas);
        label("durabilityLabel", "1000", 0, -520, canvas);

        // Scripts find this object by the name "bullet_status", as bullet_avatar and
        // bullet_explosion do.
        bullet_status_Manager status = obj("bullet_status", 0, 0, null).AddComponent<bullet_status_Manager>();
        // label returns its object, so bp_Manager sits on the very Text it rewrites each frame.
        label("BPManager", "0", 860, 400, canvas).AddComponent<bp_Manager>();
        label("score", "0", 860, 500, canvas).AddComponent<calc_score>();
        label("bonusTime", "0 bonus", 860, 450, canvas);
        obj("EventSystem", 0, 0, null).AddComponent<enemy_generator>().enemy_prefab = enemyPrefab;
        label("waveLabel", "Lv.0", -860, 500, canvas);

        // myButton returns the button's object, so the "×1" label becomes its child named "Text".
        label("Text", "×1", 0, 0, myButton("playing", b => b.OnClick_Playing, -860, 400, canvas));
        myButton("upgrade", b => b.OnClick_upGrade, -860, 300, canvas);
        button("repair", control.addHP, -860, 200, canvas);
        myButton("save", b => b.OnClick_Save, -860, 100, canvas);
        myButton("load", b => b.OnClick_Load, -860, 0, canvas);

        // the upgrade panel: a row per weapon, its level label, then a label and a button per stat
        GameObject panel = obj("bsPanel", 0, 1200, canvas);
        (string weapon, string[] stats, int[] costs)[] rows =
        {
            ("Player", new[] { "power", "durability", "repair" }, new[] { 10, 10, 10 }),
            ("Normal", new[] { "power" }, new[] { 10 }),
            ("Explosion", new[] { "power", "bullet", "times" }, new[] { 200, 200, 100 }),
            ("Line", new[] { "power", "bullet", "lifespan" }, new[] { 30, 30, 30 }),
            ("Remain", new[] { "power", "bullet", "lifespan" }, new[] { 40, 40, 40 }),
            ("Avatar", new[] { "bullet", "lifespan", "interval" }, new[] { 50, 50, 50 }),
        };
        // Row r sits at y 250 - r*100, from Player at 250 down to Avatar at -250.
        for (int r = 0; r < rows.Length; r++)
        {
            (string weapon, string[] stats, int[] costs) = rows[r];
            label(weapon + "Lv", weapon + " Lv.0", -700, 250 - r * 100, panel);
            for (int s = 0; s < stats.Length; s++)
            {
                // For example, "Explosion" and "times" give "explosion_LvUp_times".
                string method = weapon.ToLower() + "_LvUp_" + stats[s];
                // That example gives a label "ExplosionLv-timesLv" reading "-times Lv.0 :BP100" at
                // x -400 + s*400, with its button 200 units to the right.
                label(weapon + "Lv-" + stats[s] + "Lv", "-" + stats[s] + " Lv.0 :BP" + costs[s], -400 + s * 400, 250 - r * 100, panel);
                // Binds the named public instance method of bullet_status_Manager. If no
                // parameterless void method has that name, CreateDelegate throws while the scene
                // is being built.
                button(method, (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), status, method), -200 + s * 400, 250 - r * 100, panel);
            }
        }

        // Placed at y -1000, below the view.
        GameObject gameOver = obj("gameOverPanel", 0, -1000, canvas);
        label("gameOver_ScoreLabel", "", 0, 200, gameOver);
        label("gameOver_Ranking", "", 0, 50, gameOver);
        myButton("restart", b => b.OnClick_ReStart, -200, -200, gameOver);
        myButton("title", b => b.OnClick_GoToTitle, 0, -200, gameOver);
        myButton("tweet", b => b.Tweet, 200, -200, gameOver);
    }

    // background_fade with the scene's fade script, and the Canvas the UI sits on.
    static GameObject common<T>() where T : MonoBehaviour, new()
    {
        GameObject fade = obj("background_fade", 0, 0, null);
        fade.AddComponent<SpriteRenderer>();
        fade.AddComponent<T>();
        GameObject canvas = obj("Canvas", 0, 0, null);
        canvas.AddComponent<CanvasGroup>();
        return canvas;
    }

    static GameObject obj(string name, float x, float y, GameObject parent)
    {
        GameObject o = new GameObject(name);
        // A null parent leaves the object at the root. The position is set after parenting, so it
        // is local to the parent.
        o.transform.parent = parent?.transform;
        o.transform.localPosition = new Vector3(x, y, 0);
        return o;
    }

    static GameObject label(string name, string text, float x, float y, GameObject parent)
    {
        GameObject o = obj(name, x, y, parent);
        o.AddComponent<Text>().text = text;
        return o;
    }

    static GameObject button(string name, UnityAction onClick, float x, float y, GameObject parent)
    {
        GameObject o = obj(name, x, y, parent);
        o.AddComponent<Button>().onClick.AddListener(onClick);
        return o;
    }

    static GameObject myButton(string name, Func<my_button, UnityAction> handler, float x, float y, GameObject parent)
    {
        GameObject o = obj(name, x, y, parent);
        // The my_button sits on the button's own object and the selector picks which of its
        // methods listens.
        o.AddComponent<Button>().onClick.AddListener(handler(o.AddComponent<my_button>()));
        return o;
    }

    // A prefab to clone, with a circle collider of the given radius (none for 0).
    static GameObject prefab(string name, float x, float y, float radius)
    {
        GameObject o = obj(name, x, y, null);
        Engine.MakePrefab(o);
        if (radius > 0)
        {
            o.AddComponent<CircleCollider2D>().radius = radius;
        }
        return o;
    }

    static GameObject effect(string name)
    {
        GameObject o = prefab(name, 0, 0, 0);
        // Each effect is a collider-less prefab with a one-second particle system and the effect
        // script.
        o.AddComponent<ParticleSystem>().main.duration = 1;
        o.AddComponent<effect>();
        return o;
    }
}
