/*
 * Describes a chosen language that is saved by name only and maps that name to one of the letter
 * sets in Alphabets the first time its letters are asked for.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MyFirstLetters.Model
{
    [DataContract]
    public class Language
    {
        /// <summary>
        /// Cache for Alphabet; it stays null until the getter first runs, including after the
        /// serializer reads the object back.
        /// </summary>
        private IEnumerable<char> _alphabet;

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Left out of serialization, so saved settings hold only Name and the letters are looked
        /// up again after loading; the cached result reflects Name at first read.
        /// </summary>
        [IgnoreDataMember]
        public IEnumerable<char> Alphabet
        {
            get
            {
                if(_alphabet == null)
                {
                    // Names must match these strings exactly: "Danish/Norwegian" gives the
                    // DanishAndNorwegian list, and any other name throws with the name in the
                    // message.
                    switch (Name)
                    {
                        case "English":
                            _alphabet = Alphabets.English;
                            break;
                        case "Swedish":
                            _alphabet = Alphabets.Swedish;
                            break;
                        case "Danish/Norwegian":
                            _alphabet = Alphabets.DanishAndNorwegian;
                            break;
                        case "German":
                            _alphabet = Alphabets.German;
                            break;
                        case "Finnish":
                            _alphabet = Alphabets.Finnish;
                            break;
                        default:
                            throw new Exception(string.Format("Alphabet is missing for language {0}", Name));
                    }
                }

                return _alphabet;
            }
        }

        public Language(string name)
        {
            Name = name;
        }
    }
}
