/*
 * Defines the JSON contracts for level files and user settings, and reads and writes them with
 * DataContractJsonSerializer. LoadEmptyLevel reads a level packaged with the app through
 * TitleContainer. Load and Save read and write levels in the application's isolated storage, using
 * the same JsonLevelData shape. Each loader reads the whole file into a string, turns it back into
 * UTF-8 bytes in a MemoryStream and hands that to JSON_Serializer.Deserialize. Settings take the
 * same path but always use the single isolated-storage file named "settings".
 */
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;

namespace Bomberman_vs.Zombies
{
    public static class JSON_Helper
    {
        #region JSON SERIALIZER
        /// <summary>
        /// Root of a level document. A DataMember without a Name uses the property name as the JSON
        /// key, so names such as stone or game_params must match the file's keys exactly; a key
        /// that is absent, or a property that is renamed, leaves that property null, and an absent
        /// list is null rather than empty.
        /// </summary>
        [DataContract]
        public class JsonLevelData
        {
            [DataMember]
            public options options { get; set; }
            [DataMember]
            public bomber bomber { get; set; }
            [DataMember]
            public List<stone> stone { get; set; }
            [DataMember]
            public List<monster> monster { get; set; }
            [DataMember]
            public List<box> box { get; set; }
            [DataMember]
            public List<gameItem> gameItem { get; set; }
            [DataMember]
            public info info { get; set; }
            [DataMember]
            public game_params game_params { get; set; }
            [DataMember]
            public List<string> hints { get; set; } 
        }
        [DataContract]
        public class options
        {
            [DataMember]
            public int size_x { get; set; }
            [DataMember]
            public int size_y { get; set; }
        }
        [DataContract]
        public class bomber
        {
            [DataMember]
            public int x { get; set; }
            [DataMember]
            public int y { get; set; }
        }
        [DataContract]
        public class stone
        {
            [DataMember]
            public int x { get; set; }
            [DataMember]
            public int y { get; set; }
        }
        /// <summary>
        /// The type strings here and in monster and gameItem are kept as raw text; nothing in this
        /// file checks their values.
        /// </summary>
        [DataContract]
        public class box
        {
            [DataMember]
            public int x { get; set; }
            [DataMember]
            public int y { get; set; }
            [DataMember]
            public string type { get; set; }
        }
        [DataContract]
        public class monster
        {
            [DataMember]
            public int x { get; set; }
            [DataMember]
            public int y { get; set; }
            [DataMember]
            public string dir { get; set; }
            [DataMember]
            public string type { get; set; }
        }
        [DataContract]
        public class gameItem
        {
            [DataMember]
            public int x { get; set; }
            [DataMember]
            public int y { get; set; }
            [DataMember]
            public string type { get; set; }
        }
        /// <summary>
        /// date is a plain string, so the serializer does no date conversion on it.
        /// </summary>
        [DataContract]
        public class info
        {
            [DataMember]
            public int level_number { get; set; }
            [DataMember]
            public string date { get; set; }
            [DataMember]
            public int scores { get; set; }
        }
        /// <summary>
        /// Player and bomb state stored alongside the map, so a level passed to Save and read back
        /// with Load carries lives, speed and bomb abilities with it.
        /// </summary>
        [DataContract]
        public class game_params
        {
            [DataMember]
            public int bomber_lives { get; set; }
            [DataMember]
            public float bomber_cur_speed { get; set; }
            [DataMember]
            public string bomber_objectState { get; set; }
            [DataMember]
            public int bomb_blow_radius { get; set; }
            [DataMember]
            public int bomb_max_count { get; set; }
            [DataMember]
            public bool bomb_with_button { get; set; }
            [DataMember]
            public bool bomb_push { get; set; }
            [DataMember]
            public bool hatch_opened { get; set; }
        }
        [DataContract]
        public class SettingsClass
        {
            [DataMember]
            public bool sound_switcher { get; set; }
            [DataMember]
            public StickType control_type { get; set; }
            [DataMember]
            public bool control_righttoLeft { get; set; }
            [DataMember]
            public int scores_failed { get; set; }
        }

        public class JSON_Serializer
        {
            /// <summary>
            /// The serializer is built from the object's runtime type, so the JSON follows the
            /// contract of whatever class is passed in. A null stream or object writes nothing and
            /// reports nothing.
            /// </summary>
            public static void Serialize(Stream streamObject, object objForSerialization)
            {
                if (objForSerialization == null || streamObject == null)
                    return;

                DataContractJsonSerializer serializer = new DataContractJsonSerializer(objForSerialization.GetType());
                serializer.WriteObject(streamObject, objForSerialization);
            }
            /// <summary>
            /// Returns null without reading when either argument is null; otherwise callers cast
            /// the result to the type they passed. Malformed JSON makes ReadObject throw, and
            /// nothing here catches it.
            /// </summary>
            public static object Deserialize(Stream streamObject, Type serializedObjectType)
            {
                if (serializedObjectType == null || streamObject == null)
                    return null;

                DataContractJsonSerializer serializer = new DataContractJsonSerializer(serializedObjectType);
                return serializer.ReadObject(streamObject);
            }
        }

        #endregion

