/*
 * Entity for one entry: the word, its meaning, one synonyms string and an audio file name.
 */
namespace Mini_Dic.Models
{
    public class Dictionary
    {
        public int Id { get; set; }
        public string Word { get; set; }
        public string Meaning { get; set; }
        public string Synonyms { get; set; }
        public string Audio { get; set; }
    }
}
