/*
 * Runs the game from standard input: it registers the scenes, boots scene 0, prints the navmesh
 * source count and the events of booting, then handles commands until input ends or the engine
 * quits. A hold drives frames through Hold and then prints Status, which reads GameScene's static
 * fields and appends the events gathered since the last report through Events.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

/// <summary>
/// The host: loads scene 0, then reads one command a line and prints what the screen shows.
///   SECONDS [Name=value ...]  holds those axes and buttons (the rest released) for that long
///   type CHARS                types into a digit field and a phone number field
///   click A B                 sets the two dropdowns and clicks the DropdownSample button
/// </summary>
public static class Program
{
    static void Main()
    {
        GameScene.Register();
        // Register runs first, so the scene builders are in Engine.scenes when Boot(0) is called.
        Engine.Boot(0);
        var sources = new List<NavMeshBuildSource>();
        NavMeshSourceTag.Collect(ref sources);
        Console.WriteLine($"navmesh sources: {sources.Count}");
        Console.WriteLine(Events());

        // The validators are handed the text and caret by ref, so the strings and positions below
        // carry over from one type command to the next.
        TMP_InputValidator digitValidator = new TMP_DigitValidator(), phoneValidator = new TMP_PhoneNumberValidator();
        string digits = "", phone = "";
        int digitPos = 0, phonePos = 0;
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "type")
            {
                // Takes everything after the first "type", which is the command word itself; each
                // character goes through both validators in turn, so "type 12a" feeds '1', '2' and
                // 'a' to each.
                foreach (char ch in line.Substring(line.IndexOf("type") + 4).Trim())
                {
                    digitValidator.Validate(ref digits, ref digitPos, ch);
                    phoneValidator.Validate(ref phone, ref phonePos, ch);
                }
                Console.WriteLine($"digits \"{digits}\"  phone \"{phone}\"");
            }
            else if (words[0] == "click" && words.Length == 3)
            {
                // int.Parse throws on a word that is not an integer, which ends the program.
                GameScene.dropdownWithoutPlaceholder.value = int.Parse(words[1]);
                GameScene.dropdownWithPlaceholder.value = int.Parse(words[2]);
                GameScene.dropdownSample.OnButtonClick();
                Console.WriteLine(GameScene.dropdownText.text.Replace("\n", " "));
            }
            else if (float.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                Hold(seconds, words.Skip(1).ToArray());
                Console.WriteLine(Status());
            }
            else Console.WriteLine("? SECONDS [Name=value ...] | type CHARS | click A B");
        }
        // Printed only when the engine quit; reaching the end of input exits silently.
        if (Engine.quit) Console.WriteLine("quit");
    }

    /// <summary>Holds the given "Name=value" axes and buttons, all others released, for that long, 50 frames a second.</summary>
    public static void Hold(float seconds, params string[] held)
    {
        Input.Release();
        foreach (var h in held.Select(w => w.Split('=')))
            Input.Set(h[0], h.Length > 1 ? float.Parse(h[1], CultureInfo.InvariantCulture) : 1);
        // At the 50 frames a second the summary gives, 1.5 seconds runs 75 frames. Math.Round
        // rounds halves to even, so 0.01 seconds runs none. The loop stops early once the engine
        // quits.
        for (int i = 0; i < Math.Round(seconds / Time.deltaTime) && !Engine.quit; i++) Engine.Frame();
    }

    /// <summary>What the screen shows now, and the events since the last status.</summary>
    static string Status()
    {
        var p = GameScene.player.transform;
        // "(red)" marks any colour whose green channel is below 1, such as Color.red.
        var shown = GameScene.texts.Where(t => t.enabled && t.gameObject.activeInHierarchy && t.text != "")
            .Select(t => $"{t.gameObject.name} \"{t.text}\"" + (t.color.g < 1 ? " (red)" : ""));
        var seen = GameObject.FindGameObjectsWithTag("Enemy").Concat(GameObject.FindGameObjectsWithTag("EnemyGun"))
            .Append(GameObject.Find("SimpleEnemyGun")).Select(g => $"{g.name} {g.transform.position}")
            .Prepend($"crosshair facing {p.Find("Crosshair").forward}")
            .Concat(new[] { "Statue", "Sign" }.Select(n => $"{n} facing {GameObject.Find(n).transform.forward}"));
        // The seen list is argument 18 but prints on the third line, before the effects.
        return string.Format(CultureInfo.InvariantCulture,
            "t {0:0.00}  scene {1}  player {2} facing {3}  controls {4}  deaths {5}\n" +
            "shown: {6}\n" +
            "seen: {18}\n" +
            "effects: shake {7:0.##}  aberration {8:0.00}  reload {9:0.00}  music {10:0.00}/{11:0.00}/{12:0.00}  car x {13:0.0}  home light {14}  camera {15}  cursor {16}\n{17}",
            Time.time, SceneManager.GetActiveScene().buildIndex, p.position, p.forward,
            GameScene.player.GetComponent<PlayerControls>().enabled ? "on" : "off", GameScene.gameManager._deathNumbers,
            string.Join(" | ", shown), GameScene.shake.m_AmplitudeGain, GameScene.aberration.intensity.value,
            GameScene.reloadMaterial.color.a, GameScene.mainMusic.pitch, GameScene.mainMusic2.pitch, GameScene.homeMusic.pitch,
            GameScene.car.position.x, GameScene.homeLight.color, GameScene.camera.position, Cursor.visible ? "shown" : "hidden", Events(),
            string.Join("  ", seen));
    }

    static string Events()
    {
        // Equal notes are merged in order of first appearance, with a count when repeated (e.g.
        // "spawn Bullet(Clone) x3"). Clearing them makes each report show only new events.
        var events = string.Join(", ", Engine.notes.GroupBy(n => n).Select(g => g.Count() > 1 ? $"{g.Key} x{g.Count()}" : g.Key));
        Engine.notes.Clear();
        return "events: " + events;
    }
}
