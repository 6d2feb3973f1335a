/*
 * Declares admin operations for adding, updating, finding by id and deleting dictionary words.
 */
using Mini_Dic.Models;
using System.Collections.Generic;
using System.Web;

namespace Mini_Dic.Models
{
    public interface IAdminRepository
    {
       int AddWord(Dictionary d);
        void update(Dictionary d);
        Dictionary findWord(int id);
       bool DeleteWord(string WordId);
    }
    
}
