using System.Collections.Specialized;
using System.Configuration;
using System.Drawing;

namespace EventScavenger.Properties
{
    /// <summary>
    /// User settings, kept per user by the default settings provider.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        public override void Save()
        {
            // Mono writes a setting not set in this run as an empty value, so each is set to itself first.
            foreach (SettingsProperty property in this.Properties)
            {
                this[property.Name] = this[property.Name];
            }
            base.Save();
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ViewDisabledLogs
        {
            get { return (bool)this["ViewDisabledLogs"]; }
            set { this["ViewDisabledLogs"] = value; }
        }

        [UserScopedSetting]
        public StringCollection PredefineViewPaths
        {
            get { return (StringCollection)this["PredefineViewPaths"]; }
            set { this["PredefineViewPaths"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int ItemsGroupBy
        {
            get { return (int)this["ItemsGroupBy"]; }
            set { this["ItemsGroupBy"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0, 0")]
        public Point MachineLogFilterLocation
        {
            get { return (Point)this["MachineLogFilterLocation"]; }
            set { this["MachineLogFilterLocation"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0, 0")]
        public Size MachineLogFilterSize
        {
            get { return (Size)this["MachineLogFilterSize"]; }
            set { this["MachineLogFilterSize"] = value; }
        }

        /// <summary>
        /// The PostgreSQL host: a name, or the folder of its Unix socket (the local server, logged
        /// in as the OS user).
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("/var/run/postgresql")]
        public string SqlServer
        {
            get { return (string)this["SqlServer"]; }
            set { this["SqlServer"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("eventscavenger")]
        public string Database
        {
            get { return (string)this["Database"]; }
            set { this["Database"] = value; }
        }
    }
}
