// Namespaces that the content plug-ins import without using anything from them; each needs one type to exist.
namespace ZALDEFEN.ContentsViewer.Content.Content { internal class NamespaceAnchor { } }
namespace ZALDEFEN.ContentsViewer.Content.Content.ContentBase { internal class NamespaceAnchor { } }
namespace ZALDEFEN.ContentsViewer.Content.Content.ContentData { internal class NamespaceAnchor { } }
