using System.Linq;
using com.obritra.sdk;
using com.unity3d.player;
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

    protected static string[] Calls => U3dPlugin.Calls.ToArray();

    protected static void Status(string id, string state)
    {
        U3dPlugin.States[id] = state;
    }

    /// <summary>The Android side's message to the SDK object's SDKCallU3D (made if not there), delivered on the next frame.</summary>
    protected static void Reply(string message)
    {
        UnityPlayer.UnitySendMessage(Sdk.gameObject.name, "SDKCallU3D", message);
        Engine.Run(0.02f);
    }

    protected static GameObject Make(string name, bool active = true)
    {
        var o = new GameObject(name);
        o.SetActive(active);
        return o;
    }

    /// <summary>The start scene as LanlalinInitScript's fields name it.</summary>
    protected static LanlalinInitScript StartScene()
    {
        var init = Make("Init").AddComponent<LanlalinInitScript>();
        init._initObj = Make("Loading");
        init._back = Make("Back", false);
        init._uiRoot = Make("UI Root", false);
        init._controller = Make("Controller", false);
        init._ctr2 = Make("Controller2", false);
        return init;
    }

    protected static bool UiShown(LanlalinInitScript init)
    {
        return new[] { init._back, init._uiRoot, init._controller, init._ctr2 }.All(o => o.activeInHierarchy)
            && !init._initObj.activeInHierarchy;
    }
}
