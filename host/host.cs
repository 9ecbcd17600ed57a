// The host: plays the Unity engine's part for the scripts in src/ on the stand-in in stubs/Unity.
// It builds the scenes (scenes.cs), runs the frames and takes typed commands, one a line.
using System;
using System.Globalization;
using KiiCorp.Cloud.Storage;
using UnityEngine;
using UnityEngine.UI;

public static class host
{
    /// <summary>
    /// Name of the scene last built; load sets it and show prints it first.
    /// </summary>
    public static string scene;

    /// <summary>
    /// Reads commands until standard input ends, when ReadLine gives null. Prefs are saved only
    /// after that, so the next run reads them from their file.
    /// </summary>
    static void Main()
    {
        start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            command(line);
        }
        // Unity writes PlayerPrefs out on quitting.
        PlayerPrefs.Save();
    }

    // A new run: a fresh engine, PlayerPrefs read from their file, an empty cloud, the kept
    // objects, then scene_title.
    public static void start()
    {
        // Fixes '.' as the decimal sign for any machine locale. This holds for "slide" values
        // parsed here and for the numbers show prints.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        Kii.Reset();
        // Loads that scripts ask for through SceneManager.LoadScene come back to load, so they
        // print and build just as the first scene does.
        Engine.sceneLoader = load;
        // The kept objects are made before the title scene so they already exist once its objects
        // are built.
        scenes.kept();
        load("scene_title");
        Engine.StartPending();
    }

    static void load(string name)
    {
        scene = name;
        Console.WriteLine("scene " + name);
        scenes.build(name);
    }

    public static void command(string line)
    {
        // Splits into at most three words. For "type InputFieldUserId my name", verb is "type",
        // name is "InputFieldUserId" and rest is "my name", with its inner space kept.
        string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string verb = words.Length > 0 ? words[0] : "";
        string name = words.Length > 1 ? words[1] : "";
        string rest = words.Length > 2 ? words[2] : "";
        switch (verb)
        {
            // "wait 30" steps 30 frames and a count of 0 or less steps none. A count that is not a
            // number fails the guard and falls to default, which prints "?".
            case "wait" when int.TryParse(name, out int frames):
                for (int i = 0; i < frames; i++) Engine.Step();
                break;
            case "click":
                // When no such button exists, find prints a notice and gives null, so the click is
                // skipped.
                find<Button>(name)?.onClick.Invoke();
                break;
            case "type":
                if (find<InputField>(name) is InputField field)
                {
                    field.text = rest;
                    // The handlers bound in scenes.cs listen on onValueChanged, so firing it after
                    // setting the text lets them read the new value.
                    field.onValueChanged.Invoke(rest);
                }
                break;
            // "slide bgmSlider 0.5": the slider's name comes second and the value third.
            case "slide" when float.TryParse(rest, out float value):
                if (find<Slider>(name) is Slider slider)
                {
                    slider.value = value;
                    slider.onValueChanged.Invoke(value);
                }
                break;
            // "mouse 960 540" sets a screen position, with x in the second word and y in the
            // third. The stub camera maps that point to the world's origin.
            case "mouse" when float.TryParse(name, out float x) && float.TryParse(rest, out float y):
                Input.mousePosition = new Vector3(x, y, 0);
                break;
            // The key stays held until a matching "release" command.
            case "press" when name != "":
                Input.Press(name);
                break;
            case "release" when name != "":
                Input.Release(name);
                break;
            case "show":
                show();
                break;
            // A blank line does nothing.
            case "":
                break;
            default:
                Console.WriteLine("? " + line);
                break;
        }
    }

    static T find<T>(string name)
    {
        // Gives the type's default, null for these component classes, when either the object or
        // its component is missing.
        T found = GameObject.Find(name) is GameObject obj ? obj.GetComponent<T>() : default;
        if (found == null)
        {
            Console.WriteLine("no " + typeof(T).Name + " " + name + " here");
        }
        return found;
    }

    // The scene's name, then each live object's name and position, with what it shows.
    static void show()
    {
        Console.WriteLine(scene);
        foreach (GameObject obj in Engine.liveObjects)
        {
            Vector3 p = obj.transform.position;
            string shown = "";
            // A label counts as shown only when it is non-empty and its alpha is at least 0.01, so
            // faded-out text is left out. Newlines become '|' to keep each object on one line.
            if (obj.GetComponent<Text>() is Text text && text.text != "" && text.color.a >= 0.01f)
            {
                shown = " \"" + text.text.Replace("\n", "|") + "\"";
            }
            else if (obj.GetComponent<InputField>() is InputField field)
            {
                shown = " [" + field.text + "]";
            }
            else if (obj.GetComponent<Slider>() is Slider slider)
            {
                shown = " = " + slider.value;
            }
            // Positions are rounded to whole units, for example "  playing (-860, 400)".
            Console.WriteLine($"  {obj.name} ({p.x:0}, {p.y:0}){shown}");
        }
    }
}
