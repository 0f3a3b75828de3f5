namespace RENSANEX.Common.Localization;

/// <summary>
///     Delegator class for the CultureInfoChangedEventHandler event.
/// </summary>
public delegate void CultureInfoChangedEventHandler(CultureInfoChangedEventArgs e);
