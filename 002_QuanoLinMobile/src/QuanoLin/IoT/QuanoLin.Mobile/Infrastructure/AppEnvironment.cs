/*
 * Reports the app's runtime environment. The operating system is given at construction and must be
 * a defined value of its enum. The culture is read from SystemCulture on every access, so it
 * reflects any later call to SystemCulture.Update.
 */
namespace QuanoLin.Mobile.Infrastructure
{
    using System;
    using System.Globalization;

    using BrineNex.Common.Communications;
    using BrineNex.Common.Communications.Models;

    using QuanoLin.Mobile.Core.Infrastructure;

    using UtilsLite.Diagnostics;
    
    public class AppEnvironment : IAppEnvironment
    {
        public AppEnvironment(eMobileOperatingSystemDTO operatingSystem)
        {
            Check.That<PreCondition>().WithId("181207085506").IsTrue(UtilsLite.EnumUtils.IsValid(operatingSystem));
            m_operatingSystem = operatingSystem;
        }

        public CultureInfo SystemCulture
        {
            get
            {
                return Infrastructure.SystemCulture.Current;
            }
        }

        public eMobileOperatingSystemDTO OperatingSystem
        {
            get
            {
                return m_operatingSystem;
            }
        }

        private readonly eMobileOperatingSystemDTO m_operatingSystem;
    }
}
