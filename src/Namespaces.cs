// The namespaces that the scripts name in their using lines; no type of theirs is used.
namespace Data { static class Namespace { } }
namespace Stores { static class Namespace { } }
