/*
 * Groups of ISO codes mapped to names data files, as parsed from ISO-Codes.json.
 */
using System;

namespace Plugins.CharacterNameGenerator
{
    public class NamesFiles
    {
        public NamesFile[] namesFiles;

        [Serializable]
        public class NamesFile
        {
            public string file;

            public string[] isoCodes;
        }
    }
}
