/*
 * Entity for an account: name, email, password text, picture file name and type.
 */
namespace Mini_Dic.Models
{
    public class User
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Passwords { get; set; }
        public string Picture { get; set; }
        public string Type { get; set; }
    }
}
