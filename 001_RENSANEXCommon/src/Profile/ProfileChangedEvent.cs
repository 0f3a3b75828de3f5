using RENSANEX.Common.Patterns.Specialized;

namespace RENSANEX.Common.Profile;

/// <summary>
///     Handles the event generated after any profile has performed a change on its data.
///     Consider this event before the profile has effectively save its data because is generated
///     from the point the change has been performed.
/// </summary>
public delegate void ProfileChangedHandler(object sender, ProfileChangedArgs e);
