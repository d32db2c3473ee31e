using System;
using QuanoLin.Mobile.Presentation.Infrastructure;
using Android.App;
using Android.Content;
using Android.Bluetooth;
using UtilsLite.Droid;

namespace QuanoLin.Mobile.Infrastructure
{
    /// <summary>
    /// Text provider
    /// </summary>
    public class TextProvider : ITextProvider
    {
        /// <summary>
        /// Android Context
        /// </summary>
        private readonly Context m_context;

        /// <summary>
        /// Initializes a new instance of the TextProvider class
        /// </summary>
        public TextProvider()
        {
            m_context = Application.Context;
        }

        /// <summary>
        /// Gets the unit of measure
        /// </summary>
        public string UnitOfMeasure()
        {
            return m_context.Resources.GetString(Resource.String.uom);
        }
    }
}
