using System.Linq;
using UnityEngine;
using Xunit;

// The tests share the engine's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a scene as the host does: the host's scene code, built through the engine stand-in,
/// on a blank save.
/// </summary>
static class Harness
{
    /// <summary>Starts the scene with that build index on a blank save, after save has run.</summary>
    public static void Load(int scene, System.Action save = null)
    {
        Engine.Reset();
        Engine.SceneBuilder = Scenes.Build;
        Random.InitState(7);
        if (save != null)
        {
            save();
        }
        Engine.LoadScene(scene);
        Engine.Frame();
    }

    /// <summary>
    /// A game of that mode, past the first-play opening; a regular game's waves are held back, as
    /// the tutorial's button does, so that only what a test spawns comes.
    /// </summary>
    public static void Game(int mode, System.Action save = null)
    {
        Load(2, () =>
        {
            PlayerPrefs.SetInt("CurrentGamemode", mode);
            PlayerPrefs.SetInt("FirstPlay", 1);
            if (save != null)
            {
                save();
            }
        });
        SpawnEnnemi.Instance.SetTutoTrue();
    }

    public static T Find<T>() where T : Component
    {
        return Engine.Objects.Select(o => o.GetComponent<T>()).First(c => c != null && c.gameObject.activeInHierarchy);
    }

    public static GameObject Named(string name)
    {
        return Engine.Objects.First(o => o.name == name);
    }
}
