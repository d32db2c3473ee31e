/*
 * Supplies user-facing texts for a settings screen: the constructor fills each writable property
 * of the runtime type with text derived from that property's own name, while the two error
 * messages are read from Android string resources on each access.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using QuanoLin.Mobile.Presentation.SlpSettings;
using UtilsLite.Extensions;
using UtilsLite.Reflection;

namespace QuanoLin.Mobile.Infrastructure
{
    public class SlpAdvSettingsTextProvider : ISlpAdvSettingsTextProvider
    {
        /// <exception cref="PlatformNotSupportedException"/>
        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        public SlpAdvSettingsTextProvider()
        {
            // GetType() returns the runtime type, so writable properties declared by subclasses
            // are filled too.
            foreach (var property in ReflectionHelper.Properties(GetType(), prop => prop.CanWrite))
            {
                string input = property.Name.SpaceCamelCases().ToLower();

                property.Setter(this, input);
            }
        }

        public string MsgInternetUnreachable => Android.App.Application.Context
            .GetText(Resource.String.MsgErrInternetUnreachable);

        public string MsgServerError => Android.App.Application.Context.GetText(Resource.String.MsgErrServerError);
    }
}
