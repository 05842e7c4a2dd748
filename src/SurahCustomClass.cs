/*
 * Holds one feed entry as plain strings, filled from the matching XML elements by
 * LoadDataForLanguages.
 */
namespace com.lorvonor
{
    public class SurahCustomClass
    {
        public string ID { get; set; }
        public string Title { get; set; }
        public string VideoURL { get; set; }
        public string TransparentImageURL { get; set; }
        public string ShortDesc { get; set; }
        public string LongDesc { get; set; }
        /// <summary>
        /// Kept as text rather than a number.
        /// </summary>
        public string Verses { get; set; }
        public string RevelationEra { get; set; }
    }
}
