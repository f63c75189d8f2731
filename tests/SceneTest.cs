/*
 * Resets static game state, builds a fresh GameScene and steps the engine in fixed 1/60 s frames.
 * Helpers then find scene objects by a path of names, read non-public fields by reflection, and
 * send submit or click events through the current EventSystem. The constructor clears saved prefs
 * before loading. Tests run serially because the state is shared.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from the example's game scene, freshly loaded, with the match state cleared.
/// </summary>
public abstract class SceneTest
{
    protected GameScene scene;

    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        Load();
    }

    protected void Load()
    {
        Engine.Clear();
        ReInput.controllers.SetLastActiveController(null);
        GameData.isPaused = false;
        GameData.playerPoints = new int[2];
        GameData.ResetWins();
        GameData.winningPlayer = -1;
        UILevelSelectSelector.currentLevelIndex = 0;
        Screenshake.currentVector = new Vector2(0, 0);
        Screenshake.curGrindLength = 0;
        scene = new GameScene();
        Frames(1);
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            // Frames(60) advances one simulated second.
            Engine.Frame(1 / 60f);
        }
    }

    // An object under the scene by its path of names, shown or not.
    protected GameObject Get(params string[] path)
    {
        Transform found = scene.root.transform;
        foreach (string name in path)
        {
            // Each name matches the first descendant at any depth, in preorder, not only a direct
            // child; First throws when nothing matches.
            found = All(found).First(t => t.name == name);
        }
        return found.gameObject;
    }

    private static IEnumerable<Transform> All(Transform parent)
    {
        return parent.Cast<Transform>().SelectMany(child => new[] { child }.Concat(All(child)));
    }

    protected static T Field<T>(object target, string name)
    {
        // Only the runtime type's own non-public instance fields are found; a missing name leaves
        // GetField null and GetValue throws.
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    protected static GameObject Selected => EventSystem.current.currentSelectedGameObject;

    protected static void Submit(GameObject target)
    {
        ExecuteEvents.Execute(target, new BaseEventData(EventSystem.current), ExecuteEvents.submitHandler);
    }

    protected static void Click(GameObject target)
    {
        ExecuteEvents.Execute(target, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
    }
}
