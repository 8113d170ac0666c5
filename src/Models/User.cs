/*
 * Registered customer row with first and last name, email, login user name and password, plus a
 * navigation to the Info booking record.
 */
namespace SalonWebsite.Models
{
    public class User
    {
        public int Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public virtual Info Info { get; set; }
    }
}