        #region JSON LOADER & SAVER
        /// <summary>
        /// TitleContainer only reads content packaged with the app, so a level written by Save is
        /// read back with Load, not here.
        /// </summary>
        public static JsonLevelData LoadEmptyLevel(string pathToJSONfile)
        {
            string _strOutMessage = "";
            Stream _fileStream;
            StreamReader _reader;

            try
            {
                using (_fileStream = TitleContainer.OpenStream(pathToJSONfile))
                using (_reader = new StreamReader(_fileStream))
                    _strOutMessage = _reader.ReadToEnd();
            }
            catch (Exception)
            {
                // A missing or unreadable file gives null, so callers must check for null before
                // using the level.
                return null;
            }

            // The text is encoded back to the UTF-8 bytes the serializer reads.
            byte[] _arrayMessage = System.Text.Encoding.UTF8.GetBytes(_strOutMessage);

            MemoryStream _memoryStream = new MemoryStream(_arrayMessage);
            _memoryStream.Position = 0;

            // Only opening and reading the file are inside the try; a file that exists but holds
            // invalid JSON throws from here to the caller instead of returning null.
            JsonLevelData _dataCollection = (JsonLevelData)JSON_Serializer.Deserialize(_memoryStream, typeof(JsonLevelData));
            _memoryStream.Close();

            return _dataCollection;
        }
        /// <summary>
        /// Same pipeline as LoadEmptyLevel, but reads from isolated storage, where Save writes.
        /// FileMode.Open throws when the file does not exist, and that becomes a null return, so
        /// null covers both a missing save and a read failure.
        /// </summary>
        public static JsonLevelData Load(string pathToJSONfile)
        {
            string _strOutMessage = "";
            try
            {
                using (IsolatedStorageFileStream _fileStream = IsolatedStorageFile.GetUserStoreForApplication().OpenFile(pathToJSONfile, FileMode.Open))
                {
                    using (StreamReader _reader = new StreamReader(_fileStream))
                    {
                        _strOutMessage = _reader.ReadToEnd();
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }

            byte[] _arrayMessage = System.Text.Encoding.UTF8.GetBytes(_strOutMessage);

            MemoryStream _memoryStream = new MemoryStream(_arrayMessage);
            _memoryStream.Position = 0;

            JsonLevelData _dataCollection = (JsonLevelData)JSON_Serializer.Deserialize(_memoryStream, typeof(JsonLevelData));
            _memoryStream.Close();

            return _dataCollection;
        }
        /// <summary>
        /// The old file is deleted first, so the new JSON never sits in front of leftover bytes
        /// from a longer earlier save. A null level still creates the file, but Serialize writes
        /// nothing, leaving it empty.
        /// </summary>
        public static void Save(JSON_Helper.JsonLevelData level, string fileName)
        {
            try
            {
                if (IsolatedStorageFile.GetUserStoreForApplication().FileExists(fileName))
                {
                    IsolatedStorageFile.GetUserStoreForApplication().DeleteFile(fileName);
                }

                using (Stream _writer = IsolatedStorageFile.GetUserStoreForApplication().CreateFile(fileName))
                {
                    JSON_Serializer.Serialize(_writer, level);
                }
            }
            catch (Exception e)
            {
                // Any failure is rethrown as a plain Exception carrying the original message and
                // the original's InnerException, so callers only ever see the Exception type.
                throw new Exception(e.Message, e.InnerException);
            }
        }

        public static class Settings
        {
            /// <summary>
            /// Returns null when the "settings" file does not exist yet or cannot be read; invalid
            /// JSON in it throws from Deserialize instead.
            /// </summary>
            public static SettingsClass LoadSettings()
            {
                string _strOutMessage = "";

                try
                {
                    using (IsolatedStorageFileStream _fileStream = IsolatedStorageFile.GetUserStoreForApplication().OpenFile("settings", FileMode.Open))
                    {
                        using (StreamReader _reader = new StreamReader(_fileStream))
                        {
                            _strOutMessage = _reader.ReadToEnd();
                        }
                    }
                }
                catch (Exception)
                {
                    return null;
                }

                byte[] _arrayMessage = System.Text.Encoding.UTF8.GetBytes(_strOutMessage);

                MemoryStream _memoryStream = new MemoryStream(_arrayMessage);
                _memoryStream.Position = 0;

                SettingsClass _dataCollection = (SettingsClass)JSON_Serializer.Deserialize(_memoryStream, typeof(SettingsClass));
                _memoryStream.Close();

                return _dataCollection;
            }
            /// <summary>
            /// Writes the file LoadSettings reads. Unlike the level Save, it neither deletes first
            /// nor catches, so storage exceptions reach the caller unchanged.
            /// </summary>
            public static void Save(SettingsClass settings)
            {
                using (Stream _writer = IsolatedStorageFile.GetUserStoreForApplication().CreateFile("settings"))
                {
                    JSON_Serializer.Serialize(_writer, settings);
                }
            }
        }

        #endregion

        /// <summary>
        /// DataContractJsonSerializer stores enum values by number, so reordering or inserting
        /// members changes the meaning of saved settings. None is 0, so settings with no
        /// control_type entry also read as None, which ControlSwitcher treats as no control chosen.
        /// </summary>
        public enum StickType
        {
            None,
            Large,
            Small,
            Slide
        }
    }
}
