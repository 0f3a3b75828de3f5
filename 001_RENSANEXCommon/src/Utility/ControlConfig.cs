/*
 * Keeps per-user UI settings in User\ControlConfig.ini under the application folder, through one
 * static profile shared by every caller. Initialize opens the profile and creates the User and
 * Documents folders, and the get and set methods start it lazily when needed. FoldingPanel and
 * Grid_Print settings are keyed by user id, screen and control. The id passed to
 * Initialize(string) therefore shapes every key used after it.
 */
using System;
using System.IO;
using Microsoft.Win32;
using RENSANEX.Common.Profile;


namespace RENSANEX.Common.Utility
{
    public static class ControlConfig
    {
        #region Control Config Constant

        //INI File 정보
        private static IProfile _profile = null;
        private static string _USER_ID = string.Empty;

        #endregion Control Config Constant

        #region Initialize ControlConfig

        public static int Initialize(string sUserId)
        {
            try
            {
                // The id is stored before the inner call, so it stays set even when opening the
                // INI fails and -91 is returned.
                _USER_ID = sUserId;
                return ControlConfig.Initialize();
            }
            catch (Exception)
            {
                return -91;
            }
        }
        /// <summary>
        /// Returns 0 on success and -91 on any exception. Folders are created only when absent.
        /// </summary>
        public static int Initialize()
        {
            try
            {
                string sConfigFile = "ControlConfig.ini";
                string sUserDir = SystemHelper.GetAppDirectory() + @"\User";
                if (!Directory.Exists(sUserDir)) Directory.CreateDirectory(sUserDir);
                string inipath = sUserDir + @"\" + sConfigFile;

                // Replaces any earlier profile, so each call to Initialize points all later reads
                // and writes at a fresh Ini object for the same path.
                _profile = new Ini(inipath);

                string docPath = SystemHelper.GetAppDirectory() + @"\Documents";

                if (!Directory.Exists(docPath)) Directory.CreateDirectory(docPath);

            }
            catch (Exception)
            {
                return -91;
            }
            return 0;
        }

        #endregion Initialize ControlConfig

        #region 사용자 기본설정 (section, key, value)

        public static string GetValue(string sSection, string sKey, string sDefault)
        {
            // Lazy start keeps the user id set earlier, or the empty one if Initialize(string) was
            // never called. When the INI cannot be opened, sDefault is returned.
            if (_profile == null) Initialize();
            if (_profile == null) return sDefault;

            // An empty or null section gives an empty string, not sDefault.
            if (String.IsNullOrEmpty(sSection)) return String.Empty;

            string sReturn = _profile.GetValue(sSection, sKey, sDefault);

            return sReturn;
        }
        public static void SetValue(string sSection, string sKey, string sValue)
        {
            if (_profile == null) Initialize();
            // If the profile is still missing after the retry, the write is silently dropped.
            if (_profile == null) return;
            _profile.SetValue(sSection, sKey, sValue);
        }

        #endregion 사용자 기본설정 (section, key, value)

        #region FoldingPanel 구분자

        public static string GetValueFoldingPanel(string sScreenNm, string sCtrlNm)
        {
            // Example key: user U1, screen Main and control pnl1 give U1_Main_pnl1. With no user
            // id set, the key is _Main_pnl1.
            string sKey = string.Format("{0}_{1}_{2}", _USER_ID, sScreenNm, sCtrlNm);
            // Returns the stored OPEN or CLOSE text unchanged, with an empty string passed as the
            // default, so callers interpret the value themselves.
            string sVal = GetValue("FoldingPanel", sKey, "");

            return sVal;
        }

        public static void SetValueFoldingPanel(string sScreenNm, string sCtrlNm, bool bVal)
        {
            string sKey = string.Format("{0}_{1}_{2}", _USER_ID, sScreenNm, sCtrlNm);
            string value = bVal ? "OPEN" : "CLOSE";
            SetValue("FoldingPanel", sKey, value);
        }

        #endregion FoldingPanel 구분자

        #region Grid Print 구분자

        public static string GetGridPrintOption(string sScreenNm, string sCtrlNm)
        {
            string sKey = string.Format("{0}_{1}_{2}", _USER_ID, sScreenNm, sCtrlNm);
            string sVal = GetValue("Grid_Print", sKey, "");

            return sVal;
        }
        /// <summary>
        /// sVal is stored unchanged in the Grid_Print section, with the same key scheme as the
        /// folding panel settings.
        /// </summary>
        public static void SetGridPrintOption(string sScreenNm, string sCtrlNm, string sVal)
        {
            string sKey = string.Format("{0}_{1}_{2}", _USER_ID, sScreenNm, sCtrlNm);
            SetValue("Grid_Print", sKey, sVal);
        }

        #endregion Grid Print 구분자

    }
}
