/*
 * Entity Framework Core context for the SQLite database in Data.db: it exposes one set per entity
 * table and, in OnModelCreating, declares the foreign keys and what deleting a row does to the
 * rows that reference it. Deletions cascade along ownership chains. Removing a customer removes
 * its active times, positions and orders, and an order's removal takes its dish configs and their
 * chosen options with it. Optional links such as addresses and notices are set to null instead.
 * Route sets of different kinds share one table, told apart by a discriminator column.
 */
using DataAccessLayer.Entities;
using Microsoft.EntityFrameworkCore;

namespace DataAccessLayer
{
    public class DatabaseContext : DbContext
    {
        /// <summary>
        /// No options are passed with this constructor, so the provider comes only from
        /// OnConfiguring.
        /// </summary>
        public DatabaseContext()
        {

        }

        public DatabaseContext(DbContextOptions options) : base(options)
        {

        }

        public DbSet<CustomerEntity> Customers { get; set; }
        public DbSet<AddressEntity> Addresses { get; set; }
        public DbSet<ActiveTimeEntity> ActiveTimes { get; set; }
        public DbSet<NoticeEntity> Notices { get; set; }
        public DbSet<PreferenceEntity> Preferences { get; set; }
        public DbSet<OptionEntity> Options { get; set; }
        public DbSet<DishEntity> Dishes { get; set; }
        public DbSet<DishCategoryEntity> DishCategories { get; set; }
        public DbSet<DishConfigEntity> DishConfigs { get; set; }
        public DbSet<DishPreferencePermissionEntity> DishPreferencePermissions { get; set; }
        public DbSet<DishConfigOptionEntity> DishConfigOptions { get; set; }
        public DbSet<OrderEntity> Orders { get; set; }
        public DbSet<RouteEntity> Routes { get; set; }
        public DbSet<RouteSetTemplateEntity> RouteSetTemplates { get; set; }
        public DbSet<DeliveryRouteSetEntity> DeliveryRouteSets { get; set; }
        public DbSet<CustomerPositionEntity> CustomerPositions { get; set; }

