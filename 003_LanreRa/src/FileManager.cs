using System;
using System.IO;
using System.Xml.Serialization;

namespace LanreRa
{
    /// <summary>
    /// Stores the save snapshot as an XML file. The path already holds the folder (XMLManager adds
    /// Application.persistentDataPath on handheld), so the handheld flag changes nothing here.
    /// </summary>
    public static class FileManager
    {
        private static XmlSerializer _serializer = new XmlSerializer(typeof(ShadowPlayerData));

        public static void writeData(ShadowPlayerData data, string path, bool handheld)
        {
            using (StreamWriter writer = new StreamWriter(path))
            {
                _serializer.Serialize(writer, data);
            }
        }

        /// <summary>
        /// Reads the first file; when it is missing or unreadable, the backup; when neither reads, an
        /// empty snapshot, never null.
        /// </summary>
        public static ShadowPlayerData readData(string path, string backupPath, bool handheld)
        {
            ShadowPlayerData data = read(path);
            if (data == null)
            {
                data = read(backupPath);
            }
            if (data == null)
            {
                data = new ShadowPlayerData();
            }
            return data;
        }

        private static ShadowPlayerData read(string path)
        {
            try
            {
                using (StreamReader reader = new StreamReader(path))
                {
                    return (ShadowPlayerData)_serializer.Deserialize(reader);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
