/*
 * Word administration on its own context: adding a word with coded results, finding, upserting and
 * deleting words.
 */
using System.Data.Entity.Migrations;
using System.Linq;

namespace Mini_Dic.Models
{
    public class AdminRepository : IAdminRepository
    {
        MiniDicDataEntities mdd = new MiniDicDataEntities();
        /// <summary>
        /// Returns 1 when the exact word exists, 4 when Audio lacks an ".mp3" extension, and 0
        /// after saving. The duplicate check runs first, so a duplicate with a wrong file still
        /// gives 1. The extension match is case-sensitive, so "a.MP3" gives 4, and a null Audio
        /// also gives 4.
        /// </summary>
        public int AddWord(Dictionary d)
        {
            if (mdd.Dictionaries.Any(x => x.Word == d.Word))
            {
                return 1;
            }
            if (System.IO.Path.GetExtension(d.Audio) != ".mp3")
            {
                return 4;
            }
            mdd.Dictionaries.Add(d);
            mdd.SaveChanges();
            return 0;
        }
        public Dictionary findWord(int id)
        {
            return mdd.Dictionaries.Find(id);
        }
        public void update(Dictionary d)
        {
            mdd.Dictionaries.AddOrUpdate(d);
            mdd.SaveChanges();
        }
        public bool DeleteWord(string WordId)
        {
            int id;
            // A non-numeric id and an unknown id both end in false.
            Dictionary d = int.TryParse(WordId, out id) ? mdd.Dictionaries.Find(id) : null;
            if (d == null)
            {
                return false;
            }
            // Users' entries that point at the word are removed with it in the same SaveChanges,
            // so none is left referring to a deleted word.
            mdd.UserWords.RemoveRange(mdd.UserWords.Where(x => x.WordId == id));
            mdd.Dictionaries.Remove(d);
            mdd.SaveChanges();
            return true;
        }
    }
}
