/*
 * Read-side word lookups plus adding a word to a user dictionary, all on one context this
 * repository owns.
 */
using System.Collections.Generic;
using System.Linq;

namespace Mini_Dic.Models
{
    public class DicRepository : IDicRepository
    {
        MiniDicDataEntities mdd = new MiniDicDataEntities();
        public Dictionary SearchWords(string Words)
        {
            return mdd.Dictionaries.FirstOrDefault(x => x.Word == Words);
        }
        public object SearchPart(string Words)
        {
            // Prefix match that returns only the word strings, e.g. "gla" gives glad and gladness.
            return mdd.Dictionaries.Where(x => x.Word.StartsWith(Words)).Select(x => x.Word).ToList();
        }
        public List<Dictionary> SearchSynonym(string Words)
        {
            // Substring match on the whole Synonyms string, so "glad" also matches an entry whose
            // synonyms include "gladness".
            return mdd.Dictionaries.Where(x => x.Synonyms.Contains(Words)).ToList();
        }
        public void AddUserWord(int dicid, int userid, int wordid)
        {
            mdd.UserWords.Add(new UserWord { UserDicId = dicid, UserId = userid, WordId = wordid });
            mdd.SaveChanges();
        }
    }
}
