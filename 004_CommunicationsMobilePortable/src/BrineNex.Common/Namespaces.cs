// Namespaces that the code imports but takes no type from: they only have to exist.

namespace BrineNex.Common.Communications.Api3pModels { }

namespace BrineNex.Common.Communications.CustomCommEnums { }

namespace BrineNex.Common.Communications.Infrastructure { }

namespace BrineNex.Common.Communications.Models.BX { }

namespace BrineNex.Common.Communications.Models.Devices { }

namespace BrineNex.Common.Communications.Portable { }

namespace BrineNex.Common.Communications.Protocol { }

namespace BrineNex.Common.Communications.Proxies { }

namespace BrineNex.Common.Communications.Utility { }
