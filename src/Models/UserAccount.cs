/*
 * Holds all database access for the controllers. Each method creates its own Database1Entities1
 * context, runs one query or save, and returns a plain value or list. Lookups compare user names,
 * and where given passwords, by exact equality inside the query. The list-returning methods copy
 * the rows into a new List, so the caller gets materialized results.
 */
using System.Collections.Generic;
using System.Linq;

namespace SalonWebsite.Models
{
    public class UserAccount
    {
        /// <summary>
        /// Copies only the five form fields into a new User, so any Id or Info set on the argument
        /// is not carried over.
        /// </summary>
        public void AddUser(User u)
        {
            Database1Entities1 dbEntity = new Database1Entities1();
            User u1 = new User();
            u1.FirstName = u.FirstName;
            u1.LastName = u.LastName;
            u1.Password = u.Password;
            u1.Email = u.Email;
            u1.UserName = u.UserName;
            dbEntity.Users.Add(u1);
            dbEntity.SaveChanges();

        }
        /// <summary>
        /// The user id comes from FindUserId, so a name with no match stores UId 0 instead of
        /// failing here.
        /// </summary>
        public void AddInfo(string name,string contact,string time)
        {
            Database1Entities1 db = new Database1Entities1();
            Info info = new Info();
            info.ContactNo = contact;
            info.UId = FindUserId(name);
            info.Time = time;
            db.Infoes.Add(info);
            db.SaveChanges();
        }
        /// <summary>
        /// Walks every match and keeps the last Id seen. With no match it returns 0; with two users
        /// of the same name read in the order ids 4 then 9, it returns 9.
        /// </summary>
        public int FindUserId(string username)
        {
            Database1Entities1 db = new Database1Entities1();
            var q = from x in db.Users where x.UserName == username select x;
            int i=0;
            foreach (var item in q)
            {
                i = item.Id;
            }
            return i;
        }
        /// <summary>
        /// Find returns null for an unknown Id, and Remove then throws ArgumentNullException before
        /// anything is saved.
        /// </summary>
        public void DeleteUser(User u)
        {
            Database1Entities1 db = new Database1Entities1();
            db.Users.Remove(db.Users.Find(u.Id));
            db.SaveChanges();
        }
        /// <summary>
        /// Returns true as soon as the first matching row is read, and false only when the query
        /// yields nothing.
        /// </summary>
        public bool UserValidate(string name,string password)
        {
            Database1Entities1 db = new Database1Entities1();
            var query = from x in db.Users where ( (x.UserName == name ) && (x.Password == password) ) select x;
            foreach (var item in query)
            {
                return true;
            }
            return false;
        }
        public List<User> FindUser(string username,string password)
        {
            Database1Entities1 db = new Database1Entities1();
            var q = from x in db.Users where x.UserName == username && x.Password == password select x;
            List<User> l = new List<User>();
            foreach (var item in q)
            {
                l.Add(item);
            }
            return l;
        }
        public List<User> FindAllUsers()
        {
            List<User> l = new List<User>();
            Database1Entities1 db = new Database1Entities1();
            var q = from x in db.Users select x;
            foreach (var item in q)
            {
                l.Add(item);
            }
            return l;

        }
        /// <summary>
        /// Matches on UserName alone; the other fields of u are ignored.
        /// </summary>
        public List<User> FindUser (User u)
        {
            List<User> l = new List<User>();
            Database1Entities1 db = new Database1Entities1();
            var q = from x in db.Users where x.UserName == u.UserName select x;
            foreach ( var item in q)
            {
                l.Add(item);
            }
            return l;
        }
    }
}
