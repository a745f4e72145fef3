// Stand-in for UniTask (Cysharp.Threading.Tasks; not UniTask itself): the game imports these
// namespaces and calls nothing in them, so each holds one empty marker.
namespace Cysharp.Threading.Tasks { public static class UniTaskNamespace { } }
namespace Cysharp.Threading.Tasks.Linq { public static class UniTaskLinqNamespace { } }
