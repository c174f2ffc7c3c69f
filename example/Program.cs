/*
 * Runs the game as a text session. It loads scene 0, which only takes effect inside a frame, then
 * reads one command per line until input ends or Application.Quit clears isPlaying. Click, type
 * and look act without advancing game time; only wait runs frames.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host's part: registers the scenes, starts at scene 0 and plays the game from the commands typed on standard input.
Scenes.Register();
Application.LoadLevel(0);
SceneManager.Frame();
const string commands = "Commands: click NAME, type NAME TEXT, wait SECONDS, look, quit";
Console.WriteLine(commands);
string line;
while (Application.isPlaying && (line = Console.ReadLine()) != null)
{
    // Splitting into at most three words keeps the spaces inside the typed text, so "type
    // PlayerName Ana Maria" fills the field with "Ana Maria".
    var words = line.Trim().Split(' ', 3);
    string name = words.Length > 1 ? words[1] : "";
    // A successful click falls through the later branches, so the last branch excludes click so
    // that it does not print the command list.
    if (words[0] == "click" && !SceneManager.Click(name)) Console.WriteLine(name + " is not there to click");
    else if (words[0] == "type")
    {
        var field = SceneManager.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy)?.GetComponent<InputField>();
        if (field == null) Console.WriteLine(name + " is not there to type in");
        else field.text = words.Length > 2 ? words[2] : "";
    }
    else if (words[0] == "wait" && float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        SceneManager.Wait(seconds);
    else if (words[0] == "look")
    {
        Console.WriteLine("Scene " + SceneManager.activeScene);
        foreach (var shown in SceneManager.objects.Where(o => o.activeInHierarchy))
        {
            string seen = shown.GetComponent<Text>()?.text ?? shown.GetComponent<InputField>()?.text
                ?? shown.GetComponent<Image>()?.sprite?.name ?? shown.GetComponent<Renderer>()?.material?.name;
            // A position is shown only for objects with no text, sprite or material that sit away
            // from the origin.
            if (seen == null && !shown.transform.position.Equals(default(Vector3))) seen = shown.transform.position.ToString();
            Console.WriteLine("  " + shown.name + (seen == null ? "" : ": " + seen));
        }
    }
    else if (words[0] == "quit") Application.Quit();
    else if (words[0] != "click") Console.WriteLine(commands);
}
