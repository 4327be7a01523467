// Does the engine's part: builds the scene, runs frames, hands on keys and contacts.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds one fixed scene in the stub engine and drives it from text commands; after each command
/// Screen gives a one-line dump of the player, health, sounds, texts and platforms.
/// </summary>
public class Play
{
    public GameObject player, hpline, manager;
    public Text score, message;

    public Play()
    {
        // Scene.roots is static, so clearing it keeps the objects of an earlier Play (one is made
        // per test) out of this scene.
        Scene.roots.Clear();
        // Fixed step of 1/64 s, so Command turns a duration into round(seconds * 64) frames.
        Time.deltaTime = 1 / 64f;
        player = Make("Player", typeof(Square), typeof(SpriteRenderer), typeof(Animator), typeof(AudioSource));
        hpline = Make("");
        // Screen reports hp as the number of these ten children that are still active.
        for (int i = 0; i < 10; i++) Make("").transform.parent = hpline.transform;
        score = (Text)Make("").AddComponent(typeof(Text));
        message = (Text)Make("").AddComponent(typeof(Text));
        var square = player.GetComponent<Square>();
        // Set only finds non-public instance fields; a misspelled or public field makes GetField
        // return null and SetValue throw.
        Set(square, "HPLINE", hpline);
        Set(square, "scoretext", score);
        Set(square, "lyt_text", message);
        var platform = Make("floor", typeof(floor), typeof(BoxCollider2D), typeof(AudioSource));
        // The heart is a child of the floor prefab, so each floor copy made from it gets its own
        // heart.
        Make("heart", typeof(heart), typeof(SpriteRenderer), typeof(CapsuleCollider2D)).transform.parent = platform.transform;
        GameObject[] prefabs = { platform, Make("sting", typeof(floor), typeof(BoxCollider2D), typeof(AudioSource)) };
        manager = Make("", typeof(floormanager));
        Set(manager.GetComponent<floormanager>(), "floorprefab", prefabs);
        // Positions are (i*5-12, i*5-14): i=0 gives (-12, -14) and i=5 gives (13, 11), alternating
        // floor and sting under the manager.
        for (int i = 0; i < 6; i++) UnityEngine.Object.Instantiate(prefabs[i % 2], manager.transform).transform.position = new Vector3(i * 5 - 12, i * 5 - 14, 0);
        // Only these roots and their children are seen by Find and the frame loop, so the two
        // prefabs never update and can't be hit. Upsting and border carry only colliders, as
        // targets for hit and enter.
        Scene.roots.AddRange(new[] { player, hpline, score.gameObject, message.gameObject, manager,
            Make("upsting", typeof(BoxCollider2D), typeof(AudioSource)), Make("border", typeof(BoxCollider2D)) });
        Scene.Start();
    }

    static GameObject Make(string tag, params Type[] kinds)
    {
        var made = new GameObject(tag);
        foreach (var kind in kinds) made.AddComponent(kind);
        return made;
    }

    static void Set(object script, string field, object value) => script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);

    /// <summary>
    /// Takes the first object with the tag whose first Collider2D is enabled; objects with no
    /// collider or a disabled one are never returned.
    /// </summary>
    public GameObject Find(string tag) => Scene.All().FirstOrDefault(g => g.tag == tag && g.GetComponent<Collider2D>() is { enabled: true });

    public void Command(string line)
    {
        var word = line.Split();
        // The second word is looked up even when it is a duration; only hit and enter use the
        // result.
        var other = Find(word[1]);
        if (word[0] is "hit" or "enter" && other == null) Console.WriteLine($"nothing tagged {word[1]} to touch");
        else if (word[0] == "hit")
        {
            var normal = word.Length > 3 ? new Vector2(float.Parse(word[2]), float.Parse(word[3])) : new(0, 1);
            player.SendMessage("OnCollisionEnter2D", new Collision2D(other, new[] { new ContactPoint2D(normal) }));
            // The other side gets the opposite normal, so "hit floor 1 0" gives the player (1, 0)
            // and the floor (-1, 0).
            other.SendMessage("OnCollisionEnter2D", new Collision2D(player, new[] { new ContactPoint2D(new(-normal.x, -normal.y)) }));
        }
        else if (word[0] == "enter") player.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());
        else
        {
            // Clearing first means one key at most is held per command, and wait holds none; an
            // unknown key name makes Enum.Parse throw.
            Input.held.Clear();
            if (word[0] != "wait") Input.held.Add(Enum.Parse<KeyCode>(word[0]));
            // 0.25 s gives 16 frames, and 0.01 s gives round(0.64) = 1 frame.
            for (int frame = 0; frame < Math.Round(float.Parse(word[1]) / Time.deltaTime); frame++) Scene.Frame();
        }
    }

    public string Screen()
    {
        var animator = player.GetComponent<Animator>();
        // Each bool prints as a "[name, value]" pair, and hurt counts every trigger ever set.
        return $"x {player.transform.position.x} flipX {player.GetComponent<SpriteRenderer>().flipX} {string.Join(" ", animator.bools)} hurt {animator.triggers.Count}"
            + $" hp {hpline.transform.children.Count(t => t.gameObject.activeSelf)} sounds {AudioSource.played} score {score.text} message {message.text}"
            + $" | {string.Join(" ", manager.transform.children.Select(t => $"{t.gameObject.tag}@{t.position.x},{t.position.y:0.##}"))}";
    }

    public static void Main()
    {
        var play = new Play();
        // The loop's step prints Screen after each command, until standard input ends.
        for (string line; (line = Console.ReadLine()) != null; Console.WriteLine(play.Screen())) play.Command(line);
    }
}
