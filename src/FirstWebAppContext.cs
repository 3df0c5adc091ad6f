/*
 * Entity Framework Core context that uses the options it is given, falling back to a fixed SQL
 * Server connection only when those options set no provider.
 */
using Microsoft.EntityFrameworkCore;

namespace DataAccessLayer
{
    public class FirstWebAppContext:DbContext
    {
        public FirstWebAppContext(DbContextOptions options) : base(options)
        {

        }
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // Skips the fallback when the constructor's options already configured a provider.
            if (!optionsBuilder.IsConfigured)
                optionsBuilder.UseSqlServer(@"Server=dbserver.example\SQLEXPRESS;Database=FirstWebAppDatabase;Trusted_Connection=True;MultipleActiveResultSets=true");
        }
    }
}
