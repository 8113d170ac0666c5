/*
 * Entity Framework context for the Users and Infoes tables, configured by the Database1Entities1
 * connection string.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace SalonWebsite.Models
{
    public class Database1Entities1 : DbContext
    {
        public Database1Entities1()
            : base("name=Database1Entities1")
        {
        }

        /// <summary>
        /// Throws if Entity Framework tries to build the model by Code First conventions instead of
        /// using that connection string's mapping.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }
        public DbSet<Info> Infoes { get; set; }
        public DbSet<User> Users { get; set; }
    }
}
