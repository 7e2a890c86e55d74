// Namespaces the scripts import; nothing in them is used.
namespace ConstDataEnum { }

namespace DHTutorial { }
