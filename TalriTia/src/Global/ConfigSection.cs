/*
 * Maps a custom section of the entry program's .config file onto typed objects: ConfigSection
 * holds one StoreInfo element, whose attributes are exposed as StoreInfoElement properties, and
 * IpPortInfo describes an element with Ip and Port attributes. Open loads the section once,
 * creating and saving an empty one if the file lacks it, and caches both the section and the
 * resolved path in static fields. Save and Copy then work from that state. Save relies on Open
 * having run first so the path is set, while Copy produces a detached duplicate through XML
 * serialization.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Configuration;
using System.IO;
using System.Reflection;

namespace TalriTia.Global
{
    internal class ConfigElements
    {
    }

    /// <summary>
    /// Each property reads and writes the attribute of the same name through the base indexer and
    /// casts the stored object. Every attribute is marked required, and only SystemType and
    /// IsEnable declare defaults (empty string and false).
    /// </summary>
    public class StoreInfoElement : ConfigurationElement
    {
        /// <summary>
        /// Private, so code outside the class cannot construct it with new; callers get instances
        /// through ConfigSection.StoreInfo.
        /// </summary>
        private StoreInfoElement() { }    // not public access

        [ConfigurationPropertyAttribute("SystemType", IsRequired = true, DefaultValue = "")]
        public string SystemType
        {
            get { return (string)this["SystemType"]; }
            set { this["SystemType"] = value; }
        }

        [ConfigurationPropertyAttribute("IsEnable", IsRequired = true , DefaultValue = false)]
        public bool IsEnable
        {
            get { return (bool)this["IsEnable"]; }
            set { this["IsEnable"] = value; }
        }

        [ConfigurationPropertyAttribute("StoreIdx", IsRequired = true)]
        public string StoreIdx
        {
            get { return (string)this["StoreIdx"]; }
            set { this["StoreIdx"] = value; }
        }

        [ConfigurationPropertyAttribute("StoreName", IsRequired = true)]
        public string StoreName
        {
            get { return (string)this["StoreName"]; }
            set { this["StoreName"] = value; }
        }



        [ConfigurationPropertyAttribute("StoreType", IsRequired = true)]
        public string StoreType
        {
            get { return (string)this["StoreType"]; }
            set { this["StoreType"] = value; }
        }

        [ConfigurationPropertyAttribute("ZipCode", IsRequired = true)]
        public string ZipCode
        {
            get { return (string)this["ZipCode"]; }
            set { this["ZipCode"] = value; }
        }

        [ConfigurationPropertyAttribute("StoreAddr1", IsRequired = true)]
        public string StoreAddr1
        {
            get { return (string)this["StoreAddr1"]; }
            set { this["StoreAddr1"] = value; }
        }

        [ConfigurationPropertyAttribute("StoreAddr2", IsRequired = true)]
        public string StoreAddr2
        {
            get { return (string)this["StoreAddr2"]; }
            set { this["StoreAddr2"] = value; }
        }

        [ConfigurationPropertyAttribute("StoreTel", IsRequired = true)]
        public string StoreTel
        {
            get { return (string)this["StoreTel"]; }
            set { this["StoreTel"] = value; }
        }

        [ConfigurationPropertyAttribute("SaupNo", IsRequired = true)]
        public string SaupNo
        {
            get { return (string)this["SaupNo"]; }
            set { this["SaupNo"] = value; }
        }

        [ConfigurationPropertyAttribute("BossName", IsRequired = true)]
        public string BossName
        {
            get { return (string)this["BossName"]; }
            set { this["BossName"] = value; }
        }

        [ConfigurationPropertyAttribute("BossHp", IsRequired = true)]
        public string BossHp
        {
            get { return (string)this["BossHp"]; }
            set { this["BossHp"] = value; }
        }

        [ConfigurationPropertyAttribute("UserId", IsRequired = true)]
        public string UserId
        {
            get { return (string)this["UserId"]; }
            set { this["UserId"] = value; }
        }

        [ConfigurationPropertyAttribute("UserPw", IsRequired = true)]
        public string UserPw
        {
            get { return (string)this["UserPw"]; }
            set { this["UserPw"] = value; }
        }

        [ConfigurationPropertyAttribute("UserName", IsRequired = true)]
        public string UserName
        {
            get { return (string)this["UserName"]; }
            set { this["UserName"] = value; }
        }

        [ConfigurationPropertyAttribute("SerialNo", IsRequired = true)]
        public string SerialNo
        {
            get { return (string)this["SerialNo"]; }
            set { this["SerialNo"] = value; }
        }

        [ConfigurationPropertyAttribute("SubSerialNo", IsRequired = true)]
        public string SubSerialNo
        {
            get { return (string)this["SubSerialNo"]; }
            set { this["SubSerialNo"] = value; }
        }

        [ConfigurationPropertyAttribute("AuthInfo", IsRequired = true)]
        public string AuthInfo
        {
            get { return (string)this["AuthInfo"]; }
            set { this["AuthInfo"] = value; }
        }

        [ConfigurationPropertyAttribute("DatabaseInfo", IsRequired = true)]
        public string DatabaseInfo
        {
            get { return (string)this["DatabaseInfo"]; }
            set { this["DatabaseInfo"] = value; }
        }

        [ConfigurationPropertyAttribute("StoreEtcOption", IsRequired = true)]
        public string StoreEtcOption
        {
            get { return (string)this["StoreEtcOption"]; }
            set { this["StoreEtcOption"] = value; }
        }
    }

    /// <summary>
    /// Both attributes are required and stored as strings, so a port number comes back as text that
    /// callers must parse.
    /// </summary>
    public class IpPortInfo : ConfigurationElement
    {
        private IpPortInfo() { }    // not public access

        [ConfigurationPropertyAttribute("Ip", IsRequired = true)]
        public string Ip
        {
            get { return (string)this["Ip"]; }
            set { this["Ip"] = value; }
        }

        [ConfigurationPropertyAttribute("Port", IsRequired = true)]
        public string Port
        {
            get { return (string)this["Port"]; }
            set { this["Port"] = value; }
        }
    }

    internal class ConfigSections
    {

    }
   
    public class ConfigSection : ConfigurationSection
    {
        public ConfigSection() { }   // Mono 의 System.Configuration 은 저장할 때 public 기본 생성자로 만든다
        /// <summary>
        /// Shared by every call to Open: once it is set, later Open calls return it no matter which
        /// path they pass.
        /// </summary>
        private static ConfigSection instance = null;
        /// <summary>
        /// Executable path without the .config suffix, set by the first Open and reused by Save to
        /// reopen the same file.
        /// </summary>
        private static string spath;

        public static ConfigSection Open()
        {
            // Uses the entry assembly's own location, so the file opened is that program's
            // .config.
            return Open(Assembly.GetEntryAssembly().Location);
        }

        public static ConfigSection Open(string path)
        {
            if (instance == null)
            {
                // OpenExeConfiguration takes the executable path and appends .config itself, so a
                // config path is trimmed first: "App.exe.config" loses its last 7 characters and
                // becomes "App.exe". Any other path is used as given.
                if (path.EndsWith(".config", StringComparison.InvariantCultureIgnoreCase))
                {
                    spath = path.Remove(path.Length - 7);
                }
                else
                {
                    spath = path;
                }
                Configuration config = ConfigurationManager.OpenExeConfiguration(spath);
                // A missing section is created, registered under the name ConfigSection and
                // written back at once in Modified mode, so the file holds the section before
                // anything edits it; otherwise the stored section is cast and cached.
                if (config.Sections["ConfigSection"] == null)
                {
                    instance = new ConfigSection();
                    config.Sections.Add("ConfigSection", instance);
                    config.Save(ConfigurationSaveMode.Modified);
                }
                else
                    instance = (ConfigSection)config.Sections["ConfigSection"];
            }

            return instance;
        }

        public ConfigSection Copy()
        {
            ConfigSection newOne = new ConfigSection();
            // Serializes this section in Full mode to an XML string and reads it back into a fresh
            // object. The copy has the same values but belongs to no Configuration, so changing it
            // leaves the cached instance untouched.
            XmlReader reader = new XmlTextReader(new StringReader(SerializeSection(this, "ConfigSection", ConfigurationSaveMode.Full)));
            newOne.DeserializeSection(reader);
            return newOne;
        }

        public void Save()
        {
            // Reopens the file instead of using the cached object's Configuration, copies only
            // StoreInfo into the freshly loaded section, then saves in Full mode. If the file
            // lacks the section, the cast gives null and the assignment throws
            // NullReferenceException.
            Configuration config = ConfigurationManager.OpenExeConfiguration(spath);
            ((ConfigSection)config.Sections["ConfigSection"]).StoreInfo = this.StoreInfo;
            config.Save(ConfigurationSaveMode.Full);
        }

        /// <summary>
        /// A standalone instance that is never loaded from or saved to a file, so its StoreInfo
        /// shows only declared defaults.
        /// </summary>
        private static readonly ConfigSection defaultInstance = new ConfigSection();
        public static ConfigSection Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The section's only declared child element; the setter replaces the whole element rather
        /// than merging attributes.
        /// </summary>
        [ConfigurationPropertyAttribute("StoreInfo")]
        public StoreInfoElement StoreInfo
        {
            get { return (StoreInfoElement)this["StoreInfo"]; }
            set { this["StoreInfo"] = value; }
        }
    }

}
