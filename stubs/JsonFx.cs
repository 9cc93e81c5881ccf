// Stand-in for JsonFx: only the namespace that Main_Script.cs names; nothing in it is called.
namespace JsonFx.Json {
	internal static class JsonFxNamespace {}
}
