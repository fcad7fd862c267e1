using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>The host's part: starts the game, plays typed lines frame by frame and tells what is seen.</summary>
public static class Host
{
    /// <summary>A fresh world with the scenes registered and the first one (Menu) loaded.</summary>
    public static void Start()
    {
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    /// <summary>
    /// Plays one line: `[left|right] [jump] [dash] [attack] [N]`, `wait N` or `click OBJECT METHOD`.
    /// Returns false when the line is not understood.
    /// </summary>
    public static bool Play(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 3 && words[0] == "click")
        {
            GameObject target = Find(words[1]);
            if (target == null) return false;
            target.SendMessage(words[2]);
            Engine.Frame();
            return true;
        }
        int frames = 1;
        float direction = 0f;
        bool jump = false, dash = false, attack = false;
        foreach (string word in words)
        {
            if (word == "left") direction = -1f;
            else if (word == "right") direction = 1f;
            else if (word == "jump") jump = true;
            else if (word == "dash") dash = true;
            else if (word == "attack") attack = true;
            else if (word == "wait") direction = 0f;
            else if (!int.TryParse(word, out frames) || frames < 0) return false;
        }
        Input.horizontal = direction;
        for (int i = 0; i < frames && !Engine.quit; i++)
        {
            Input.jump = jump && i == 0;
            Input.leftShift = dash && i == 0;
            Input.mouse0 = attack && i == 0;
            Engine.Frame();
        }
        Input.horizontal = 0f;
        return true;
    }

    public static int IconsShown(PlayerStats stats) => stats.player_hp_ui_.cerebros.Count(icon => icon.activeInHierarchy);

    public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);

    /// <summary>The frame, the scene, each body, the player's state, the fade and the camera.</summary>
    public static string Status()
    {
        var text = new StringBuilder(FormattableString.Invariant($"frame {Time.frameCount} {SceneManager.GetActiveScene().name}\n"));
        foreach (var body in Engine.Objects.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
        {
            text.Append(FormattableString.Invariant($"  {body.name} {(Vector2)body.transform.position}"));
            if (body.GetComponent<PlayerStats>() is PlayerStats stats)
            {
                text.Append(FormattableString.Invariant($" v {body.velocity} hp {stats.current_hp_} icons {IconsShown(stats)}"));
                text.Append($" state {body.GetComponent<Animator>().stateName}");
                text.Append($" jumps {body.GetComponent<PlayerMove>().SaltosMaximos}");
                text.Append($" attack {(body.GetComponent<PlayerAttack>().playerCanAttack ? "on" : "off")}");
                text.Append($" dash {(body.GetComponent<DashPlayer>().DashActive ? "on" : "off")}");
                text.Append(FormattableString.Invariant($"\n  fade {body.GetComponentInChildren<Image>().color.a:0.00}"));
            }
            text.Append('\n');
        }
        if (Engine.Objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null) is Camera camera)
            text.Append(FormattableString.Invariant($"  camera {(Vector2)camera.transform.position}\n"));
        return text.ToString();
    }
}
