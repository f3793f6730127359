/*
 * Contract for configuration pages: load and save settings, and expose names and a tree image key.
 */
namespace beltatra.Admin.ConfigurationPages
{
    public interface IConfigPage
    {
        void LoadConfig(); 
        void SaveConfig();

        string PageName { get; }
        string ShortName { get; }
        string TreeImageKey { get; }
    }
}
