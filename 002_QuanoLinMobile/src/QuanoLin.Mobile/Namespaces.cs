// Namespaces that files of the app import (`using`) but that hold no type of their own here:
// declaring them empty lets those `using` directives compile. The UtilsLite ones are declared empty in
// QuanoLin.Portable too (015's Core/Namespaces.cs), but an empty namespace does not reach another assembly.

namespace QuanoLin.Mobile.Bridge.Droid
{
}

namespace QuanoLin.Mobile.Entities.Extensions
{
}

namespace QuanoLin.Mobile.Entities.Velis.Commands
{
}

namespace QuanoLin.Mobile.NativeLib
{
}

namespace QuanoLin.Mobile.WidgetsLib.TimeProgramming
{
}

namespace UtilsLite.Android
{
}

namespace UtilsLite.Focus
{
}

namespace UtilsLite.Infrastructure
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

namespace UtilsLite.Threading.Extensions
{
}

namespace UtilsLite.TypeExt
{
}
