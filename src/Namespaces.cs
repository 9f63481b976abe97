// The game's own namespaces that files import without using a type from them.
namespace DEFINE { }
namespace DATABASE { }
