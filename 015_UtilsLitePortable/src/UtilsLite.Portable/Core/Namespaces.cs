// Namespaces that the code imports (`using`) but that hold no type of their own here:
// declaring them empty lets those `using` directives compile.

namespace UtilsLite.Android
{
}

namespace UtilsLite.Async
{
}

namespace UtilsLite.Conditionals
{
}

namespace UtilsLite.Conversion
{
}

namespace UtilsLite.Diagnostics.Aspects
{
}

namespace UtilsLite.Errors
{
}

namespace UtilsLite.Extensions.Linq
{
}

namespace UtilsLite.Focus
{
}

namespace UtilsLite.Helpers
{
}

namespace UtilsLite.Infrastructure
{
}

namespace UtilsLite.Injection
{
}

namespace UtilsLite.Interfaces
{
}

namespace UtilsLite.Logging
{
}

namespace UtilsLite.Logging.Droid
{
}

namespace UtilsLite.Os
{
}

namespace UtilsLite.Patterns.Events
{
}

namespace UtilsLite.Portable.Extensions
{
}

namespace UtilsLite.Presentation.Interfaces.Localization
{
}

namespace UtilsLite.Public
{
}

namespace UtilsLite.TaskCompletionAdapters
{
}

namespace UtilsLite.Threading.Extensions
{
}

namespace UtilsLite.TypeExt
{
}

namespace UtilsLite.Utility.Logging
{
}