        /// <summary>
        /// Called even when options arrive through the constructor; it does not check IsConfigured,
        /// so the SQLite Data.db setting is applied in both cases.
        /// </summary>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseSqlite("FileName=Data.db");
        }
        
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);
            modelBuilder.Entity<CustomerEntity>(customerEntity =>
            {
                // The foreign key sits on the customer, so deleting an address sets the customer's
                // DeliveryAddressId to null rather than deleting the customer.
                customerEntity
                    .HasOne(c => c.DeliveryAddress)
                    .WithOne()
                    .HasForeignKey<CustomerEntity>(c => c.DeliveryAddressId)
                    .OnDelete(DeleteBehavior.SetNull);
                customerEntity
                    .HasOne(c => c.BillingAddress)
                    .WithOne()
                    .HasForeignKey<CustomerEntity>(c => c.BillingAddressId)
                    .OnDelete(DeleteBehavior.SetNull);
                customerEntity
                    .HasMany(c => c.ActiveTimes)
                    .WithOne()
                    .HasForeignKey(a => a.CustomerId)
                    .OnDelete(DeleteBehavior.Cascade);
                customerEntity
                    .HasOne(c => c.Notice)
                    .WithOne()
                    .HasForeignKey<CustomerEntity>(c => c.NoticeId)
                    .OnDelete(DeleteBehavior.SetNull);
                // The customer side has no navigation; positions reach their customer through
                // cp.Customer, and deleting a customer removes its positions.
                customerEntity
                    .HasMany<CustomerPositionEntity>()
                    .WithOne(cp => cp.Customer)
                    .HasForeignKey(r => r.CustomerId)
                    .OnDelete(DeleteBehavior.Cascade);
            });

            modelBuilder.Entity<DishEntity>(dishEntity =>
            {
                // A dish must have a category; deleting a category deletes every dish in it and,
                // through the Dish cascade below, those dishes' preference permissions.
                dishEntity
                    .HasOne(d => d.Category)
                    .WithMany()
                    .HasForeignKey(d => d.CategoryId)
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
            });
            modelBuilder.Entity<PreferenceEntity>(preferenceEntity =>
            {
                preferenceEntity
                    .HasMany(p => p.Options)
                    .WithOne(o => o.Preference)
                    .HasForeignKey(o => o.PreferenceId);
            });

            modelBuilder.Entity<DishPreferencePermissionEntity>(dishPreferencePermissionEntity =>
            {
                // NoAction leaves referencing permissions in place when a preference is deleted,
                // so the database's foreign key constraint decides whether that delete succeeds.
                dishPreferencePermissionEntity
                    .HasOne(p => p.Preference)
                    .WithMany()
                    .HasForeignKey(p => p.PreferenceId)
                    .OnDelete(DeleteBehavior.NoAction);
                dishPreferencePermissionEntity
                    .HasOne(p => p.Dish)
                    .WithMany(d => d.AllowedPreferences)
                    .HasForeignKey(p => p.DishId)
                    .OnDelete(DeleteBehavior.Cascade);
            });

            modelBuilder.Entity<DishConfigEntity>(dishConfigEntity =>
            {
                dishConfigEntity
                    .HasOne(c => c.Order)
                    .WithMany(o => o.DishConfigs)
                    .HasForeignKey(c => c.OrderId)
                    .OnDelete(DeleteBehavior.Cascade);
            });
            
            modelBuilder.Entity<DishConfigOptionEntity>(dishConfigOptionEntity =>
            {
                dishConfigOptionEntity
                    .HasOne(d => d.DishConfig)
                    .WithMany(d => d.DishConfigOptions)
                    .HasForeignKey(d => d.DishConfigId)
                    .OnDelete(DeleteBehavior.Cascade);
                // A selected-option row is removed if either its dish config or its option is
                // deleted.
                dishConfigOptionEntity
                    .HasOne(d => d.Option)
                    .WithMany(o => o.DishConfigOptions)
                    .HasForeignKey(d => d.OptionId)
                    .OnDelete(DeleteBehavior.Cascade);
            });

            modelBuilder.Entity<RouteEntity>(routeEntity =>
            {
                routeEntity
                    .HasMany(r => r.CustomerPositions)
                    .WithOne(cp => cp.Route)
                    .HasForeignKey(r => r.RouteId)
                    .OnDelete(DeleteBehavior.Cascade);
            });

            modelBuilder.Entity<RouteSetEntity>(routeSetEntity =>
            {
                // Stores the RouteSetEntity hierarchy in one table, with a discriminator column
                // recording which derived type each row is.
                routeSetEntity
                    .HasDiscriminator();
                
                // Every route must belong to a route set; deleting a set deletes its routes and,
                // through the route mapping above, their customer positions.
                routeSetEntity
                    .HasMany(r => r.Routes)
                    .WithOne(r => r.RouteSet)
                    .HasForeignKey(r => r.RouteSetId)
                    .IsRequired()
                    .OnDelete(DeleteBehavior.Cascade);
            });

            modelBuilder.Entity<OrderEntity>(orderEntity =>
            {
                // Deleting a customer deletes its orders, and the delete then cascades to each
                // order's DishConfigs and their DishConfigOptions.
                orderEntity
                    .HasOne(o => o.Customer)
                    .WithMany()
                    .HasForeignKey(o => o.CustomerId)
                    .OnDelete(DeleteBehavior.Cascade);
                // IsRequired(false) keeps NoticeId optional, so an order can exist without a
                // notice and loses only the link when its notice is deleted.
                orderEntity
                    .HasOne(o => o.Notice)
                    .WithOne()
                    .HasForeignKey<OrderEntity>(o => o.NoticeId)
                    .IsRequired(false)
                    .OnDelete(DeleteBehavior.SetNull);
            });
        }
    }
}
