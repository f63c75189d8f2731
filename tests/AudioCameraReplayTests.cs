/*
 * Drives a loaded scene through its menus and frames and checks audio, camera and replay features
 * by their outcomes: mixer levels in decibels and saved preferences, level bar colours, which
 * music parts play, screenshake offsets, the pause blur, and the recorded replay and its GIF. Each
 * test switches menus with scene.menus.SwitchMenu, steps time with Frames and reads private fields
 * by name through Field. Renaming any of those fields therefore breaks these tests. The frame
 * counts assume 60 frames a second, so one second of replay at 15 frames a second takes 60 frames.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Moments;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class AudioCameraReplayTests : SceneTest
{
    /// <summary>
    /// Reads the audio manager's private AudioMixer by field name and returns the value GetFloat
    /// writes for the exposed parameter.
    /// </summary>
    private float Volume(string mixer, string parameter)
    {
        Field<AudioMixer>(scene.audioManager, mixer).GetFloat(parameter, out float value);
        return value;
    }

    [Fact]
    public void VolumeLoadsSavedLevelsSetsTheMixersInDecibelsAndSavesChanges()
    {
        // Music is saved at level 0 and sound is left unsaved. The asserts fit 8 dB per level from
        // -80 dB at 0: 0 gives -80, the default sound level 5 gives -40, and 6 gives -32.
        PlayerPrefs.SetInt("Music Vol", 0);
        Load();
        Assert.Equal(-80, Volume("musicMixer", "Music Vol"));
        Assert.Equal(-40, Volume("soundMixer", "Sound Vol"));
        scene.menus.SwitchMenu("Options");
        UILevels sound = Get("Sound").GetComponent<UILevels>();
        sound.IncreaseLevel();
        Assert.Equal(-32, Volume("soundMixer", "Sound Vol"), 3);
        // Each change is saved at once as an int under the same key as the mixer parameter.
        Assert.Equal(6, PlayerPrefs.GetInt("Sound Vol", 0));
        sound.DecreaseLevel();
        Assert.Equal(-40, Volume("soundMixer", "Sound Vol"), 3);
        Assert.Equal(5, PlayerPrefs.GetInt("Sound Vol", 0));
    }

    [Fact]
    public void LevelsStepWrapAndColourTheirSegments()
    {
        scene.menus.SwitchMenu("Options");
        UILevels levels = Get("Sound").GetComponent<UILevels>();
        // Reads the colour of each child segment of the level bar, in child order.
        Color[] Colours() => levels.levelRect.Cast<Transform>().Select(segment => segment.GetComponent<Image>().color).ToArray();
        // Ten segments at the default level 5: the lit ones are white and the rest gray.
        Assert.Equal(Enumerable.Repeat(Color.white, 5).Concat(Enumerable.Repeat(Color.gray, 5)), Colours());
        // Stepping above 10 wraps to 0, and stepping below 0 wraps back to 10.
        levels.SetLevel(10);
        levels.IncreaseLevel();
        Assert.Equal(0, levels.currentValue);
        Assert.All(Colours(), colour => Assert.Equal(Color.gray, colour));
        levels.DecreaseLevel();
        Assert.Equal(10, levels.currentValue);
        Assert.All(Colours(), colour => Assert.Equal(Color.white, colour));
        // From 10 down to 9, only the tenth segment, index 9, turns gray.
        levels.DecreaseLevel();
        Assert.Equal(Color.gray, Colours()[9]);
    }

    [Fact]
    public void MusicPartsStartInTheGameAndNearTheWinAndEndInTheMainMenu()
    {
        AudioSource part1 = Field<AudioSource>(scene.music, "part1"), part2 = Field<AudioSource>(scene.music, "part2"), part3 = Field<AudioSource>(scene.music, "part3");
        scene.menus.SwitchMenu("Game");
        Assert.True(part1.isPlaying && part2.isPlaying);
        Assert.False(part3.isPlaying);
        // A player reaching 4 points starts the third part within one frame.
        GameData.playerPoints[1] = 4;
        Frames(1);
        Assert.True(part3.isPlaying);
        // Back in the main menu, only the first part keeps playing.
        scene.menus.SwitchMenu("Main");
        Assert.False(part2.isPlaying || part3.isPlaying);
        Assert.True(part1.isPlaying);
    }

    [Fact]
    public void ScreenshakePushesAwayCapsAndReturnsToTheCentre()
    {
        Transform cam = Camera.main.transform;
        // A kick of 16 along x with 1 sets the vector to -4, so the offset points against the
        // kick.
        Screenshake.AddKick(new Vector2(16, 0), 1);
        Assert.Equal(-4, Screenshake.currentVector.x, 3);
        Frames(1);
        Assert.True(cam.position.x < 0);
        // A huge kick is capped: the vector's length stops at 20 whatever the force.
        Screenshake.AddKick(new Vector2(0, -1000), 100);
        Assert.Equal(20, Screenshake.currentVector.magnitude, 3);
        // After 300 frames, the camera is back within 0.01 of the centre on both axes.
        Frames(300);
        Assert.True(Mathf.Abs(cam.position.x) < 0.01f && Mathf.Abs(cam.position.y) < 0.01f);

        // A grind kicks for its time; a shorter one does not cut it short.
        Screenshake.addGrind(0.5f);
        Screenshake.addGrind(0.2f);
        // 6 frames at 1/60 s take 0.1 s off the 0.5 s grind, leaving 0.4, so the later 0.2 s
        // request changed nothing.
        Frames(6);
        Assert.True(Screenshake.currentVector.magnitude > 0);
        Assert.Equal(0.4f, Screenshake.curGrindLength, 3);
        // 30 more frames, 0.5 s, run the rest of the grind out.
        Frames(30);
        Assert.True(Screenshake.curGrindLength <= 0);
    }

    [Fact]
    public void CameraBlurEasesInWhenPausedAndOutAfter()
    {
        BlurOptimized effect = Camera.main.GetComponent<BlurOptimized>();
        scene.menus.SwitchMenu("Game");
        Frames(10);
        Assert.False(effect.enabled);
        scene.menus.SwitchMenu("Pause");
        // Pausing turns the blur on and grows its size: 1.2 after 5 frames and the full 3 after
        // 15.
        Frames(5);
        Assert.True(effect.enabled);
        Assert.Equal(1.2f, effect.blurSize, 3);
        Frames(10);
        Assert.Equal(3, effect.blurSize, 3);
        scene.menus.SwitchMenu("Game");
        // On resume, the blur shrinks but stays on for at least 8 frames and is off by 12.
        Frames(8);
        Assert.True(effect.enabled);
        Frames(4);
        Assert.False(effect.enabled);
    }

    [Fact]
    public void ReplayRecordsTheRoundPlaysItBackAndSavesAGif()
    {
        Recorder recorder = scene.recorder;
        scene.menus.SwitchMenu("Game");
        Assert.Equal(RecorderState.Recording, recorder.State);
        Frames(60);
        scene.menus.SwitchMenu("Results");
        Assert.Equal(RecorderState.Paused, recorder.State);
        RawImage display = Get("Replay View").GetComponent<RawImage>();
        // Samples the view once per frame, 31 times, so the 15-frame loop is seen twice plus one
        // frame.
        Texture[] shown = Enumerable.Range(0, 31).Select(i => { Frames(1); return display.texture; }).ToArray();
        // 1 s at 15 frames a second, shown in order and again from the first.
        Assert.Equal(15, shown.Distinct().Count());
        Assert.Equal(shown.Take(15), shown.Skip(15).Take(15));

        // Flushed when a new recording starts, and shown from its first frame.
        scene.menus.SwitchMenu("Game");
        // 8 frames of play at one capture every 4 frames (15 a second at 60) leave 2 kept frames,
        // with none left from the first round.
        Frames(8);
        scene.menus.SwitchMenu("Results");
        Frames(1);
        List<RenderTexture> kept = Field<List<RenderTexture>>(recorder, "frames");
        Assert.Equal(2, kept.Count);
        Assert.Same(kept[0], display.texture);

        // Saving goes to a freshly emptied temp folder so exactly one GIF can be counted
        // afterwards.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "GameTests");
        if (Directory.Exists(Application.persistentDataPath)) Directory.Delete(Application.persistentDataPath, true);
        int saved = 0;
        Get("Results").GetComponent<UIReplaySave>().OnSaveComplete.AddListener(() => saved++);
        Text status = Get("Save Text").GetComponent<Text>();
        Submit(Get("Results", "Save"));
        Assert.Equal("Saving...", status.text);
        // The save finishes later: this waits up to 500 rounds of 10 ms plus one frame, about 5 s,
        // for the completion event.
        for (int i = 0; i < 500 && saved == 0; i++)
        {
            System.Threading.Thread.Sleep(10);
            Frames(1);
        }
        // Extra frames after completion check that the event is not raised a second time.
        Frames(5);
        Assert.Equal(1, saved);
        Assert.Single(Directory.GetFiles(Application.persistentDataPath, "*.gif"));
    }
}
