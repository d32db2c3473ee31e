/*
 * Registers an enum mapping from home command ids to operation ids: ReloadHome is paired with
 * Reload, and five operation ids are marked as ignored, so they get no pairing here.
 */
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Presentation.Home;
using UtilsLite;

namespace QuanoLin.Mobile.Presentation.Infrastructure
{
    internal class AutoMapperConfigModule : AutoMapperConfigModuleBase
    {
        protected override void _RunOnce(params object[] args)
        {
            EnumMapper
                .CreateMap<eHomeCmdId, eOperationId>()
                .Ignore(eOperationId.TurnOn)
                .Ignore(eOperationId.TurnOff)
                .Ignore(eOperationId.SetProgMode)
                .Ignore(eOperationId.SetManualMode)
                .Ignore(eOperationId.SetNightMode)
                .Pair(eOperationId.ReloadHome).With(eHomeCmdId.Reload);
        }
    }
}
