/*
 * Picks random first names and surnames from per-country XML lists under StreamingAssets. A
 * country code is mapped to a data file name through the ISO code table, which is read once in the
 * static constructor. The file is then deserialized on first request and cached under that code,
 * and later calls pick from the cached arrays. A code with no existing file falls back to the
 * Default data file, which is cached under that key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

namespace Plugins.CharacterNameGenerator
{
    public enum GenderType
    {
        Male,
        Female
    }
    
    public enum NameType
    {
        FirstName,
        Surname
    }

    [XmlRoot("names")]
    public class Names
    {
        [XmlArray("maleNames")]
        public string[] maleNames;

        [XmlArray("femaleNames")]
        public string[] femaleNames;
        
        [XmlArray("maleSurnames")]
        public string[] maleSurnames;
        
        [XmlArray("femaleSurnames")]
        public string[] femaleSurnames;
        
        /// <summary>
        /// XmlSerializer keeps this initial value when the XML has no format element.
        /// </summary>
        [XmlElement("format")]
        public string format = "{0} {1}";
    }

    public static class NamesDatabase
    {
        private const string CharacterNameGeneratorDir = "CharacterNameGenerator";
        private static readonly string NameDataBaseDir;
        private const string DataFileExtension = ".xml";
        private const string DefaultDataFileName = "Default";

        private static readonly NamesFiles NamesFiles;

        private static readonly Dictionary<string, Names> Names;
        private static string IsoCodesPath => Path.Combine(Application.streamingAssetsPath,
            CharacterNameGeneratorDir, "ISO-Codes.json");

        /// <summary>
        /// Runs on first use of the class, so a missing or malformed ISO-Codes.json makes every
        /// call into the class throw a type initialization error.
        /// </summary>
        static NamesDatabase()
        {
            // The leading and trailing slashes let GetDataFileFullPath join parts by plain
            // concatenation, e.g. streamingAssetsPath + "/CharacterNameGenerator/DataBase/" +
            // "Default" + ".xml".
            NameDataBaseDir = $"/{CharacterNameGeneratorDir}/DataBase/";
            Names = new Dictionary<string, Names>();
            NamesFiles = JsonUtility.FromJson<NamesFiles>(File.ReadAllText(IsoCodesPath));
        }

        public static string GetRandomFirstName(GenderType genderType, string countryIso)
        {
            return LoadAndGetRandomName(NameType.FirstName, genderType, countryIso);
        }
        
        public static string GetRandomSurname(GenderType genderType, string countryIso)
        {
            return LoadAndGetRandomName(NameType.Surname, genderType, countryIso);
        }

        public static string GetRandomDogName()
        {
            // Dog names come from the "dogs" table entry, and only its male first-name list is
            // read.
            return LoadAndGetRandomName(NameType.FirstName, GenderType.Male, "dogs");
        }

        private static string LoadAndGetRandomName(NameType nameType, GenderType genderType, string countryIso)
        {
            // The cache key is the code as passed, so differently cased codes load separately. A
            // code that fell back is never cached under its own key, so it repeats the lookup and
            // file check on each call.
            if (!IsContainsNamesCountry(countryIso))
            {
                var fileFullPath = GetDataFileFullPath(GetDataFileName(countryIso));
                if (!File.Exists(fileFullPath))
                {
                    countryIso = DefaultDataFileName;
                    fileFullPath = GetDataFileFullPath(DefaultDataFileName);
                }
                
                // This is checked again because the fallback may switch to Default, which can
                // already be cached, and Dictionary.Add throws on a duplicate key.
                if (!IsContainsNamesCountry(countryIso))
                {
                    Names.Add(countryIso, LoadXml<Names>(fileFullPath));
                }
            }

            return GetRandomName(nameType, genderType, countryIso);
        }

        private static string GetRandomName(NameType nameType, GenderType genderType, string countryIso)
        {
            var countryNames = Names[countryIso];

            string[] names;

            switch (genderType)
            {
                case GenderType.Male:
                    names = nameType == NameType.Surname ? countryNames.maleSurnames : countryNames.maleNames;
                    break;
                case GenderType.Female:
                    names = nameType == NameType.Surname ? countryNames.femaleSurnames : countryNames.femaleNames;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(genderType), genderType, null);
            }

            // The int overload of Random.Range excludes the upper bound, so with three names the
            // index is 0, 1 or 2.
            return names[UnityEngine.Random.Range(0, names.Length)];
        }

        private static bool IsContainsNamesCountry(string countryIso)
        {
            return Names.ContainsKey(countryIso);
        }

        private static T LoadXml<T>(string xmlPath)
        {
            return LoadXml<T>(new WWW(new Uri(xmlPath).AbsoluteUri).bytes);
        }

        private static T LoadXml<T>(byte[] data)
        {
            var serializer = new XmlSerializer(typeof(T));

            var stream = new MemoryStream(data);
            T result;
            // DTDs are rejected and no external resources are resolved while parsing.
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using (var reader = XmlReader.Create(stream, settings))
            {
                result = (T) serializer.Deserialize(reader);
            }
            stream.Close();
            return result;
        }

        private static string GetDataFileFullPath(string dataFileName)
        {
            return Application.streamingAssetsPath + NameDataBaseDir + dataFileName + DataFileExtension;
        }

        private static string GetDataFileName(string countryIso)
        {
            // Compares the code to each entry's ISO codes, ignoring case, and returns the first
            // matching entry's file. It returns an empty name for a null, empty or unmatched code,
            // and the caller's existence check then falls back to Default.
            if (!string.IsNullOrEmpty(countryIso))
            {
                foreach (var namesFile in NamesFiles.namesFiles)
                {
                    foreach (var isoCode in namesFile.isoCodes)
                    {
                        if (countryIso.Equals(isoCode, StringComparison.OrdinalIgnoreCase))
                        {
                            return namesFile.file;
                        }
                    }
                }
            }

            return string.Empty;
        }
    }
}
