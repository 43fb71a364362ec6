// Stands in for the engine's UI and event namespaces, which the scripts only name in using lines.
namespace UnityEngine.UI {
	internal static class UINamespace { }
}

namespace UnityEngine.Events {
	internal static class EventsNamespace { }
}
