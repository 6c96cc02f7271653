using com.obritra.sdk;
using UnityEngine;
using Xunit;

// The stand-ins are one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test begins with a new player, an SDK that answers "0" for every id, and new game state.
/// </summary>
public abstract class Scene
{
    protected Scene()
    {
        Engine.Reset();
        U3dPlugin.States.Clear();
        U3dPlugin.Calls.Clear();
        U3dPlugin.TimeInterval = "";
        Master.Stats = new Stats();
        Master.Gameplay = new Gameplay();
        Master.UIMenu = null;
    }

    protected static UnityCallSDK Sdk => Singleton<UnityCallSDK>.Instance;

    protected static GameObject Make(string name, bool active = true)
    {
        var o = new GameObject(name);
        o.SetActive(active);
        return o;
    }
}
