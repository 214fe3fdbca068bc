// Stand-in for the namespaces of plugins that the game imports and never uses (Google Play Games, Lean Touch,
// Smart Localization, FenreLio): a namespace exists for C# only when it holds a type.
namespace GooglePlayGames
{
	class NamespaceMarker { }
}

namespace Lean.Common
{
	class NamespaceMarker { }
}

namespace Lean.Touch
{
	class NamespaceMarker { }
}

namespace SmartLocalization
{
	class NamespaceMarker { }
}

namespace FenreLio
{
	class NamespaceMarker { }
}
