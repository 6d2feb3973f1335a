/*
 * Changes users' own dictionaries. Each delete matches on the owning user id and returns false
 * when nothing matches, so a user can't remove another user's dictionary or entries.
 */
using System.Linq;

namespace Mini_Dic.Models
{
    public class HomeRepository : IHomeRepository
    {
        MiniDicDataEntities mdd = new MiniDicDataEntities();
        public void AddDictionary(UserDictionary ud)
        {
            mdd.UserDictionaries.Add(ud);
            mdd.SaveChanges();
        }
        public bool DeleteDic(int DicId, int userId)
        {
            UserDictionary ud = mdd.UserDictionaries.FirstOrDefault(x => x.Id == DicId && x.UserId == userId);
            if (ud == null)
            {
                return false;
            }
            // The dictionary's entries are removed before the dictionary itself, and both are
            // saved in one SaveChanges.
            mdd.UserWords.RemoveRange(mdd.UserWords.Where(x => x.UserDicId == DicId));
            mdd.UserDictionaries.Remove(ud);
            mdd.SaveChanges();
            return true;
        }
        public bool DeleteWord(int WordId, int DicId, int UserId)
        {
            UserWord uw = mdd.UserWords.FirstOrDefault(x => x.WordId == WordId && x.UserDicId == DicId && x.UserId == UserId);
            if (uw == null)
            {
                return false;
            }
            mdd.UserWords.Remove(uw);
            mdd.SaveChanges();
            return true;
        }
    }
}
