/*
 * Posts a gateway registration request to the v2/gwRegistrations endpoint once the token and
 * request are checked as non-null, and returns a result that carries no payload.
 */
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using UtilsLite;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Communications.Proxies
{
   public class GwRegistrationProxy : ProxyBase, IGwRegistrationProxy
   {
      public Task<ProxyResult<Null>> Register(AuthToken authToken, GwRegistrationRequestDTO request, string appId, CancellationToken cancellationToken)
      {
         Check.That<PreCondition>()
            .WithId("150707111129").IsNotNull(authToken)
            .WithId("150707111148").IsNotNull(request);

         // Null as the result type means only the response outcome is of interest; the request
         // object is passed as the POST payload.
         return Factory.Value.Create<Null>("v2/gwRegistrations").ExecutePostAsync(authToken, request, cancellationToken);
      }
   }
}
