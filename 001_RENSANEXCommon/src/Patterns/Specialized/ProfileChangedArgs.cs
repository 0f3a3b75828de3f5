using System;

using RENSANEX.Common.Profile;

namespace RENSANEX.Common.Patterns.Specialized
{
    /// <summary>
    /// What a profile changed: the kind of change, the section, the entry and the new value.
    /// </summary>
    public class ProfileChangedArgs : EventArgs
    {
        public ProfileChangedArgs(ProfileChangeType changeType, string section, string entry, object value)
        {
            ChangeType = changeType;
            Section = section;
            Entry = entry;
            Value = value;
        }

        public ProfileChangeType ChangeType { get; private set; }
        public string Section { get; private set; }
        public string Entry { get; private set; }
        public object Value { get; private set; }
    }

    /// <summary>
    /// Raised before a change is written; a handler that sets IsModified to false blocks it.
    /// </summary>
    public class ProfileChangingArgs : ProfileChangedArgs
    {
        public ProfileChangingArgs(ProfileChangeType changeType, string section, string entry, object value)
            : base(changeType, section, entry, value)
        {
            IsModified = true;
        }

        public bool IsModified { get; set; }
    }
}
