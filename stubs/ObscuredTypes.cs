// Stand-in for the Anti-Cheat Toolkit's namespace CodeStage.AntiCheat.ObscuredTypes: UnityCallSDK
// imports it and uses nothing in it. Compiled with src/, since an empty namespace is seen only
// inside its own compilation.
namespace CodeStage.AntiCheat.ObscuredTypes
{
}
