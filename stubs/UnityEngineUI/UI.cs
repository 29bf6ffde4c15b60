// Stand-in for the Unity UI namespace (UnityEngine.UI), written for this project: GameController
// and DeviceBackButton say `using UnityEngine.UI;` but use nothing from it. A namespace exists for
// another assembly once it holds any type, even an internal one, so this empty internal class is
// all it takes to satisfy the using.
namespace UnityEngine.UI
{
	internal static class NamespaceAnchor { }
}
