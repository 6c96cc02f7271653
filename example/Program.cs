// The start: plays the host's part. Unity would load the first scene and call
// LanlalinInitScript.Start; the Android SDK would answer. Statuses come as id=status arguments.
using System;
using com.obritra.sdk;
using UnityEngine;
using UnityEngine.SceneManagement;

foreach (var arg in args)
{
    var pair = arg.Split('=');
    U3dPlugin.States[pair[0]] = pair[1];
}

SceneManager.LoadScene(0);
GameObject Make(string name, bool active)
{
    var o = new GameObject(name);
    o.SetActive(active);
    return o;
}

var init = Make("Init", true).AddComponent<LanlalinInitScript>();
init._initObj = Make("Loading", true);
init._back = Make("Back", false);
init._uiRoot = Make("UI Root", false);
init._controller = Make("Controller", false);
init._ctr2 = Make("Controller2", false);
var label = init._uiRoot.AddComponent<UILabel>();
init._uiRoot.AddComponent<AboutCompanyName>().nameText = label;
var tel = init._uiRoot.AddComponent<NewAddTelCtr>();
tel._tel = Make("Tel", false);
tel._more = Make("More", false);

Engine.Run(60);

foreach (var o in new[] { init._initObj, init._back, init._uiRoot, init._controller, init._ctr2, tel._tel, tel._more })
    Console.WriteLine(o.name + ": " + (o.activeInHierarchy ? "active" : "inactive"));
Console.WriteLine("About label: " + label.text);
