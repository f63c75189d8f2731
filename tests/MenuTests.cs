/*
 * Checks the menu flow of a loaded scene through its visible effects: which canvas child is shown,
 * what EventSystem.current has selected, the events that items raise and the sounds they play.
 * Tests press items with Submit and Click, and set buttons, axes and the last active controller
 * through ReInput. They step time with Frames at 60 frames a second, so 12 frames are 0.2 s. Menus
 * are switched with scene.menus.SwitchMenu and read back with scene.ShownMenu.
 */
using System.Linq;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void MenuItemShowsOneMenuAndSelectsItsFirstItem()
    {
        int opened = 0;
        // Counts how often the Ready menu's automatic switch actually happens.
        Get("Ready").GetComponent<UIMenuAutoSwitcher>().OnSwitch.AddListener(() => opened++);
        Submit(GameObject.Find("Play"));
        // Only Level Select stays active among the canvas's child menus, and its first item, Level
        // 1, is selected.
        Assert.Equal(new[] { "Level Select" }, scene.canvas.transform.Cast<Transform>().Where(menu => menu.gameObject.activeSelf).Select(menu => menu.name));
        Assert.Equal("Level 1", Selected.name);

        // The menu shown is not switched again.
        EventSystem.current.SetSelectedGameObject(GameObject.Find("Random"));
        // Switching to the menu already shown must keep the selection the user made.
        scene.menus.SwitchMenu("Level Select");
        Assert.Equal("Random", Selected.name);

        // Ready switches to the game after its delay, and not once it is left.
        Submit(GameObject.Find("Random"));
        Frames(60);
        // Leaving Ready after 60 frames must cancel its pending switch, so Main is still shown 120
        // frames later.
        scene.menus.SwitchMenu("Main");
        Frames(120);
        Assert.Equal("Main", scene.ShownMenu());
        scene.menus.SwitchMenu("Ready");
        // Reopened, Ready switches between frame 120 and 121, a delay of about 2 s, and OnSwitch
        // fires only this once.
        Frames(119);
        Assert.Equal("Ready", scene.ShownMenu());
        Frames(2);
        Assert.Equal("Game", scene.ShownMenu());
        Assert.Equal(1, opened);
    }

    [Fact]
    public void PauseOpensThePauseMenuAndResumeGoesBack()
    {
        scene.menus.SwitchMenu("Game");
        Player player = ReInput.players.GetPlayer(1);
        // The pause button is held on the player at index 1 for two frames.
        player.SetButtonDown("Pause", true);
        Frames(2);
        player.SetButtonDown("Pause", false);
        Assert.True(GameData.isPaused);
        Assert.Equal("Pause", scene.ShownMenu());
        // The pause menu selects Resume, and submitting it unpauses and returns to Game within 2
        // frames.
        Assert.Equal("Resume", Selected.name);
        Submit(Selected);
        Frames(2);
        Assert.False(GameData.isPaused);
        Assert.Equal("Game", scene.ShownMenu());
    }

    [Fact]
    public void OptionsTurnTheVolumeInputsOnAndBackTurnsThemOff()
    {
        UIInputMenuItem sound = Get("Sound").GetComponent<UIInputMenuItem>();
        Submit(GameObject.Find("Options"));
        // Opening Options enables both the Sound and Music inputs and selects Back, and submitting
        // Back disables them and returns to Main.
        Assert.True(sound.enabled && Get("Options", "Music").GetComponent<UIInputMenuItem>().enabled);
        Assert.Equal("Back", Selected.name);
        Submit(Selected);
        Assert.False(sound.enabled);
        Assert.Equal("Main", scene.ShownMenu());
    }

    [Fact]
    public void InputMenuItemRaisesEventsOutsideTheDeadzoneAtTheRepeatTime()
    {
        scene.menus.SwitchMenu("Options");
        UIInputMenuItem item = Get("Sound").GetComponent<UIInputMenuItem>();
        // Enabled directly, without going through the Options button.
        item.enabled = true;
        int down = 0, positive = 0, negative = 0, idle = 0;
        item.OnButtonDown.AddListener(() => down++);
        item.OnPositiveAxis.AddListener(() => positive++);
        item.OnNegativeAxis.AddListener(() => negative++);
        item.OnIdleAxis.AddListener(() => idle++);
        Player player = ReInput.players.GetPlayer(0);

        // 0.05 lies inside the deadzone, so each of the 30 frames raises one idle event and no
        // axis event.
        player.SetAxis("Sound", 0.05f);
        Frames(30);
        Assert.Equal((0, 0, 30), (positive, negative, idle));
        player.SetAxis("Sound", 1);
        // Leaving the deadzone raises a positive event within the first frame.
        Frames(1);
        Assert.Equal(1, positive);
        // Held, the axis repeats once per 0.2 s: 12 frames.
        Frames(10);
        Assert.Equal(1, positive);
        // By 15 frames, the repeat 12 frames after the first event has fired, and no idle events
        // come while the axis is held.
        Frames(4);
        Assert.Equal((2, 30), (positive, idle));
        // 14 frames held at -1 raise exactly one negative event.
        player.SetAxis("Sound", -1);
        Frames(14);
        Assert.Equal(1, negative);
        // A button press raises one down event within a frame.
        player.SetButtonDown("Sound", true);
        Frames(1);
        Assert.Equal(1, down);
        Assert.Equal(6, Get("Sound").GetComponent<UILevels>().currentValue);
    }

    [Fact]
    public void InputSelectorSwitchesBetweenMouseAndSelection()
    {
        GraphicRaycaster raycaster = scene.canvas.GetComponent<GraphicRaycaster>();
        // Mouse mode shows the cursor, enables raycasts and leaves nothing selected.
        ReInput.controllers.SetLastActiveController(ControllerType.Mouse);
        Frames(1);
        Assert.True(Cursor.visible && raycaster.enabled);
        Assert.Null(Selected);
        // No controller keeps the mode.
        ReInput.controllers.SetLastActiveController(null);
        Frames(1);
        Assert.True(raycaster.enabled);
        // Keyboard mode hides the cursor, turns raycasts off and selects Play.
        ReInput.controllers.SetLastActiveController(ControllerType.Keyboard);
        Frames(1);
        Assert.False(Cursor.visible || raycaster.enabled);
        Assert.Equal("Play", Selected.name);
        // A Custom controller turns raycasts back on, and a Joystick, like the keyboard, turns
        // them off and selects Play.
        ReInput.controllers.SetLastActiveController(ControllerType.Custom);
        Frames(1);
        Assert.True(raycaster.enabled);
        ReInput.controllers.SetLastActiveController(ControllerType.Joystick);
        Frames(1);
        Assert.False(raycaster.enabled);
        Assert.Equal("Play", Selected.name);
    }

    [Fact]
    public void MouseReleaseRestoresTheLastSelection()
    {
        EventSystem.current.SetSelectedGameObject(GameObject.Find("Quit"));
        Frames(1);
        // The selection is cleared after Quit was held for a frame, and releasing mouse button 2
        // brings Quit back.
        EventSystem.current.SetSelectedGameObject(null);
        Input.ReleaseMouseButton(2);
        Frames(1);
        Assert.Equal("Quit", Selected.name);
    }

    [Fact]
    public void AudioItemsPlaySelectSubmitAndCancel()
    {
        UIAudioManager sounds = scene.audioManager;
        GameObject website = GameObject.Find("Website");
        // Selecting through the EventSystem and a pointer enter each play the select sound, and
        // the sound is stopped between them so the second check stands alone.
        EventSystem.current.SetSelectedGameObject(website);
        Assert.True(sounds.selectSource.isPlaying);
        sounds.selectSource.Stop();
        ExecuteEvents.Execute(website, new PointerEventData(EventSystem.current), ExecuteEvents.pointerEnterHandler);
        Assert.True(sounds.selectSource.isPlaying);
        // Submitting Website plays the submit sound and opens its link.
        Submit(website);
        Assert.True(sounds.submitSource.isPlaying);
        Assert.Equal("https://example.com/", Application.openedURL);
        sounds.submitSource.Stop();
        // A click plays the same submit sound as a submit, while Quit plays the cancel sound and
        // asks the application to quit.
        Click(website);
        Assert.True(sounds.submitSource.isPlaying);
        Assert.False(sounds.cancelSource.isPlaying);
        Click(GameObject.Find("Quit"));
        Assert.True(sounds.cancelSource.isPlaying);
        Assert.True(Application.quitRequested);

        // The Save item plays its Shutter clip through the audio manager's private soundSource.
        UIAudio shutter = Get("Results", "Save").GetComponent<UIAudio>();
        shutter.PlaySound();
        AudioSource source = Field<AudioSource>(sounds, "soundSource");
        Assert.True(source.isPlaying);
        Assert.Equal("Shutter", source.clip.name);
    }

    [Fact]
    public void ReadyShowsOneOfItsPrompts()
    {
        scene.menus.SwitchMenu("Ready");
        // The Ready text must be one of the component's private prompts, read by field name.
        Assert.Contains(Get("Ready").GetComponent<Text>().text, Field<string[]>(Get("Ready").GetComponent<UIReadyPrompt>(), "prompts"));
    }
}
