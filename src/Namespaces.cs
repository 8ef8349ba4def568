// The namespaces that using lines name (CutInDemo, CutInEdDemo, CutInOpChara; GameMain) and that no
// class of the project belongs to: each holds an empty marker, so that the using line compiles.
namespace wgUnityTransform { static class NamespaceMarker { } }
namespace wgUtility.wgCollection { static class NamespaceMarker { } }
namespace wgGame { static class NamespaceMarker { } }
namespace gedanlevel { static class NamespaceMarker { } }
