// Namespaces the sources name in using directives; no type of them is used.
namespace CdsLib
{
}

namespace Publish.Format
{
}

namespace Publish.Format.Section
{
}
