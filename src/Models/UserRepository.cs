/*
 * Implements user lookup, registration and login, with all three methods querying one entity
 * context held in a shared field. Registration checks name and email uniqueness first, then the
 * picture extension, and only then hashes the password and saves. Login filters users by name and
 * verifies the given password against each stored hash. Outcomes come back as integer codes, bools
 * or null.
 */
using Mini_Dic.Models;
using System;
using System.Linq;
using System.Web;
using System.Web.Helpers;

namespace Mini_Dic.Models
{
    public interface IUserRepository
    {
        User LoginRequest(string Name, string Password);
        int RegisterRequest(User u);
        bool checkUser(string userName);
    }
    public class UserRepository : IUserRepository
    {

        MiniDicDataEntities mdd = new MiniDicDataEntities();
        public bool checkUser(string userName)
        {
            try
            {
                // First throws when no user has this name, and the catch turns that into false, as
                // it does any other query failure.
                mdd.Users.First(x => x.Name == userName);
                return true;
            }
            catch (Exception) 
            {
                return false;
            }
           
        }
        /// <summary>
        /// Returns -1 on a query failure, 1 if the name is taken, 2 if the email is taken, 3 if
        /// both are, 4 for a bad picture extension, and 0 once the user is saved.
        /// </summary>
        public int RegisterRequest(User u)
        {
            User user_data = null;
            User email_data=null;
            try
            {
                user_data = mdd.Users.FirstOrDefault(x => x.Name == u.Name);
            }
            catch
            {
                return -1;
            }
            try
            {
                email_data = mdd.Users.FirstOrDefault(x => x.Email == u.Email);
            }
            catch
            {
                return -1;
            }
            if (user_data != null&& email_data==null)
            {

                return 1;

            }
            if (email_data != null && user_data==null)
            {

                return 2;

            }
            if (user_data != null && email_data != null)
            {

                return 3;

            }
            // The comparison is case-sensitive, so photo.JPG returns 4; a null Picture gives a
            // null extension and also returns 4.
            string extension = System.IO.Path.GetExtension(u.Picture);

            if (extension != ".png" && extension != ".jpg")
            {
                return 4;
            }
            // A null password is hashed as empty, and the hash overwrites the plain text before
            // Add, so only the hash is stored.
            u.Passwords = Crypto.HashPassword(u.Passwords ?? "");
            mdd.Users.Add(u);
            mdd.SaveChanges();
            return 0;

        }
        public User LoginRequest(string Name, string Password)
        {

            User user_data;

            try
            {
                // The name filter runs in the database, while AsEnumerable moves the hash check
                // into memory because VerifyHashedPassword can't be translated; with no match,
                // First throws and the catch returns null.
                user_data = mdd.Users.Where(user => user.Name == Name).AsEnumerable().First(user => Crypto.VerifyHashedPassword(user.Passwords, Password ?? ""));
            }
            catch
            {
                return null;
            }
            if (user_data == null)
            {

                return null;
            }
            return user_data;

        }
    }
}
