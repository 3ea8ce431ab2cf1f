/*
 * Holds the fixed list of languages the settings page offers, built once in the static
 * constructor.
 */
using System.Collections.Generic;

namespace MyFirstLetters.Model
{
    public static class SupportedLanguages
    {
        /// <summary>
        /// The settings view model matches a saved Language to these instances by Name, and uses
        /// the first entry when none is saved.
        /// </summary>
        public static IEnumerable<Language> Languages { get; private set; }

        static SupportedLanguages()
        {
            Languages = new[]
                            {
                                new Language("English"),
                                new Language("German"),
                                new Language("Swedish"),
                                new Language("Danish/Norwegian"),
                                new Language("Finnish")
                            };
        }
    }
}
