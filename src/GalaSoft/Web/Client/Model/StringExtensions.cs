namespace GalaSoft.Web.Client.Model
{
    public static class StringExtensions
    {
        /// <summary>
        /// Converts a string to title case by upper-casing its first letter.
        /// </summary>
        /// <param name="word">The string to which to apply this extension method.</param>
        /// <returns>The original string with its first letter in upper case.</returns>
        public static string ToTitleCase(this string word)
        {
            // Null or empty yields an empty string, never null.
            if (string.IsNullOrEmpty(word))
            {
                return string.Empty;
            }

            char[] letters = word.ToCharArray();
            // Only the first character changes: "presentations" becomes "Presentations".
            letters[0] = char.ToUpper(letters[0]);

            return new string(letters);
        }
    }
}
