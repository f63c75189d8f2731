/*
 * Builds the whole game hierarchy in code under one root: a camera carrying shake, blur and the
 * recorder, a game branch with match data, backgrounds, stars, levels, dimmer and music, and a
 * canvas holding seven named menus. The menus' buttons switch between those menus and call into
 * the level manager, pause managers and recorder. The root stays inactive while components are
 * added and fields are set, many of them by name through Engine.Set. It is activated only at the
 * end, so every Awake and OnEnable sees a fully wired scene. Prefabs are inactive objects kept
 * outside the root, so they never wake until copied.
 */
using System.Linq;
using Moments;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The game's scene, built as its scene file would be: every script at its place and wired, with
/// blank placeholders for art and sound. It is built inactive and activated once wired.
/// </summary>
public class GameScene
{
    /// <summary>
    /// Everything the constructor makes, except the prefabs, hangs under this object, and
    /// activating it at the end is what wakes the scene.
    /// </summary>
    public readonly GameObject root = new GameObject("Scene");
    public Recorder recorder;
    public StarManager starManager;
    public LevelManager levelManager;
    public BackgroundManager backgrounds;
    public MenuSystemManager menus;
    public UILevelManager levelSelect;
    public UIAudioManager audioManager;
    public MusicManager music;
    public UILevels soundLevel, musicLevel;
    public GameObject canvas;

