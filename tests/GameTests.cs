/*
 * Drives the registered scenes frame by frame and checks what they show and log. Each test gets a
 * fresh instance whose constructor sends the console into a buffer and loads scene 0. Heard drains
 * that buffer, and Played picks out the "X plays Y" lines, so sounds are checked as log text.
 * Enter, ReachHarmony and ReachRythm chain the minigames so that a later test starts where an
 * earlier one ends. The SceneManager and the console are static and shared, which is why parallel
 * test runs are turned off.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game as the example does: the scenes that example/ registers, scene 0 first, clicks by name and game time in frames.
public class GameTests : IDisposable
{
    /// <summary>
    /// Collects everything the scripts and the scene manager print. Heard clears it, so each read
    /// sees only what came after the previous read.
    /// </summary>
    readonly StringWriter output = new StringWriter();
    /// <summary>
    /// The real console, put back in Dispose so that output from later code is not lost in this
    /// buffer.
    /// </summary>
    readonly TextWriter console = Console.Out;

    public GameTests()
    {
        Console.SetOut(output);
        Scenes.Register();
        Application.LoadLevel(0);
        // LoadLevel only records the scene to load, and this frame actually builds scene 0 before
        // the test clicks anything.
        SceneManager.Frame();
    }

    public void Dispose() => Console.SetOut(console);

    [Fact]
    public void WelcomeTakesTheTypedNameThroughLoadingToTheMelody()
    {
        Click("StartButton");
        Assert.True(Shown("StartPanel"));
        Assert.False(Shown("StartButton"));
        Find("PlayerName").GetComponent<InputField>().text = "Ana";
        Click("LetsGo");
        // Loads waits 0.1 s (5 frames) and expects the game to pass through scene 1 on its way to
        // scene 2.
        Loads(2);
        Assert.Equal("Ana", Label("PlayerName"));
    }

    [Fact]
    public void MelodyAnsweredRightEndsInItsConstellationAndTheHarmony()
    {
        Enter();
        PlayMelody("LupusPath", "LupusStar", 10, 0);
        WaitUntil(() => Label("Indications") == "Constellation: Lupus");
        Assert.Equal("10", Label("ScoreCounter"));
        Assert.Equal(1, MelodyManager.melodyMinigameResult);
        WaitUntil(() => SceneManager.activeScene == 3);
    }

    [Fact]
    public void MelodyWithTooFewRightAnswersEndsBadlyAndReplaysTheChosenNotes()
    {
        Enter();
        // Three wrong answers out of Lupus's 10 leave 7 right, which ends badly here, while
        // Capricorn's 12 with 3 wrong leaves 9 and passes.
        var chosen = PlayMelody("LupusPath", "LupusStar", 10, 3);
        WaitUntil(() => Shown("BadEndingSign"));
        Assert.Equal(0, MelodyManager.melodyMinigameResult);
        // The 11 seconds let the bad ending replay the chosen notes, which MelodyManager must log
        // in the order they were picked.
        SceneManager.Wait(11);
        Assert.Equal(chosen, Played(Heard(), "MelodyManager"));
        Click("PlayAgain");
        Loads(2);
        // Every one of Taurus's 11 stars is answered wrongly, so the replay after PlayAgain also
        // ends badly.
        PlayMelody("TaurusPath", "TauruStar", 11, 11);
        WaitUntil(() => Shown("BadEndingSign"));
        Click("ReturnToWelcome");
        Loads(0);
    }

    [Fact]
    public void HarmonyOfOneConstellationFillsTheChordsAndReachesTheRythm()
    {
        ReachHarmony();
        var manager = Find("HarmonyManager").GetComponent<HarmonyManager>();
        // Only constellation 1 stars are picked, so each of the four chord groups should show its
        // first three picked notes as Chord{n}Note1 to Note3.
        var picked = PlayHarmony((star, _) => star.constellationIdentifier == 1);
        for (int chord = 1; chord <= 4; chord++)
        {
            var stars = picked.Where(star => star.thisStarChordGroup == chord).ToList();
            for (int k = 0; k < 3; k++)
            {
                Assert.Equal(manager.musicalNotes[stars[k].thisStarMusicalNote].name, Label("Chord" + chord + "Note" + (k + 1)));
                Assert.Equal("TurquoiseStar", Find("Chord" + chord + "Texture" + (k + 1)).GetComponent<Image>().sprite.name);
            }
        }
        WaitUntil(() => Label("Indications") == "Constellation: Hercules");
        Assert.Equal(1, HarmonyManager.harmonyMinigameResult);
        // The scene shows the Hercules paths and hides the first Gemini star before it moves on.
        WaitUntil(() => Shown("HerculesPaths") && !Shown("GeminStar00"));
        WaitUntil(() => SceneManager.activeScene == 4);
    }

    [Fact]
    public void HarmonyOfMixedConstellationsEndsBadlyAndReplaysTheChords()
    {
        ReachHarmony();
        var picked = PlayHarmony((star, before) =>
            before.LastOrDefault(p => p.thisStarChordGroup == star.thisStarChordGroup)?.constellationIdentifier != star.constellationIdentifier);
        WaitUntil(() => Shown("BadEndingSign"));
        Assert.Equal(0, HarmonyManager.harmonyMinigameResult);
        SceneManager.Wait(5);
        string heard = Heard();
        var notes = Find("HarmonyManager").GetComponent<HarmonyManager>().musicalNotes;
        // Audio source k should replay the k-th picked note of chords 1 to 4, in chord order.
        for (int k = 0; k < 3; k++)
            Assert.Equal(Enumerable.Range(1, 4).Select(chord => notes[picked.Where(p => p.thisStarChordGroup == chord).ElementAt(k).thisStarMusicalNote].name),
                Played(heard, "Audio" + (k + 1)));
    }

    [Fact]
    public void RythmAnsweredInTimeReachesItsConstellationAndTheResults()
    {
        ReachRythm();
        // Of the 16 Draco stars, 1 is missed and 1 is answered wrongly, leaving 14 right, the
        // score asserted below.
        PlayRythm(1, 1);
        WaitUntil(() => Label("Indications") == "Constellation: Draco");
        Assert.Equal("14", Label("ScoreCounter"));
        Assert.Equal(1, RythmManager.rythmMinigameResult);
        WaitUntil(() => SceneManager.activeScene == 5);
    }

    [Fact]
    public void ResultsReadTheThreeConstellationsAndPlayTheirSong()
    {
        Enter();
        PlayMelody("TaurusPath", "TauruStar", 11, 0);
        WaitUntil(() => SceneManager.activeScene == 3);
        PlayHarmony((star, _) => star.constellationIdentifier == 2);
        WaitUntil(() => SceneManager.activeScene == 4);
        PlayRythm(0, 0);
        WaitUntil(() => SceneManager.activeScene == 5);
        // WaitUntil stops in the frame that loads scene 5, whose scripts have not started yet;
        // this frame runs their Start so the labels are filled.
        SceneManager.Frame();
        Assert.Equal("Ana", Label("PlayerName"));
        Assert.Equal(new[] { "Taurus", "Likes to be outstanding", "Canis Major", "Always happy with a pet", "Draco", "Fast acting, fast paced life" },
            new[] { "ConstellationMelody", "InterpretationMelody", "ConstellationHarmony", "InterpretationHarmony", "ConstellationRythm", "InterpretationRythm" }.Select(Label));
        Assert.Equal(new[] { "Taurus", "CanisMajor", "Draco" },
            new[] { "ImageMelody", "ImageHarmony", "ImageRythm" }.Select(image => Find(image).GetComponent<Image>().sprite.name));
        Assert.Equal(new[] { "M3A2R1" }, Played(Heard(), "TheLastScript"));
        Click("ExitButton");
        // Quitting only clears isPlaying; frames and clicks still work, so the StartButton can
        // still lead through scene 1 to scene 2.
        Assert.False(Application.isPlaying);
        Click("StartButton");
        Loads(2);
    }

    [Fact]
    public void MelodyPassMarkOnCapricornIsNineOfTwelve()
    {
        Enter();
        PlayMelody("CapricornPath", "CapriStar", 12, 3);
        WaitUntil(() => Label("Indications") == "Constellation: Capricorn");
        Assert.Equal(2, MelodyManager.melodyMinigameResult);
    }

    [Fact]
    public void RythmBelowTwelveEndsBadlyAndReplaysTheAnswers()
    {
        ReachRythm();
        var chosen = PlayRythm(1, 4);
        WaitUntil(() => Shown("BadEndingSign"));
        Assert.Equal(0, RythmManager.rythmMinigameResult);
        // One missed and four wrong out of 16 leave 11 right, below the 12 that this test's name
        // gives as the pass mark, hence the bad ending.
        Assert.Equal("11", Label("ScoreCounter"));
        SceneManager.Wait(9);
        Assert.Equal(chosen, Played(Heard(), "RythmManager"));
    }

    [Fact]
    public void AChosenPathOrAnsweredStarRefusesASecondClick()
    {
        Enter();
        Click("LupusPath");
        // Click returns false only when no active object of that name has a Button or an enabled
        // Collider.
        Assert.False(SceneManager.Click("LupusPath"));
        Click("LupusStar00");
        Assert.False(SceneManager.Click("LupusStar00"));
    }

    [Fact]
    public void AMelodyAnswerMovesTheCameraOnToTheNextStarEvenRightAfterTheLastMove()
    {
        Enter();
        Click("Understood");
        Click("LupusPath");
        Click("LupusStar00");
        // The tile is clicked 1.1 s after the star, and 4 s later the camera must have reached the
        // second Lupus node.
        SceneManager.Wait(1.1f);
        Click("PianoTile1");
        SceneManager.Wait(4);
        Assert.Equal(Find("MelodyManager").GetComponent<MelodyManager>().lupusNodes[1], Find("WishCamera").transform.position);
    }

    [Fact]
    public void AHarmonyAnswerEndsItsRoundSoTheNextRoundRunsAlone()
    {
        ReachHarmony();
        var manager = Find("HarmonyManager").GetComponent<HarmonyManager>();
        Click("Understood");
        // The first star is clicked 3.5 s after dismissing the instructions. 0.8 s later every
        // candidate of that round is still active, and 3.8 s after that none is.
        SceneManager.Wait(3.5f);
        Click("HercuStar00");
        SceneManager.Wait(0.8f);
        Assert.All(manager.candidatesToCreate, star => Assert.True(manager.listOfAllClickableStars[star].activeInHierarchy));
        SceneManager.Wait(3.8f);
        Assert.DoesNotContain(manager.candidatesToCreate, star => manager.listOfAllClickableStars[star].activeInHierarchy);
    }

    /// <summary>
    /// The name is set on the InputField directly rather than typed, and the helper then waits for
    /// the loading scene to hand over to scene 2.
    /// </summary>
    void Enter()
    {
        Click("StartButton");
        Find("PlayerName").GetComponent<InputField>().text = "Ana";
        Click("LetsGo");
        WaitUntil(() => SceneManager.activeScene == 2);
    }

    void ReachHarmony()
    {
        Enter();
        PlayMelody("LupusPath", "LupusStar", 10, 0);
        WaitUntil(() => SceneManager.activeScene == 3);
    }

    void ReachRythm()
    {
        ReachHarmony();
        PlayHarmony((star, _) => star.constellationIdentifier == 1);
        WaitUntil(() => SceneManager.activeScene == 4);
    }

    // Answers every star of a path on the tile that sounds like the star, but for the first `wrong` ones; returns the notes chosen.
    List<string> PlayMelody(string path, string stars, int count, int wrong)
    {
        // Dismisses the instructions, chooses the path and lets 3 s pass before the first star can
        // be clicked.
        Click("Understood");
        Click(path);
        SceneManager.Wait(3);
        var chosen = new List<string>();
        for (int i = 0; i < count; i++)
        {
            // Waits 2.2 s between stars so the previous answer has finished before the next star
            // is clicked.
            if (i > 0) SceneManager.Wait(2.2f);
            // Drains old output so that the next read holds only the note the star plays.
            Heard();
            Click(stars + i.ToString("00"));
            string sung = Played(Heard(), "MelodyManager").Single();
            SceneManager.Wait(1.1f);
            var options = new List<string>();
            for (int k = 1; k <= 3; k++)
            {
                Click("ListenAudio" + k);
                options.Add(Played(Heard(), "MelodyManager").Single());
            }
            // For example, if the star sang "C" and the options are "E", "C", "G", a right answer
            // picks tile 2 and a wrong one picks tile 1, the first option that differs.
            int tile = i < wrong ? options.FindIndex(note => note != sung) : options.IndexOf(sung);
            chosen.Add(options[tile]);
            Click("PianoTile" + (tile + 1));
        }
        return chosen;
    }

    // Clicks twelve appearing stars that the rule wants, given those picked before.
    List<HarmonyMinigame> PlayHarmony(Func<HarmonyMinigame, List<HarmonyMinigame>, bool> wanted)
    {
        Click("Understood");
        var picked = new List<HarmonyMinigame>();
        // Keeps picking until 12 stars are chosen. The WaitUntil lambda assigns star as it
        // searches each frame for an active star with status 1 that the rule accepts.
        while (picked.Count < 12)
        {
            HarmonyMinigame star = null;
            WaitUntil(() => (star = SceneManager.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<HarmonyMinigame>())
                .FirstOrDefault(s => s != null && s.starStatus == 1 && wanted(s, picked))) != null);
            Click(star.gameObject.name);
            picked.Add(star);
            // Half a second between picks gives the clicked star time to leave status 1 before the
            // next search.
            SceneManager.Wait(0.5f);
        }
        return picked;
    }

    // Answers the Draco path's stars as its answers say, but for the first `missed` left unanswered and the next `wrong` on the other
    // button; returns the sounds chosen.
    List<string> PlayRythm(int missed, int wrong)
    {
        var chosen = new List<string>();
        Click("Understood");
        Click("DracoPath");
        // After 3.8 s the Indications panel must already be hidden before the first star is
        // clicked.
        SceneManager.Wait(3.8f);
        Assert.False(Shown("Indications"));
        var answers = Find("RythmManager").GetComponent<RythmManager>().correctAnswersDraco;
        for (int n = 0; n < 16; n++)
        {
            // An answer of 1 means Kick; any other value means Snare.
            string star = "DracoStar" + n.ToString("00"), answer = answers[n] == 1 ? "Kick" : "Snare";
            if (n > 0) SceneManager.Wait(4.6f);
            Heard();
            Click(star);
            // Once the answer buttons show, the star's sound and material must both match its
            // answer.
            WaitUntil(() => Shown("Kick"));
            Assert.Equal(answer, Played(Heard(), "RythmManager").Single());
            Assert.Equal(answer + "Material", Find(star).GetComponent<Renderer>().material.name);
            // With missed 1 and wrong 4: star 0 is "Broken" and left unclicked, stars 1 to 4 get
            // the other button, and stars 5 to 15 get the right one, 11 right in all.
            chosen.Add(n < missed ? "Broken" : n < missed + wrong ? (answer == "Kick" ? "Snare" : "Kick") : answer);
            if (n >= missed) Click(chosen[n]);
        }
        return chosen;
    }

    void Loads(int scene)
    {
        SceneManager.Wait(0.1f);
        // Scene 1 is the loading scene every transition passes through before reaching the target
        // scene.
        Assert.Contains("Scene 1 loaded", Heard());
        Assert.Equal(scene, SceneManager.activeScene);
    }

    string Heard()
    {
        string heard = output.ToString();
        output.GetStringBuilder().Clear();
        return heard;
    }

    /// <summary>
    /// " plays " is 7 characters, so the substring starts just after it; Trim removes a trailing
    /// carriage return left by splitting on newlines.
    /// </summary>
    static List<string> Played(string heard, string source) =>
        heard.Split('\n').Where(line => line.StartsWith(source + " plays ")).Select(line => line.Substring(source.Length + 7).Trim()).ToList();

    static GameObject Find(string name) => SceneManager.objects.First(o => o.name == name);

    static bool Shown(string name) => Find(name).activeInHierarchy;

    static string Label(string name) => Find(name).GetComponent<Text>().text;

    /// <summary>
    /// Fails the test with the object's name when nothing active by that name can be clicked.
    /// </summary>
    static void Click(string name) => Assert.True(SceneManager.Click(name), name + " is not there to click");

    /// <summary>
    /// The condition is checked before each frame, so nothing runs when it already holds. The test
    /// gives up after 50000 frames, 1000 s of game time.
    /// </summary>
    static void WaitUntil(Func<bool> condition)
    {
        for (int frame = 0; !condition(); frame++)
        {
            Assert.True(frame < 50000, "the game did not get there");
            SceneManager.Frame();
        }
    }
}
