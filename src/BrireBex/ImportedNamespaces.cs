// Namespaces that files import without taking a type from them; declared so the imports resolve.
namespace SelectLogging
{
}

namespace BrireBex.Enums
{
}

namespace BrireBex.Services
{
}
