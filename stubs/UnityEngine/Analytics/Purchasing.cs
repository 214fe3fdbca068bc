// Stand-in for the UnityEngine.Purchasing namespace (not Unity's code): the game imports it and names none of its types.
namespace UnityEngine.Purchasing
{
	// a namespace exists for C# only when it holds a type
	class NamespaceMarker { }
}
