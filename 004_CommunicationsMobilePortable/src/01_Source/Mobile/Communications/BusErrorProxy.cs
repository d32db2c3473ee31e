/*
 * Builds the GET and POST requests for one gateway's bus errors. Each method validates its
 * arguments and appends a query string to a versioned path. It then hands the path to the base
 * class's request factory together with the caller's token.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using QuanoLin.Mobile.Communications.Infrastructure.Extensions;
using UtilsLite;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Communications.Proxies
{
    public class BusErrorProxy : ProxyBase, IBusErrorProxy
    {
	    public Task<ProxyResult<List<BusErrorDTO>>> All(AuthToken authToken, string gatewayId,CultureInfo systemCulture,
                                                   CancellationToken cancellationToken)
	    {
		    // All four checks must pass before a request is built, and the first three ids match
		    // those in Reset.
		    Check.That<PreCondition>()
                .WithId("150903164238").IsNotNull(authToken)
                .WithId("150903164301").IsTrue(authToken.Authenticated)
                .WithId("150903164304").IsNotNullOrEmpty(gatewayId, true)
                .WithId("150903164307").IsNotNull(systemCulture);

		    QueryStringBuilderEx queryString = QueryStringBuilder();
		    queryString.GatewayId(gatewayId).Culture(systemCulture);

		    // The factory's GET task is returned without awaiting, so any failure surfaces to
		    // whoever awaits it.
		    return Factory.Create<List<BusErrorDTO>>("v2/busErrors" + queryString,false).ExecuteGetAsync(authToken,cancellationToken);
	    }

	    public Task<ProxyResult<Null>> Reset(AuthToken authToken, string gatewayId, int faultIndex, byte multiplicity,
	                                         CancellationToken cancellationToken)
	    {
		    Check.That<PreCondition>()
                .WithId("150903164238").IsNotNull(authToken)
                .WithId("150903164301").IsTrue(authToken.Authenticated)
                .WithId("150903164304").IsNotNullOrEmpty(gatewayId, true);

		    QueryStringBuilderEx queryString = QueryStringBuilder();
		    // Unlike All, no culture is sent; the fault index and multiplicity are added as query
		    // parameters instead.
		    queryString.GatewayId(gatewayId).FaultIndex(faultIndex).Multiplicity(multiplicity);

		    return Factory.Create<Null>("v2/busErrors/reset" + queryString,false).ExecutePostAsync(authToken, Null.Instance, cancellationToken);
	    }
    }
}
