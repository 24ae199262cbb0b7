// Stand-in markers: these namespaces are only named in using lines (TextMesh Pro, the Tapjoy SDK
// and an Assets.Scripts folder), so each needs a type to exist.
namespace TMPro
{
	internal static class Marker
	{
	}
}

namespace Tapjoy
{
	internal static class Marker
	{
	}
}

namespace Assets.Scripts
{
	internal static class Marker
	{
	}
}
