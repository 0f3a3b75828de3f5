/*
 * Keeps one process-wide active culture, starting as ko-KR, and pushes it into registered resource
 * classes by setting their static Culture property through reflection. RegisterResourceClass
 * stores a type and sets its Culture at once; ChangeCulture picks the new culture, updates every
 * stored type, then raises OnCultureInfoChangedEventHandler. Errors from setting a property or
 * from a handler are written to Trace and swallowed, so one failing type does not stop the others
 * and the caller never sees the error.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Diagnostics;
using System.Resources;

using RENSANEX.Common;

namespace RENSANEX.Common.Localization
{
    public static class Localizer
    {
        public static class CultureCode
        {
            public static readonly string Korean = "ko-KR";
            public static readonly string English = "en-US";
        }
        /// <summary>
        /// Maps culture codes to CultureInfo objects; filled only by CreateCulture.
        /// </summary>
        static RENSANEX.Common.Data.GeneralDictionary GD_Culture { get; set; }
        /// <summary>
        /// Types passed to RegisterResourceClass, in order and with duplicates; ChangeCulture walks
        /// this list.
        /// </summary>
        static System.Collections.ArrayList AL_ResourceClassType { get; set; }

        public static System.Globalization.CultureInfo ActiveCultureInfo { get; private set; }
        public static System.Globalization.CultureInfo DefaultCultureInfo { get; private set; }

        // --------------------------------------------------------------------
        static Localizer()
        {
            OnCultureInfoChangedEventHandler = null;

            GD_Culture = new RENSANEX.Common.Data.GeneralDictionary();
            AL_ResourceClassType = new ArrayList();
            CreateCulture();
        }

        // --------------------------------------------------------------------
        static void CreateCulture()
        {
            GD_Culture.Clear();

            // Korean will be our default culture
            DefaultCultureInfo = new CultureInfo(CultureCode.Korean);
            ActiveCultureInfo = DefaultCultureInfo;

            // Add Korean culture
            GD_Culture[CultureCode.Korean] = DefaultCultureInfo;

            // Add English culture
            GD_Culture[CultureCode.English] = new CultureInfo(CultureCode.English);
        }

        // --------------------------------------------------------------------
        public static void ChangeCulture(string cultureCode)
        {
            // Do nothing if we dont have to change the culture
            string curCode = Localizer.ActiveCultureInfo.Name;
            // Exact, case-sensitive comparison with the active culture's Name, so passing "ko-KR"
            // right after startup returns here and raises no event.
            if (curCode.Equals(cultureCode))
                return;

            // Change the actual culture ... we keep the reference ourself
            ActiveCultureInfo = GD_Culture[cultureCode, DefaultCultureInfo] as CultureInfo;

            // Now we need to refresh the Static properties of the associated resource class
            foreach (Type resw in AL_ResourceClassType)
            {
                try
                {
                    // Looks for a static Culture property of any visibility; types without one
                    // stay in the list but are skipped.
                    PropertyInfo pinfo = resw.GetProperty("Culture", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                    if (pinfo != null)
                        pinfo.SetValue(null, ActiveCultureInfo, null);
                }
                catch (Exception e)
                {
                    System.Diagnostics.Trace.WriteLine(e.ToString());
                }
            }

            // Raise external event
            OnCultureInfoChangedEvent(new CultureInfoChangedEventArgs(Localizer.ActiveCultureInfo));
        }

        // --------------------------------------------------------------------
        public static void RegisterResourceClass(System.Type type)
        {
            // The type is kept even if setting Culture below fails, so later culture changes still
            // try it.
            AL_ResourceClassType.Add(type);

            // Now we need to refresh the Static properties of the associated resource class
            try
            {
                PropertyInfo pinfo = type.GetProperty("Culture", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (pinfo != null)
                    pinfo.SetValue(null, Localizer.ActiveCultureInfo, null);
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.ToString());
            }
        }

        // --------------------------------------------------------------------
        public static event CultureInfoChangedEventHandler OnCultureInfoChangedEventHandler;
        static void OnCultureInfoChangedEvent(CultureInfoChangedEventArgs e)
        {
            try
            {
                // A handler that throws ends the invocation, so handlers after it in the list are
                // not called; the exception is only traced.
                if (OnCultureInfoChangedEventHandler != null)
                    OnCultureInfoChangedEventHandler(e);
            }
            catch (Exception err)
            {
                System.Diagnostics.Trace.WriteLine(err.ToString());
            }
        }

    }
    /// <summary>
    /// Carries the newly active culture to OnCultureInfoChangedEventHandler subscribers.
    /// </summary>
    public class CultureInfoChangedEventArgs : System.EventArgs
    {
        public System.Globalization.CultureInfo cultureInfo
        {
            get;
            set;
        }

        public CultureInfoChangedEventArgs(CultureInfo CI)
        {
            this.cultureInfo = CI;
        }
    }
}
