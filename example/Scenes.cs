/*
 * Builds the game's scenes in code: Register stores one builder delegate per build index in
 * SceneManager.scenes. Each builder creates named GameObjects, adds the game's components and
 * fills their fields with the objects, clips and placeholder art they use. Repeated pieces come
 * from shared helpers. Board and Pads return tuples whose element order must match the
 * deconstructions in the scene builders, and Make, Label, Clip and Art sit under everything else.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The six scenes, by the build index the scripts load them with, built in code and wired as the inspector would.
// Art and sound are blank named placeholders.
public static class Scenes
{
    /// <summary>
    /// The index is the note number used by harmonyNotes. Melody and Harmony turn this array into
    /// musicalNotes in the same order, so musicalNotes[n] is the one-second clip named for note n.
    /// </summary>
    static readonly string[] noteNames = { "C", "C#", "D", "D#", "E", "F", "F#", "G", "G#", "A", "A#", "B" };

    // Each chord group of three stars in Hercules, Canis Major and Gemini, as notes 0 (C) to 11 (B).
    static readonly int[] harmonyNotes =
    {
        0, 4, 7, 5, 9, 0, 7, 11, 2, 9, 0, 4,
        2, 6, 9, 7, 11, 2, 9, 1, 4, 11, 2, 6,
        10, 2, 5, 3, 7, 10, 5, 9, 0, 7, 10, 2,
    };

    public static void Register()
    {
        SceneManager.scenes[0] = Welcome;
        // Slot 1 gets an inline builder because that scene holds only a single LoadLevelGeneral
        // object.
        SceneManager.scenes[1] = () => Make("LoadLevelGeneral").AddComponent<LoadLevelGeneral>();
        SceneManager.scenes[2] = Melody;
        SceneManager.scenes[3] = Harmony;
        SceneManager.scenes[4] = Rythm;
        SceneManager.scenes[5] = Results;
    }

    static void Welcome()
    {
        var start = Make("UIStartManager").AddComponent<UIStartManager>();
        start.startButton = Make("StartButton").AddComponent<Button>();
        start.exitButton = Make("ExitButton").AddComponent<Button>();
        // The start panel starts hidden, and the name field and LetsGo button are made as its
        // children.
        start.startPanel = Make("StartPanel", active: false);
        start.playerEnteredName = Make("PlayerName", start.startPanel).AddComponent<InputField>();
        start.letsGo = Make("LetsGo", start.startPanel).AddComponent<Button>();
    }

    static void Melody()
    {
        var manager = Make("MelodyManager").AddComponent<MelodyManager>();
        manager.gameObject.AddComponent<AudioSource>();
        manager.musicalNotes = noteNames.Select(note => Clip(note, 1f)).ToArray();
        (manager.scoreCounter, manager.scoreTotal, manager.theWishCamera, manager.goodSign, manager.badSign, manager.indications, manager.melodyUI) = Board();
        (manager.helpPad, manager.understood, manager.badEndingSign, manager.playAgain, manager.returnToWelcome) = Pads();
        // Each path's Nodes count equals its star count in the loop below (Lupus 10, Capricorn 12,
        // Taurus 11). The x values -2, 0 and 2 set the three columns side by side.
        manager.lupusNodes = Nodes(10, -2);
        manager.capricornNodes = Nodes(12, 0);
        manager.taurusNodes = Nodes(11, 2);
        GameObject Option(string name)
        {
            var option = Make(name, manager.melodyUI).AddComponent<ButtonAssignment>();
            option.gameObject.AddComponent<Button>();
            option.melodyManagerGet = manager.gameObject;
            return option.gameObject;
        }
        // Only three listen objects and three tiles exist, and every star in the loop below gets
        // references to these same six.
        var listen = new[] { Option("ListenAudio1"), Option("ListenAudio2"), Option("ListenAudio3") };
        var tiles = new[] { Option("PianoTile1"), Option("PianoTile2"), Option("PianoTile3") };
        foreach (var (path, stars, count) in new[] { ("LupusPath", "LupusStar", 10), ("CapricornPath", "CapriStar", 12), ("TaurusPath", "TauruStar", 11) })
        {
            var chooser = Make(path).AddComponent<PathChoser>();
            chooser.gameObject.AddComponent<BoxCollider>();
            chooser.melodyManagerGet = manager.gameObject;
            for (int i = 0; i < count; i++)
            {
                // Names use two digits, so Lupus stars run from LupusStar00 to LupusStar09.
                var star = Make(stars + i.ToString("00")).AddComponent<StarMelodyMinigame>();
                star.gameObject.AddComponent<SphereCollider>();
                star.melodyManager = manager.gameObject;
                star.melodyUI = manager.melodyUI;
                (star.buttonOption1, star.buttonOption2, star.buttonOption3) = (listen[0], listen[1], listen[2]);
                (star.buttonAnswer1, star.buttonAnswer2, star.buttonAnswer3) = (tiles[0], tiles[1], tiles[2]);
            }
        }
        PlayerNameLabel();
    }

    static void Harmony()
    {
        var manager = Make("HarmonyManager").AddComponent<HarmonyManager>();
        manager.gameObject.AddComponent<AudioSource>();
        manager.musicalNotes = noteNames.Select(note => Clip(note, 1f)).ToArray();
        manager.HercPaths = Make("HerculesPaths", active: false);
        manager.CanMajPaths = Make("CanisMajorPaths", active: false);
        manager.GeminPaths = Make("GeminiPaths", active: false);
        (manager.audio1, manager.audio2, manager.audio3) = (Make("Audio1"), Make("Audio2"), Make("Audio3"));
        // Each audio object gets its own AudioSource, so each keeps its own playing state.
        foreach (var audio in new[] { manager.audio1, manager.audio2, manager.audio3 }) audio.AddComponent<AudioSource>();
        (manager.blueStar, manager.purpleStar, manager.turquoiseStar) = (Art<Sprite>("BlueStar"), Art<Sprite>("PurpleStar"), Art<Sprite>("TurquoiseStar"));
        (manager.chords1_textures, manager.chords1_notes) = Chord(1);
        (manager.chords2_textures, manager.chords2_notes) = Chord(2);
        (manager.chords3_textures, manager.chords3_notes) = Chord(3);
        (manager.chords4_textures, manager.chords4_notes) = Chord(4);
        (manager.helpPad, manager.understood, manager.badEndingSign, manager.playAgain, manager.returnToWelcome) = Pads();
        manager.indications = Label("Indications", active: false).gameObject;
        string[] constellations = { "HercuStar", "CanisStar", "GeminStar" };
        manager.listOfAllClickableStars = Enumerable.Range(0, 36).Select(i =>
        {
            // Example for i = 25: the name is GeminStar01, constellationIdentifier is 3, the chord
            // group is 25 % 12 / 3 + 1 = 1 and the note is harmonyNotes[25]. Every clickable star
            // starts hidden.
            var star = Make(constellations[i / 12] + (i % 12).ToString("00"), active: false).AddComponent<HarmonyMinigame>();
            star.gameObject.AddComponent<SphereCollider>();
            star.harmonyManagerGet = manager.gameObject;
            star.constellationIdentifier = i / 12 + 1;
            star.thisStarChordGroup = i % 12 / 3 + 1;
            star.thisStarMusicalNote = harmonyNotes[i];
            star.starStatus = 1;
            return star.gameObject;
        }).ToArray();
        manager.listOfAllNOClickableStars = Enumerable.Range(0, 11).Select(i => Make("StillStar" + i.ToString("00"))).ToArray();
        PlayerNameLabel();
    }

    static void Rythm()
    {
        var manager = Make("RythmManager").AddComponent<RythmManager>();
        manager.gameObject.AddComponent<AudioSource>();
        // The index order matters: Answer below gives Kick noteToPlay 1 and Snare noteToPlay 2,
        // which match these clips and leave index 0 for Broken.
        manager.musicalNotes = new[] { Clip("Broken", 0.5f), Clip("Kick", 0.5f), Clip("Snare", 0.5f) };
        (manager.scoreCounter, manager.scoreTotal, manager.theWishCamera, manager.goodSign, manager.badSign, manager.indications, manager.melodyUI) = Board();
        (manager.helpPad, manager.understood, manager.badEndingSign, manager.playAgain, manager.returnToWelcome) = Pads();
        // Both rows hold 16 positions, matching the 16 stars per path below.
        manager.dracoNodes = Nodes(16, -2);
        manager.hydraNodes = Nodes(16, 2);
        GameObject Answer(string name, int note)
        {
            var answer = Make(name, manager.melodyUI).AddComponent<ButtonAssignmentRythm>();
            answer.gameObject.AddComponent<Button>();
            answer.rythmManagerGet = manager.gameObject;
            answer.noteToPlay = note;
            return answer.gameObject;
        }
        var kick = Answer("Kick", 1);
        var snare = Answer("Snare", 2);
        // All 32 stars are given these same three material objects and the same StarSound clip.
        var (materialKick, materialSnare, starMaterial) = (Art<Material>("KickMaterial"), Art<Material>("SnareMaterial"), Art<Material>("StarMaterial"));
        var starSound = Clip("StarSound", 0.5f);
        foreach (var (path, stars) in new[] { ("DracoPath", "DracoStar"), ("HydraPath", "HydraStar") })
        {
            var chooser = Make(path).AddComponent<PathChoserRythm>();
            chooser.gameObject.AddComponent<BoxCollider>();
            chooser.rythmManagerGet = manager.gameObject;
            for (int i = 0; i < 16; i++)
            {
                var star = Make(stars + i.ToString("00")).AddComponent<StarRythmMinigame>();
                star.gameObject.AddComponent<SphereCollider>();
                star.gameObject.AddComponent<AudioSource>();
                star.gameObject.AddComponent<Renderer>().material = starMaterial;
                star.rythmManagerGet = manager.gameObject;
                (star.melodyUI, star.buttonAnswer1, star.buttonAnswer2) = (manager.melodyUI, kick, snare);
                (star.materialKick, star.materialSnare, star.starSound) = (materialKick, materialSnare, starSound);
            }
        }
        PlayerNameLabel();
    }

    static void Results()
    {
        var last = Make("TheLastScript").AddComponent<TheLastScript>();
        last.gameObject.AddComponent<AudioSource>();
        // Unlike the game scenes, this PlayerName label gets no PlayerNameDerivator; it is handed
        // to TheLastScript as playerGet.
        last.playerGet = Label("PlayerName");
        (last.constellationMelody, last.constellationHarmony, last.constellationRythm) = (Label("ConstellationMelody"), Label("ConstellationHarmony"), Label("ConstellationRythm"));
        (last.interpretationMelody, last.interpretationHarmony, last.interpretationRythm) = (Label("InterpretationMelody"), Label("InterpretationHarmony"), Label("InterpretationRythm"));
        last.imageMelody = Make("ImageMelody").AddComponent<Image>();
        last.imageHarmony = Make("ImageHarmony").AddComponent<Image>();
        last.imageRythm = Make("ImageRythm").AddComponent<Image>();
        // Sprites are ordered by scene: 0 to 2 are the Melody constellations, 3 to 5 Harmony and 6
        // to 7 Rythm.
        last.images = new[] { "Lupus", "Capricorn", "Taurus", "Hercules", "CanisMajor", "Gemini", "Draco", "Hydra" }.Select(Art<Sprite>).ToArray();
        // The song index is (M - 1) * 6 + (A - 1) * 2 + (R - 1), so each of the 18 names appears
        // once. For example, i = 7 gives M2A1R2, since 7 / 6 + 1 = 2, 7 / 2 % 3 + 1 = 1 and 7 % 2
        // + 1 = 2.
        last.songs = Enumerable.Range(0, 18).Select(i => Clip("M" + (i / 6 + 1) + "A" + (i / 2 % 3 + 1) + "R" + (i % 2 + 1), 120f)).ToArray();
        last.startButton = Make("StartButton").AddComponent<Button>();
        last.exitButton = Make("ExitButton").AddComponent<Button>();
    }

    /// <summary>
    /// The tuple order is score counter, score total, camera, good sign, bad sign, indications,
    /// melodyUI. Callers deconstruct it by position, so reordering it would swap fields of the same
    /// type. Everything except the camera and the two score labels starts hidden.
    /// </summary>
    static (Text, Text, GameObject, GameObject, GameObject, GameObject, GameObject) Board()
    {
        var camera = Make("WishCamera");
        camera.transform.position = new Vector3(0, 7, -10);
        return (Label("ScoreCounter"), Label("ScoreTotal"), camera, Make("GoodSign", active: false), Make("BadSign", active: false),
            Label("Indications", active: false).gameObject, Make("MelodyUI", active: false));
    }

    /// <summary>
    /// Returns the help pad, its Understood button, the bad-ending sign, and that sign's PlayAgain
    /// and ReturnToWelcome buttons. Both pads start hidden, with their buttons as children.
    /// </summary>
    static (GameObject, Button, GameObject, Button, Button) Pads()
    {
        var helpPad = Make("HelpPad", active: false);
        var badEndingSign = Make("BadEndingSign", active: false);
        return (helpPad, Make("Understood", helpPad).AddComponent<Button>(), badEndingSign,
            Make("PlayAgain", badEndingSign).AddComponent<Button>(), Make("ReturnToWelcome", badEndingSign).AddComponent<Button>());
    }

    /// <summary>
    /// Chord(2), for example, makes the Image objects Chord2Texture1 to Chord2Texture3 and the Text
    /// labels Chord2Note1 to Chord2Note3.
    /// </summary>
    static (GameObject[], GameObject[]) Chord(int chord) =>
        (Enumerable.Range(1, 3).Select(i => Make("Chord" + chord + "Texture" + i).AddComponent<Image>().gameObject).ToArray(),
         Enumerable.Range(1, 3).Select(i => Label("Chord" + chord + "Note" + i).gameObject).ToArray());

    /// <summary>
    /// Positions step 3 units up from y = 10 at a fixed x, with z = -10; Nodes(10, -2) runs from
    /// (-2, 10, -10) to (-2, 37, -10).
    /// </summary>
    static Vector3[] Nodes(int count, float x) => Enumerable.Range(0, count).Select(i => new Vector3(x, 10 + 3 * i, -10)).ToArray();

    static void PlayerNameLabel() => Label("PlayerName").gameObject.AddComponent<PlayerNameDerivator>();

    static Text Label(string name, bool active = true) => Make(name, active: active).AddComponent<Text>();

    /// <summary>
    /// The length matters because AudioSource.Play keeps isPlaying true for this span of
    /// SceneManager.time: 1 for notes, 0.5 for drums and 120 for songs.
    /// </summary>
    static AudioClip Clip(string name, float length) => new AudioClip { name = name, length = length };

    static T Art<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

    /// <summary>
    /// Objects start active unless active is false. A parent, when one is given, is set through
    /// transform.parent.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var made = new GameObject(name) { activeSelf = active };
        if (parent != null) made.transform.parent = parent.transform;
        return made;
    }
}
