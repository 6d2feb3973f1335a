/*
 * Entity Framework context over the four tables, using the connection string named in
 * configuration. OnModelCreating adds the two foreign keys from UserWord.
 */
namespace Mini_Dic.Models
{
    using System.Data.Entity;
    
    public class MiniDicDataEntities : DbContext
    {
        public MiniDicDataEntities()
            : base("name=MiniDicDataEntities")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Both links are optional, so WordId or UserDicId may be null. Only the dictionary
            // side fills a back-collection, UserDictionary.UserWords.
            modelBuilder.Entity<UserWord>().HasOptional(x => x.Dictionary).WithMany().HasForeignKey(x => x.WordId);
            modelBuilder.Entity<UserWord>().HasOptional(x => x.UserDictionary).WithMany(x => x.UserWords).HasForeignKey(x => x.UserDicId);
        }
    
        public virtual DbSet<User> Users { get; set; }
        public virtual DbSet<Dictionary> Dictionaries { get; set; }
        public virtual DbSet<UserDictionary> UserDictionaries { get; set; }
        public virtual DbSet<UserWord> UserWords { get; set; }
    }
}
