// Namespaces that the programs import without using anything from them; each needs one type to exist.
namespace ZalraRia.Navi { internal class NamespaceAnchor { } }
namespace ZalraRia.Data { internal class NamespaceAnchor { } }
namespace ZalraRia.Windows.Forms.Data { internal class NamespaceAnchor { } }
