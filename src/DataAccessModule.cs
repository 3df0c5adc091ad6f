/*
 * Wires the data layer into an Autofac container: a SQLite options object, the DatabaseContext,
 * and one repository per business entity, each exposed only through its interface. Repositories
 * with no custom query logic reuse RepositoryBase, closed over a business type and its entity
 * type, while specialized ones get their own class. The context is created per dependency, so
 * every repository resolved gets its own fresh DatabaseContext. Changes tracked in one repository
 * are therefore not visible through another repository's context.
 */
using Autofac;
using DataAccessInterfaces;
using DataAccessLayer.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DataAccessLayer
{
    public class DataAccessModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // The lambda builds non-generic DbContextOptions that point at the Data.db file;
            // registering them lets Autofac satisfy the DatabaseContext constructor that takes
            // options.
            builder.Register(_ =>
                    new DbContextOptionsBuilder().UseSqlite("FileName=Data.db").Options)
                .AsSelf();
            builder.RegisterType<DatabaseContext>().InstancePerDependency();
            
            builder.RegisterType<CustomerRepository>()
                .As<ICustomerRepository>().InstancePerDependency();
            
            // These three registrations set no lifetime, which in Autofac defaults to a new
            // instance per dependency, the same as the explicit registrations below.
            builder.RegisterType<RepositoryBase<BusinessEntities.Address, Entities.AddressEntity>>()
                .As<IRepository<BusinessEntities.Address>>();
            builder.RegisterType<RepositoryBase<BusinessEntities.ActiveTime, Entities.ActiveTimeEntity>>()
                .As<IRepository<BusinessEntities.ActiveTime>>();
            builder.RegisterType<RepositoryBase<BusinessEntities.Notice, Entities.NoticeEntity>>()
                .As<IRepository<BusinessEntities.Notice>>();
            // PreferenceRepository, DishRepository and the other named classes take the place of
            // the plain RepositoryBase for their entity, so resolving IRepository<Preference>
            // yields that subclass.
            builder.RegisterType<PreferenceRepository>().As<IRepository<BusinessEntities.Preference>>()
                .InstancePerDependency();
            builder.RegisterType<RepositoryBase<BusinessEntities.Option, Entities.OptionEntity>>()
                .As<IRepository<BusinessEntities.Option>>().InstancePerDependency();
            builder.RegisterType<DishRepository>()
                .As<IRepository<BusinessEntities.Dish>>().InstancePerDependency();
            builder.RegisterType<RepositoryBase<BusinessEntities.DishCategory, Entities.DishCategoryEntity>>()
                .As<IRepository<BusinessEntities.DishCategory>>().InstancePerDependency();
            builder.RegisterType<DishConfigRepository>()
                .As<IDishConfigRepository>().InstancePerDependency();
            builder.RegisterType<DishPreferencePermissionRepository>()
                .As<IRepository<BusinessEntities.DishPreferencePermission>>().InstancePerDependency();
            builder.RegisterType<RepositoryBase<BusinessEntities.DishConfigOption, Entities.DishConfigOptionEntity>>()
                .As<IRepository<BusinessEntities.DishConfigOption>>().InstancePerDependency();
            builder.RegisterType<OrderRepository>().As<IOrderRepository>().InstancePerDependency();
            builder.RegisterType<RouteSetTemplateRepository>().As<IRepository<BusinessEntities.RouteSetTemplate>>()
                .InstancePerDependency();

            builder.RegisterType<DeliveryRouteSetRepository>().As<IDeliveryRouteSetRepository>().InstancePerDependency();
            builder.RegisterType<RouteRepository>().As<IRepository<BusinessEntities.Route>>().InstancePerDependency();
            builder.RegisterType<CustomerPositionRepository>().As<IRepository<BusinessEntities.CustomerPosition>>().InstancePerDependency();
        }
    }
}
