using com.obritra.sdk;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of shared/JOBS.md, through the scripts as the scene and the SDK join them.
/// </summary>
public class JobTests : Scene
{
    [Fact]
    public void Start_FirstLaunchShowsTheUiAfterTheLoadingTime()
    {
        var init = Make("Init").AddComponent<LanlalinInitScript>();
        init._initObj = Make("Loading");
        init._back = Make("Back", false);
        init._uiRoot = Make("UI Root", false);
        init._controller = Make("Controller", false);
        init._ctr2 = Make("Controller2", false);

        Engine.Run(2.5f);
        Assert.Equal(new[] { "800" }, U3dPlugin.Calls);
        Assert.True(init._initObj.activeInHierarchy);
        Assert.False(init._uiRoot.activeInHierarchy);

        Engine.Run(0.2f);
        Assert.Equal(new[] { "800", "103", "500" }, U3dPlugin.Calls);
        Assert.False(init._initObj.activeInHierarchy);
        Assert.True(init._back.activeInHierarchy && init._uiRoot.activeInHierarchy);
        Assert.True(init._controller.activeInHierarchy && init._ctr2.activeInHierarchy);
        Assert.Equal("UnityCallSDK", Sdk.gameObject.name);
    }
}
