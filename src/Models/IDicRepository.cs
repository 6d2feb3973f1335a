/*
 * Declares word lookups (exact, partial with an untyped result, and synonyms) and recording a word
 * for a user and dictionary by their ids.
 */
using System.Collections.Generic;
using System.Web;
using System.Data.Entity;
using System.Linq.Expressions;

namespace Mini_Dic.Models
{
    public interface IDicRepository
    {
        Dictionary SearchWords(string Words);
        object SearchPart(string Words);
        List<Dictionary> SearchSynonym(string Words);
        void AddUserWord(int dicid, int userid, int wordid);
    }

}
