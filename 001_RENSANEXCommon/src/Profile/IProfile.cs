/*
 * Splits profile access into a read-only lookup interface and one that also writes values.
 */
namespace RENSANEX.Common.Profile
{
    public interface IReadOnlyProfile
    {
        string GetValue(string section, string entry, string defaultValue);
    }

    public interface IProfile : IReadOnlyProfile
    {
        void SetValue(string section, string entry, object value);
    }
}
