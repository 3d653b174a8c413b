using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace NavXtender
{
    public class Config
    {
        //address of the NAV server's SystemService web service, empty for none
        public string webservice = "";

        //every company seen so far
        public List<string> knownCompanies = new List<string>();

        //the company chosen with "Always use this company", empty for none
        public string saveCompany = "";

        //reads the config at path; a missing file gives the empty config
        public static Config Load(string path)
        {
            if (!File.Exists(path))
            {
                return new Config();
            }
            using (StreamReader reader = new StreamReader(path))
            {
                return (Config)new XmlSerializer(typeof(Config)).Deserialize(reader);
            }
        }

        //writes the config to path; a failure is logged, and shown to the user unless silent
        public void Save(string path, bool silent)
        {
            try
            {
                using (StreamWriter writer = new StreamWriter(path))
                {
                    new XmlSerializer(typeof(Config)).Serialize(writer, this);
                }
            }
            catch (Exception ex)
            {
                Program.log.Error("Saving config failed: " + path, ex);
                if (!silent)
                {
                    MessageBox.Show("The configuration could not be saved to \"" + path + "\":\n" + ex.Message,
                        "NavXtender", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
    }
}
