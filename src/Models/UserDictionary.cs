/*
 * Entity for a dictionary a user owns. UserWords holds its entries through the key mapped in the
 * context.
 */
namespace Mini_Dic.Models
{
    using System;
    using System.Collections.Generic;
    
    public class UserDictionary
    {
        public int Id { get; set; }
        public Nullable<int> UserId { get; set; }
        public string Name { get; set; }
    
        public virtual ICollection<UserWord> UserWords { get; set; }
    }
}
