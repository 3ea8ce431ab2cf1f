/*
 * Holds the fixed letter sets that Language.Alphabet hands out, one per supported language, each
 * in alphabet order with any extra national letters after Z.
 */
using System.Collections.ObjectModel;

namespace MyFirstLetters.Model
{
    public static class Alphabets
    {
        /// <summary>
        /// The fields are readonly only as references: the collections themselves can still be
        /// changed, and every Language with the same name shares the one instance.
        /// </summary>
        public static readonly Collection<char> English = new Collection<char>
                { 'A','B','C','D','E','F','G','H','I','J','K','L','M','N','O','P','Q','R','S','T','U','V','W','X','Y','Z' }; 

        /// <summary>
        /// Swedish and Finnish hold the same 29 letters but are separate lists.
        /// </summary>
        public static readonly Collection<char> Swedish = new Collection<char> { 
            'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z', 'Å', 'Ä', 'Ö' 
        };

        public static readonly Collection<char> DanishAndNorwegian = new Collection<char> {
            'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z', 'Æ', 'Ø', 'Å'
        };

        public static readonly Collection<char> Finnish = new Collection<char>
        {
            'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z', 'Å', 'Ä', 'Ö'
        };

        public static readonly Collection<char> German = new Collection<char>
        {
            'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z', 'Ä', 'Ö', 'Ü', 'ß'
        };
    }
}
