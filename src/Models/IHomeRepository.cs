/*
 * Declares adding a user dictionary and deleting dictionaries or words for a given user.
 */
using System.Web;

namespace Mini_Dic.Models
{
    public interface IHomeRepository
    {
        bool DeleteDic(int DicId,int userId);
        void AddDictionary(UserDictionary ud);
        bool DeleteWord(int WordId, int DicId, int UserId);
    }


}
