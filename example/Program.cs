// The host's part: makes the two scenes and plays a game, printing what the screen would show.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// The index is the build index: 0 builds the menu and 1 the round, each run by Engine.Frame
    /// after it has cleared all objects.
    /// </summary>
    public static readonly Action[] Scenes = { Menu, Round };

    public static void Main()
    {
        Engine.Scenes = Scenes;
        SceneManager.LoadScene(0);
        // A load happens only at the end of a frame, so two frames are needed: one builds the
        // scene, the next sends Awake, Start and Update to it.
        Play(2);
        Console.WriteLine(Find<Text>().text);
        Drag(Find<BallControler>().transform, new Vector3(0, 2));
        GameManager.Instance.Play();
        Play(2);
        // Loading either scene drops the menu's GameManager, so this runs while the round is on
        // and stops once the menu is back.
        for (int frame = 1; Find<GameManager>() == null; frame++)
        {
            if (frame % 50 == 0)
            {
                // 50 frames of 0.02 s make one second.
                Console.WriteLine($"{frame / 50,3} s  {Find<Text>().text}  damage {Find<Slider>().value:F2}");
            }
            if (frame == 150)
            {
                Drag(Find<PlatformControler>().transform, new Vector3(4, 0));
            }
            Engine.Frame();
        }
        Play(1);
        Console.WriteLine(Find<Text>().text);
        GameManager.Instance.Exit();
        Console.WriteLine("Exit: quit " + Engine.Quit);
    }

    public static void Play(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// First active object, in creation order, with a T; the inactive platform template is skipped,
    /// so in a round it finds a spawned copy, or null.
    /// </summary>
    public static T Find<T>() => Engine.Objects.Where(o => o.activeSelf).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

    // Returns where the object was while held.
    public static Vector3 Drag(Transform dragged, Vector3 to)
    {
        // Pressing on the object's centre lets Engine grab it; three frames then send OnMouseDown,
        // OnMouseDrag at to, and OnMouseUp.
        Input.mousePosition = dragged.position;
        Engine.MouseHeld = true;
        Play(1);
        Input.mousePosition = to;
        Play(1);
        var held = dragged.position;
        Engine.MouseHeld = false;
        Play(1);
        Console.WriteLine($"{dragged.gameObject.name} dragged to {held}, released at {dragged.position}");
        return held;
    }

    // With a collider unless trigger is null.
    static GameObject Make(string name, float x, bool? trigger = null, float y = 0, string tag = "Untagged")
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.position = new Vector3(x, y);
        if (trigger != null)
        {
            // Radius 0.5, so two of these touch when their centres are at most 1 apart.
            made.AddComponent<Collider2D>().isTrigger = trigger.Value;
        }
        return made;
    }

    static void Menu()
    {
        var menu = Make("Menu", 0);
        // Engine.Set writes fields public or private, as the Inspector would.
        Engine.Set(menu.AddComponent<GameManager>(), "hightScoreText", menu.AddComponent<Text>());
        var trigger = Make("Post", -3, true).transform;
        var wall = Make("Post", 3, false).transform;
        Make("Next", 3).transform.parent = trigger;
        Make("Next", -3).transform.parent = wall;
        // The ball touches the wall at x 2 and the trigger post at x -2.
        var ball = Make("Ball", 0, false).AddComponent<BallControler>();
        Engine.Set(ball, "point", wall);
        Engine.Set(ball, "speed", 0.05f);
    }

    static void Round()
    {
        var canvas = Make("Canvas", 0);
        var level = canvas.AddComponent<Levelmanager>();
        Engine.Set(level, "text", canvas.AddComponent<Text>());
        Engine.Set(level, "slider", canvas.AddComponent<Slider>());
        var turner = Make("Turner", 4, true, 0, "PointTurner");
        turner.AddComponent<PointTurning>().Childrens = new List<Transform> { Make("Exit", 4, true, 3, "PointExit").transform, Make("Hamper", 4, true, -3, "Hamper").transform };
        var platform = Make("Platform", 0, false);
        platform.AddComponent<PlatformControler>();
        // Inactive, it gets no messages or collisions; its active copies move.
        platform.SetActive(false);
        var spawner = Make("Spawner", 0).AddComponent<SpawnerControler>();
        Engine.Set(spawner, "startingPoint", turner.transform);
        Engine.Set(spawner, "platform", new List<GameObject> { platform });
        Engine.Set(spawner, "spawnTime", 2f);
    }
}
