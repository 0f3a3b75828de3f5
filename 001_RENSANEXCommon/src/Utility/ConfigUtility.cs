/*
 * Reads and writes appSettings entries in .NET configuration files. The static GetValue overloads
 * read the running application's own config through AppSettingsReader. The instance methods
 * instead open a named file under SystemDirectory or UserDirectory with
 * OpenMappedExeConfiguration. The constructor sets both directories from the executing assembly's
 * location, so the instance methods rely on a constructed instance or on properties set
 * afterwards. Every read turns any failure into the caller's default, and every write only traces
 * its failure, so the read and write methods never pass an exception to the caller.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Configuration;


namespace RENSANEX.Common.Utility
{
	public class ConfigUtility
	{
		// Constructor ///////////////////////////////////////////////
		public ConfigUtility()
		{
			// CodeBase is a file URI. UriBuilder yields its path, and UnescapeDataString turns
			// escapes such as %20 back into characters, so a folder whose name has spaces still
			// resolves.
			string path = Assembly.GetExecutingAssembly().CodeBase;
			UriBuilder uri = new UriBuilder(path);
			string AssemblyPath = Uri.UnescapeDataString(uri.Path);
			SystemDirectory = Path.GetDirectoryName(AssemblyPath);
			// UserDirectory is the User subfolder of the assembly folder, e.g. C:\app gives
			// C:\app\User. The folder is not created here.
			UserDirectory = SystemDirectory + @"\User";
		}

		/// <summary>
		/// The requested type comes from DefaultValue, so a missing key or an unconvertible value
		/// lands in the catch and returns DefaultValue. A null DefaultValue fails at GetType and
		/// comes back as null.
		/// </summary>
		public static string GetValue(string Key, string DefaultValue)
		{
			try
			{
				AppSettingsReader setting = new AppSettingsReader();
				return (string)setting.GetValue(Key, DefaultValue.GetType());
			} catch (Exception e)
			{
				Trace.WriteLine(e.ToString());
				return DefaultValue;
			}
  }

		public static int GetValue(string Key, int DefaultValue)
		{
			try
			{
				AppSettingsReader setting = new AppSettingsReader();
				return ((int)setting.GetValue(Key, DefaultValue.GetType()));
			} catch (Exception e)
			{
				Trace.WriteLine(e.ToString());
				return DefaultValue;
			}
		}

  /// <summary>
  /// Returns the value converted to DefaultValue's runtime type, boxed, so the caller must cast it.
  /// </summary>
  public static object GetValue(string Key, object DefaultValue)
  {
			try
   {
				AppSettingsReader setting = new AppSettingsReader();
    return setting.GetValue(Key, DefaultValue.GetType());
   } catch (Exception e)
   {
				Trace.WriteLine(e.ToString());
				return DefaultValue;
   }
  }
#region CONFIG USER APP.CONFIG 제어
								//시스템 디렉토리......ex)C:\path\oracfg.exe values....
		public string SystemDirectory { get; set; }

		/// <summary>
		/// SystemFile is the name before .config, e.g. oracfg.exe maps to
		/// SystemDirectory\oracfg.exe.config. The file is opened again on each call.
		/// </summary>
		public string GetSystemValue(string SystemFile, string Key, string DefaultValue)
		{
			try
			{
				ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
				fileMap.ExeConfigFilename = string.Format("{0}\\{1}.config",SystemDirectory, SystemFile);

				Configuration config = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);

				// For an absent key the indexer yields null and .Value throws, which the catch
				// turns into DefaultValue.
				return config.AppSettings.Settings[Key].Value;
			} catch (Exception e)
			{
				Trace.WriteLine(e.ToString());
				return DefaultValue;
			}
		}

		public int GetSystemValue(string SystemFile, string Key, int DefaultValue)
		{
			try
			{
				ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
				fileMap.ExeConfigFilename = string.Format("{0}\\{1}.config",SystemDirectory, SystemFile);

				Configuration config = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);

				// Both an absent key and text that int.Parse rejects, such as 12a, end in
				// DefaultValue.
				return int.Parse(config.AppSettings.Settings[Key].Value);
			} catch (Exception e)
			{
				Trace.WriteLine(e.ToString());
				return DefaultValue;
			}
		}

  public void SetSystemValue(string SystemFile, string Key, string Value)
  {
			try
   {
				ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
				fileMap.ExeConfigFilename = string.Format("{0}\\{1}.config",SystemDirectory, SystemFile);

				Configuration config = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);

    // Removing first leaves the key holding only Value, whether or not it existed before.
    config.AppSettings.Settings.Remove(Key);
    config.AppSettings.Settings.Add(Key, Value);

				// Full mode writes all properties, not only changed ones. Any failure is only
				// traced, and the caller is not told.
				config.Save(ConfigurationSaveMode.Full);
			} catch (Exception e)
			{
				Trace.WriteLine(e.ToString());
			}
  }

  public void SetSystemValue(string SystemFile, string Key, int Value)
  {
   try
   {
				ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
				fileMap.ExeConfigFilename = string.Format("{0}\\{1}.config",SystemDirectory, SystemFile);

				Configuration config = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);

    config.AppSettings.Settings.Remove(Key);
    // The int is stored as text, which the int overload of GetSystemValue reads back with
    // int.Parse.
    config.AppSettings.Settings.Add(Key, Value.ToString());

				config.Save(ConfigurationSaveMode.Full);
			} catch (Exception e)
   {
				Trace.WriteLine(e.ToString());
			}
  }
#endregion
						//사용자 디렉토리.... ex)C:\path\oracfg\User\oracfg.exe values...
		public string UserDirectory { get; set; }

		/// <summary>
		/// Same read as GetSystemValue but rooted at UserDirectory, e.g. UserFile oracfg.exe gives
		/// UserDirectory\oracfg.exe.config.
		/// </summary>
		public string GetUserValue(string UserFile, string Key, string DefaultValue)
		{
			try
			{
				ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
				fileMap.ExeConfigFilename = string.Format("{0}\\{1}.config",UserDirectory, UserFile);

				Configuration config = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);

				return config.AppSettings.Settings[Key].Value;
			} catch (Exception e)
			{
				Trace.WriteLine(e.ToString());
				return DefaultValue;
			}
		}

		public int GetUserValue(string UserFile, string Key, int DefaultValue)
		{
			try
			{
				ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
				fileMap.ExeConfigFilename = string.Format("{0}\\{1}.config",UserDirectory, UserFile);

				Configuration config = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);

				return int.Parse(config.AppSettings.Settings[Key].Value);
			} catch (Exception e)
			{
				Trace.WriteLine(e.ToString());
				return DefaultValue;
			}
		}

  /// <summary>
  /// Same remove, add and save sequence as SetSystemValue, against the file in UserDirectory.
  /// </summary>
  public void SetUserValue(string UserFile, string Key, string Value)
  {
			try
   {
				ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
				fileMap.ExeConfigFilename = string.Format("{0}\\{1}.config",UserDirectory, UserFile);

				Configuration config = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);

    config.AppSettings.Settings.Remove(Key);
    config.AppSettings.Settings.Add(Key, Value);

				config.Save(ConfigurationSaveMode.Full);
			} catch (Exception e)
			{
				Trace.WriteLine(e.ToString());
			}
  }

  public void SetUserValue(string UserFile, string Key, int Value)
  {
   try
   {
				ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
				fileMap.ExeConfigFilename = string.Format("{0}\\{1}.config",UserDirectory, UserFile);

				Configuration config = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);

    config.AppSettings.Settings.Remove(Key);
    config.AppSettings.Settings.Add(Key, Value.ToString());

				config.Save(ConfigurationSaveMode.Full);
			} catch (Exception e)
   {
				Trace.WriteLine(e.ToString());
			}
  }

	}
}
