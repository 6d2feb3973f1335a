/*
 * Entity joining a word to a user and a user dictionary, where each nullable id backs one of the
 * three navigation properties below.
 */
namespace Mini_Dic.Models
{
    using System;
    using System.Collections.Generic;
    
    public class UserWord
    {
        public int Id { get; set; }
        public Nullable<int> UserId { get; set; }
        public Nullable<int> WordId { get; set; }
        public Nullable<int> UserDicId { get; set; }
    
        public virtual Dictionary Dictionary { get; set; }
        public virtual User User { get; set; }
        public virtual UserDictionary UserDictionary { get; set; }
    }
}
