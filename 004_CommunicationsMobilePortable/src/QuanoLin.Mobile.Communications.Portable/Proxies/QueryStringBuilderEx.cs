/*
 * Extends the base query string builder with one fluent setter per query parameter that the
 * proxies send, each writing its value under a fixed parameter name through AddOrReplace. The base
 * class is built with the UrlEncode function from IHttpUtils, so encoding is delegated to it.
 * Setters return the builder, so calls can be chained and the result appended to a route string.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using System.Globalization;
using BrineNex.Common.Communications.Models;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
using UtilsLite.Web;

namespace QuanoLin.Mobile.Communications.Proxies
{
   public class QueryStringBuilderEx:QueryStringBuilder
   {
      public QueryStringBuilderEx(IHttpUtils httpUtils):base(httpUtils.UrlEncode)
      {
      }

      /// <summary>
      /// This setter returns the base QueryStringBuilder type, so later calls in the same chain can
      /// use only base class members.
      /// </summary>
      public QueryStringBuilder AppId([CanBeNull] string appId)
      {
         AddOrReplace("appId", appId);
         return this;
      }

      public QueryStringBuilderEx Name([CanBeNull] string name)
      {
         AddOrReplace("name", name);
         return this;
      }

      public QueryStringBuilderEx GatewayId([CanBeNull] string gatewayId)
      {
         AddOrReplace("gatewayId", gatewayId);
         return this;
      }

      public QueryStringBuilderEx FaultIndex(int faultIndex)
      {
         AddOrReplace("faultIndex", faultIndex);
         return this;
      }

      public QueryStringBuilderEx Multiplicity(int multiplicity)
      {
         AddOrReplace("multiplicity", multiplicity);
         return this;
      }

      public QueryStringBuilderEx Culture([CanBeNull] CultureInfo culture)
      {
         // A null culture still writes the culture parameter, with an empty value, instead of
         // leaving it out; otherwise the culture name such as "it-IT" is sent.
         var item = string.Empty;
         if (culture != null)
         {
            item = culture.Name;
         }
         AddOrReplace("culture", item);
         return this;
      }

      public QueryStringBuilderEx EnergyUsages([CanBeNull] IEnumerable<eEnergyUsageDTO> usages)
      {
         // The usages are joined into one comma-separated value; a null sequence writes an empty
         // usages value.
         if (usages != null)
         {
            var enums = usages.ToCommaSeparatedString();
            AddOrReplace("usages", enums);
         }
         else
         {
            AddOrReplace("usages", string.Empty);
         }
         return this;
      }

      public QueryStringBuilderEx AcceptGdprTermsAndConds([NotNull] bool gdprTermsAndConditions)
      {
         // The flag is sent as the letter "y" for true and "n" for false.
         AddOrReplace("acceptGdprTermsAndConds", gdprTermsAndConditions ? "y" : "n");
         return this;
      }

      public QueryStringBuilderEx AuthToken(string authToken)
      {
         // Unlike the other setters, this one rejects a null or empty token before anything is
         // added.
         Check.That<PreCondition>().WithId("170413112003").IsNotNullOrEmpty(authToken);
         AddOrReplace("authToken", authToken);
         return this;
      }

      public QueryStringBuilderEx WheType(eWheTypeDTO wheTypeDTO)
      {
         AddOrReplace("wheType", wheTypeDTO);
         return this;
      }

      public QueryStringBuilderEx Latitude(double latitude)
      {
         // The invariant culture keeps a dot as the decimal separator, so 45.5 is sent as "45.5"
         // even when the device culture would format it as "45,5".
         AddOrReplace("latitude", latitude.ToString(CultureInfo.InvariantCulture));
         return this;
      }

      public QueryStringBuilderEx Longitude(double longitude)
      {
         AddOrReplace("longitude", longitude.ToString(CultureInfo.InvariantCulture));
         return this;
      }
   }
}
