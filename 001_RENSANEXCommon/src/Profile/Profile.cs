/*
 * Holds a profile's name and read-only flag, and wraps each write in change events for derived
 * stores. A writer such as Ini.SetValue follows a fixed order. It calls VerifyNotReadOnly and
 * VerifyName first. It then calls RaiseChangeEvent with changing true and writes only if that
 * returns true. After the write, it calls RaiseChangeEvent again with changing false to raise
 * Changed.
 */
using System;

using RENSANEX.Common.Patterns.Specialized;

namespace RENSANEX.Common.Profile
{
    /// <summary>
    /// Base of the profiles: a named store of section/entry values that announces its changes.
    /// </summary>
    public abstract class Profile : IProfile
    {
        string m_name;

        protected Profile() { }

        protected Profile(string name)
        {
            m_name = name;
        }

        /// <summary>
        /// Copies the name and the read-only flag; event handlers stay with the source profile.
        /// </summary>
        protected Profile(Profile profile)
        {
            m_name = profile.m_name;
            ReadOnly = profile.ReadOnly;
        }

        public string Name
        {
            get { return m_name; }
        }

        public bool ReadOnly { get; set; }

        public event ProfileChangingHandler Changing;
        public event ProfileChangedHandler Changed;

        public abstract string GetValue(string section, string entry, string defaultValue);
        public abstract void SetValue(string section, string entry, object value);

        protected void VerifyName()
        {
            if (string.IsNullOrEmpty(m_name))
                throw new InvalidOperationException("Profile name is not set.");
        }

        protected void VerifyNotReadOnly()
        {
            if (ReadOnly)
                throw new InvalidOperationException("Profile is read-only: " + m_name);
        }

        /// <summary>
        /// Raises Changing (changing true) or Changed; false when a Changing handler blocked the change.
        /// </summary>
        protected bool RaiseChangeEvent(bool changing, ProfileChangeType changeType, string section, string entry, object value)
        {
            if (changing)
            {
                // With no Changing handlers, nothing can block the change.
                if (Changing == null) return true;
                ProfileChangingArgs e = new ProfileChangingArgs(changeType, section, entry, value);
                // Every Changing handler gets the same args object, so the last handler that sets
                // IsModified decides the result.
                Changing(this, e);
                return e.IsModified;
            }
            if (Changed != null)
                Changed(this, new ProfileChangedArgs(changeType, section, entry, value));
            return true;
        }
    }
}