    public GameScene()
    {
        // Inactive first, so AddComponent below calls no Awake or OnEnable; components wake only
        // once their fields are set.
        root.SetActive(false);

        GameObject cam = Make("Main Camera", root);
        cam.AddComponent<Camera>();
        Screenshake shake = cam.AddComponent<Screenshake>();
        shake.kickConst = 2;
        shake.pullConst = 0.1f;
        shake.dampConst = 0.1f;
        shake.returnConst = 5;
        shake.vectorCap = 20;
        cam.AddComponent<BlurOptimized>();
        UICameraBlur blur = cam.AddComponent<UICameraBlur>();
        blur.duration = 0.1f;
        blur.blurCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 3));
        // The recorder sits on the camera; the Results menu's Save button calls its Save.
        recorder = cam.AddComponent<Recorder>();

        GameObject game = Make("Game", root);
        GameData data = game.AddComponent<GameData>();
        // Each name is a private serialized field of GameData. Engine.Set fills it with an
        // inactive prefab carrying a ParticleSystem, and GameData.Awake later copies it into the
        // matching static.
        foreach (string particle in new[] { "playerOneCollectParticle", "playerTwoCollectParticle", "playerOneWinParticle", "playerTwoWinParticle", "starPreviewParticle" })
        {
            Engine.Set(data, particle, Prefab(particle).AddComponent<ParticleSystem>().gameObject);
        }
        backgrounds = Make("Backgrounds", game).AddComponent<BackgroundManager>();
        // Backgrounds 1 to 3, with only the first active, since i == 1 only for it.
        backgrounds.backgroundList = Enumerable.Range(1, 3).Select(i => Make("Background " + i, backgrounds.gameObject, i == 1)).ToArray();

        starManager = Make("Stars", game).AddComponent<StarManager>();
        starManager.starGetSound = starManager.gameObject.AddComponent<AudioSource>();
        starManager.starSpawnSound = starManager.gameObject.AddComponent<AudioSource>();
        // Four star spots at the corners, because even i is left and i below 2 is top: i = 0 gives
        // (-6, 3), 1 gives (6, 3), 2 gives (-6, -3) and 3 gives (6, -3).
        for (int i = 0; i < 4; i++)
        {
            GameObject spot = Make("Star " + (i + 1), starManager.gameObject);
            spot.AddComponent<Star>();
            spot.transform.position = new Vector3(i % 2 == 0 ? -6 : 6, i < 2 ? 3 : -3, 0);
        }
        levelManager = Make("Levels", game).AddComponent<LevelManager>();
        // Levels 1 to 3 are inactive prefabs outside the root; CreateLevel instantiates the one at
        // levelNumber, and only that copy runs.
        levelManager.levels = Enumerable.Range(1, 3).Select(i => Prefab("Level " + i)).ToArray();
        levelManager.starManager = starManager;
        StarDimmer dimmer = Make("Dimmer", game).AddComponent<StarDimmer>();
        dimmer.dimCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 0.8f));
        GameObject screen = Make("Screen", dimmer.gameObject);
        screen.AddComponent<SpriteRenderer>();
        Engine.Set(dimmer, "screenObject", screen);
        music = Make("Music", game).AddComponent<MusicManager>();
        foreach (string part in new[] { "part1", "part2", "part3" })
        {
            // MusicManager.Awake plays part1 and copies part2 and part3 into statics, so all three
            // must be set here, before the root is activated.
            Engine.Set(music, part, music.gameObject.AddComponent<AudioSource>());
        }

        canvas = Make("Canvas", root);
        canvas.AddComponent<EventSystem>();
        canvas.AddComponent<GraphicRaycaster>();
        canvas.AddComponent<EventSystemInputSelector>();
        canvas.AddComponent<EventSystemCancelMouseDeselect>();
        menus = canvas.AddComponent<MenuSystemManager>();
        // OnRoundEnd was already filled with a UnityEvent by AddComponent, so a listener can be
        // added. When LevelManager.Update finds a player at maxStarCount, the canvas switches to
        // the Results menu.
        levelManager.OnRoundEnd.AddListener(() => menus.SwitchMenu("Results"));
        audioManager = canvas.AddComponent<UIAudioManager>();
        audioManager.submitSource = canvas.AddComponent<AudioSource>();
        audioManager.selectSource = canvas.AddComponent<AudioSource>();
        audioManager.cancelSource = canvas.AddComponent<AudioSource>();
        // soundSource and the two mixers are non-public fields, so they go in by name.
        Engine.Set(audioManager, "soundSource", canvas.AddComponent<AudioSource>());
        Engine.Set(audioManager, "soundMixer", new AudioMixer());
        Engine.Set(audioManager, "musicMixer", new AudioMixer());

        // Options is made before Main so that volume exists for Main's Options button below. The
        // order of canvas children does not matter to SwitchMenu, which looks menus up by name.
        MenuSystemObject options = Menu("Options", false);
        ScriptEnabler volume = options.gameObject.AddComponent<ScriptEnabler>();

        // Main is the only menu made active, so MenuSystemManager.Awake takes it as the current
        // menu.
        MenuSystemObject main = Menu("Main", true);
        main.firstSelection = MakeButton("Play", main, "Level Select");
        // Switches to Options, then calls EnableScripts on volume, whose scripts are the two
        // volume inputs that Levels leaves disabled.
        MakeButton("Options", main, "Options", () => volume.EnableScripts());
        // A null targetMenu gives no MenuSystemItem, so Website and Quit stay on Main and run only
        // their own listener.
        UIWebsite website = MakeButton("Website", main, null).gameObject.AddComponent<UIWebsite>();
        website.GetComponent<Button>().onClick.AddListener(() => website.GoToLink("https://example.com/"));
        UIQuitApplication quit = MakeButton("Quit", main, null).gameObject.AddComponent<UIQuitApplication>();
        quit.GetComponent<Button>().onClick.AddListener(quit.QuitGame);
        // isCancel goes on the UIAudioItem that MakeButton puts on every button; Quit, Quit Level
        // and each Back button set it.
        quit.GetComponent<UIAudioItem>().isCancel = true;
        main.gameObject.AddComponent<UIResetScores>();
        main.gameObject.AddComponent<UIStartAudio>();

        MenuSystemObject levels = Menu("Level Select", false);
        levelSelect = levels.gameObject.AddComponent<UILevelManager>();
        levelSelect.lvlManager = levelManager;
        levelSelect.bgManager = backgrounds;
        UILevelSelectSelector selector = levels.gameObject.AddComponent<UILevelSelectSelector>();
        // i is the Select parameter, so each button keeps its own index: Level 2 calls
        // ChangeLevel(1). Listeners run in the order added, so the switch to Ready comes first,
        // then ChangeLevel, then CreateLevel.
        selector.levelButtons = Enumerable.Range(0, 3).Select(i => MakeButton("Level " + (i + 1), levels, "Ready", () => levelSelect.ChangeLevel(i), levelSelect.CreateLevel)).ToArray();
        // Random uses ChooseRandomLevel in place of ChangeLevel, then builds the level the same
        // way.
        selector.randomButton = MakeButton("Random", levels, "Ready", levelSelect.ChooseRandomLevel, levelSelect.CreateLevel);
        MakeButton("Back", levels, "Main").GetComponent<UIAudioItem>().isCancel = true;

        MenuSystemObject ready = Menu("Ready", false);
        ready.gameObject.AddComponent<Text>();
        // prompts is a non-public array, set by name with three entries.
        Engine.Set(ready.gameObject.AddComponent<UIReadyPrompt>(), "prompts", new[] { "Ready?", "Get set!", "Here we go!" });
        UIMenuAutoSwitcher autoSwitcher = ready.gameObject.AddComponent<UIMenuAutoSwitcher>();
        // Ready has no buttons; its switcher is given Game as the target and 2 as the delay.
        autoSwitcher.targetMenu = "Game";
        autoSwitcher.delay = 2;

        MenuSystemObject play = Menu("Game", false);
        // isRecording is non-public: it is true here on the Game menu and false on the Results
        // menu.
        Engine.Set(play.gameObject.AddComponent<UIReplayRecord>(), "isRecording", true);
        play.gameObject.AddComponent<UIStartAudio>().Part1 = true;
        play.gameObject.AddComponent<UICameraBlurItem>();
        // Close Music has StartOnEnable off and Part2 on; its ChangeMusic is hooked below to each
        // player's OnClose.
        UIStartAudio closeMusic = Make("Close Music", play.gameObject).AddComponent<UIStartAudio>();
        closeMusic.Part2 = true;
        closeMusic.StartOnEnable = false;
        GameObject starIcon = Prefab("Star Icon");
        starIcon.AddComponent<Image>();
        // player is 0 or 1, the index the scripts use; names use player + 1.
        for (int player = 0; player < 2; player++)
        {
            UIStarAmount stars = Make("Player " + (player + 1) + " Stars", play.gameObject).AddComponent<UIStarAmount>();
            stars.playerNumber = player;
            stars.starPrefab = starIcon;
            stars.reverseOrder = player == 1;
            stars.OnClose.AddListener(closeMusic.ChangeMusic);
            GameObject pauseInput = Make("Player " + (player + 1) + " Pause", play.gameObject);
            UIInputMenuItem input = pauseInput.AddComponent<UIInputMenuItem>();
            input.playerNumber = player;
            input.inputName = "Pause";
            // Each pause object gets its own UIPauseManager, and the Pause input's OnButtonDown
            // calls its ChangePausedState. The MenuSystemItem beside it holds Pause as its target
            // menu.
            input.OnButtonDown.AddListener(pauseInput.AddComponent<UIPauseManager>().ChangePausedState);
            pauseInput.AddComponent<MenuSystemItem>().targetMenu = "Pause";
        }

        MenuSystemObject pause = Menu("Pause", false);
        pause.gameObject.AddComponent<UICameraBlurItem>().CameraBlurred = true;
        UIPauseManager pauseManager = pause.gameObject.AddComponent<UIPauseManager>();
        // Resume switches back to Game, then calls ChangePausedState on the Pause menu's own
        // UIPauseManager.
        pause.firstSelection = MakeButton("Resume", pause, "Game", pauseManager.ChangePausedState);
        // Quit Level switches to Level Select, calls ChangePausedState, then calls QuitLevel, in
        // that order.
        MakeButton("Quit Level", pause, "Level Select", pauseManager.ChangePausedState, levelSelect.QuitLevel).GetComponent<UIAudioItem>().isCancel = true;

        // Levels returns each row's input and hands out its UILevels through out. The audio
        // manager gets the levels, and volume gets the inputs.
        UIInputMenuItem soundInput = Levels("Sound", options, out soundLevel);
        UIInputMenuItem musicInput = Levels("Music", options, out musicLevel);
        Engine.Set(audioManager, "soundLevel", soundLevel);
        Engine.Set(audioManager, "musicLevel", musicLevel);
        Engine.Set(volume, "scripts", new MonoBehaviour[] { soundInput, musicInput });
        // Back is both the menu's first selection and volume.selectThis; it switches to Main, then
        // calls DisableScripts.
        options.firstSelection = volume.selectThis = MakeButton("Back", options, "Main", volume.DisableScripts);
        options.firstSelection.GetComponent<UIAudioItem>().isCancel = true;

        MenuSystemObject results = Menu("Results", false);
        Engine.Set(results.gameObject.AddComponent<UIReplayRecord>(), "isRecording", false);
        UIResults winner = results.gameObject.AddComponent<UIResults>();
        // Sprites for players at index 0 and 1, named Player 1 and Player 2.
        winner.playerSprites = new[] { new Sprite { name = "Player 1" }, new Sprite { name = "Player 2" } };
        winner.playerNumberText = Make("Winner Text", results.gameObject).AddComponent<Text>();
        winner.playerWinning = Make("Winner", results.gameObject).AddComponent<Image>();
        for (int player = 0; player < 2; player++)
        {
            GameObject score = Make("Player " + (player + 1) + " Score", results.gameObject);
            score.AddComponent<Text>();
            UIPlayerScore playerScore = score.AddComponent<UIPlayerScore>();
            playerScore.playerNumber = player;
            playerScore.anim = score.AddComponent<Animator>();
        }
        GameObject replay = Make("Replay View", results.gameObject);
        replay.AddComponent<RawImage>();
        replay.AddComponent<UIReplay>();
        Text saveText = Make("Save Text", results.gameObject).AddComponent<Text>();
        UIReplaySave save = results.gameObject.AddComponent<UIReplaySave>();
        // The save text follows UIReplaySave's two events: Saving... after preprocessing, then
        // Saved.
        save.OnPreProcessingComplete.AddListener(() => saveText.text = "Saving...");
        save.OnSaveComplete.AddListener(() => saveText.text = "Saved");
        // Save has no target menu. Its listeners run recorder.Save and then shutter.PlaySound, in
        // the order they were added; targetClip is set by name.
        UIAudio shutter = MakeButton("Save", results, null, recorder.Save).gameObject.AddComponent<UIAudio>();
        Engine.Set(shutter, "targetClip", new AudioClip { name = "Shutter" });
        shutter.GetComponent<Button>().onClick.AddListener(shutter.PlaySound);
        // Replay and Reset both go back through Ready, then call ReplayLevel or ResetLevel.
        results.firstSelection = MakeButton("Replay", results, "Ready", levelSelect.ReplayLevel);
        MakeButton("Reset", results, "Ready", levelSelect.ResetLevel);
        MakeButton("Back", results, "Level Select").GetComponent<UIAudioItem>().isCancel = true;

        // Activation wakes the hierarchy depth first in creation order: the camera, then Game with
        // GameData and MusicManager, then the canvas. There MenuSystemManager.Awake runs before
        // its menus and finds Main active. Inactive children, such as Backgrounds 2 and 3 and the
        // other menus, wake when they are first shown.
        root.SetActive(true);
        // The event system's first selected object.
        EventSystem.current.SetSelectedGameObject(main.firstSelection.gameObject);
    }

    // The menu shown.
    public string ShownMenu()
    {
        // Enumerates the canvas children. First throws if no menu object is active, and if more
        // than one were active, the earliest child would win.
        return canvas.transform.Cast<Transform>().First(menu => menu.gameObject.activeSelf && menu.GetComponent<MenuSystemObject>() != null).name;
    }

    private static GameObject Make(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        // Parented before SetActive, so under an inactive parent, making the object active wakes
        // nothing yet.
        go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    // An inactive object serves as a prefab.
    private static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        // Never parented to root, so root.SetActive(true) leaves prefabs asleep; only copies made
        // by Instantiate run.
        prefab.SetActive(false);
        return prefab;
    }

    private MenuSystemObject Menu(string name, bool shown)
    {
        // The name is what MenuSystemManager.SwitchMenu and MenuSystemItem.targetMenu match, and
        // shown decides the starting menu.
        return Make(name, canvas, shown).AddComponent<MenuSystemObject>();
    }

    // A button with its UI sounds; it switches to targetMenu, then runs the calls.
    private static Button MakeButton(string name, MenuSystemObject menu, string targetMenu, params UnityAction[] calls)
    {
        GameObject go = Make(name, menu.gameObject);
        Button button = go.AddComponent<Button>();
        go.AddComponent<UIAudioItem>();
        // With no target menu, the button gets no MenuSystemItem. With one, the item finds the
        // canvas's MenuSystemManager through the button's parents.
        if (targetMenu != null)
        {
            go.AddComponent<MenuSystemItem>().targetMenu = targetMenu;
            button.onClick.AddListener(go.GetComponent<MenuSystemItem>().SwitchMenu);
        }
        foreach (UnityAction call in calls)
        {
            button.onClick.AddListener(call);
        }
        return button;
    }

    // A volume row: its segments, and the input that steps them while ScriptEnabler allows it.
    private static UIInputMenuItem Levels(string name, MenuSystemObject menu, out UILevels levels)
    {
        GameObject row = Make(name, menu.gameObject);
        levels = row.AddComponent<UILevels>();
        // Levels run from 0 to 10 and start at 5.
        levels.maxLevel = 10;
        levels.minLevel = 0;
        levels.currentValue = 5;
        GameObject segment = Prefab(name + " Segment");
        segment.AddComponent<Image>();
        levels.levelsObjectPrefab = segment.AddComponent<UILevelsObject>();
        // The segments' holder is built with a RectTransform in place of a Transform and parented
        // to the row by hand, since Make gives plain Transforms.
        levels.levelRect = (RectTransform)new GameObject(name + " Segments", typeof(RectTransform)).transform;
        levels.levelRect.SetParent(row.transform);
        UIInputMenuItem input = row.AddComponent<UIInputMenuItem>();
        input.inputName = name;
        // inputName is the row's name, Sound or Music; the positive axis raises the level and the
        // negative axis lowers it.
        input.OnPositiveAxis.AddListener(levels.IncreaseLevel);
        input.OnNegativeAxis.AddListener(levels.DecreaseLevel);
        // Disabled here; volume's EnableScripts from Main's Options button turns it on, and Back's
        // DisableScripts turns it off.
        input.enabled = false;
        return input;
    }
}
