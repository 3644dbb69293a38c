namespace SYSATIX.Extensions
{
}

namespace SYSATIX.Utilities
{
}

namespace SYSATIX.Platform
{
}
