namespace talvariaCommon { internal class NamespaceAnchor { } }
