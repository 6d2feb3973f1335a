using System.Web;

namespace Mini_Dic.Models
{
    public interface IHomeRepository
    {
        bool DeleteDic(int WordId,int userId);
        void AddDictionary(UserDictionary ud);
        bool DeleteWord(int WordId, int DicId, int UserId);
    }


}
