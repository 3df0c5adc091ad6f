/*
 * Configures AutoMapper to convert business objects to data-access entities and back. Most pairs
 * are plain member-by-member maps that leave the entity's IsRemoved flag untouched. Customer and
 * order foreign keys of 0 become null on the entity side. Route sets are polymorphic and their
 * routes point back to their set, so they use hand-written type converters. The base converters
 * pick the concrete subtype, cut each route's back reference, map the route list and then point
 * the new routes at the new set, while the subtype converters call them and copy their own extra
 * field.
 */
using System;
using AutoMapper;
using BusinessEntities;
using DataAccessInterfaces;
using DataAccessLayer.Entities;

namespace DataAccessLayer
{
    public class DataAccessAutoMapperConfigurationProfile : Profile
    {
        public DataAccessAutoMapperConfigurationProfile()
        {
            #region Non Recursive
            // A billing address id of 0 is written to the entity as null and any other value
            // passes through, so 0 becomes null and 7 stays 7.
            CreateMap<Customer, CustomerEntity>()
                .ForMember(c => c.IsRemoved, o => o.Ignore())
                .ForMember(c => c.BillingAddressId, options => options.AddTransform(a => a == 0 ? null : a));

            // This is declared separately instead of with ReverseMap, so the 0-to-null transform
            // applies only when mapping toward the entity.
            CreateMap<CustomerEntity, Customer>();

            CreateMap<Address, AddressEntity>()
                .ForMember(a => a.IsRemoved, o => o.Ignore()).ReverseMap();
            CreateMap<ActiveTime, ActiveTimeEntity>()
                .ForMember(a => a.IsRemoved, o => o.Ignore()).ReverseMap();
            CreateMap<Preference, PreferenceEntity>()
                .ForMember(p => p.IsRemoved, o => o.Ignore()).ReverseMap();
            CreateMap<Option, OptionEntity>()
                .ForMember(o => o.IsRemoved, o => o.Ignore()).ReverseMap();

            CreateMap<Dish, DishEntity>()
                .ForMember(d => d.IsRemoved, o => o.Ignore()).ReverseMap();
            CreateMap<DishConfig, DishConfigEntity>()
                .ForMember(d => d.IsRemoved, o => o.Ignore()).ReverseMap();
            CreateMap<DishCategory, DishCategoryEntity>()
                .ForMember(d => d.IsRemoved, o => o.Ignore()).ReverseMap();
            CreateMap<DishPreferencePermission, DishPreferencePermissionEntity>()
                .ForMember(d => d.IsRemoved, o => o.Ignore()).ReverseMap();
            CreateMap<Notice, NoticeEntity>()
                .ForMember(n => n.IsRemoved, o => o.Ignore()).ReverseMap();


            CreateMap<DishConfigOption, DishConfigOptionEntity>()
                .ForMember(d => d.IsRemoved, o => o.Ignore()).ReverseMap();

            // As with customers, a NoticeId of 0 is stored as null and the reverse map below has
            // no transform.
            CreateMap<Order, OrderEntity>()
                .ForMember(d => d.IsRemoved, o => o.Ignore())
                .ForMember(o => o.NoticeId, options => options.AddTransform(a => a == 0 ? null : a));
            CreateMap<OrderEntity, Order>();
            #endregion


            // ConvertUsing replaces member mapping for these pairs entirely, so every field must
            // be copied inside the converters below.
            CreateMap<RouteSet, RouteSetEntity>()
                .ConvertUsing(new RouteSetConverter());
            CreateMap<RouteSetEntity, RouteSet>()
                .ConvertUsing(new RouteSetEntityConverter());
            CreateMap<RouteSetTemplate, RouteSetTemplateEntity>()
                .ConvertUsing(new RouteSetTemplateConverter());
            CreateMap<RouteSetTemplateEntity, RouteSetTemplate>()
                .ConvertUsing(new RouteSetTemplateEntityConverter());
            CreateMap<DeliveryRouteSet, DeliveryRouteSetEntity>()
                .ConvertUsing(new DeliveryRouteSetConverter());
            CreateMap<DeliveryRouteSetEntity, DeliveryRouteSet>()
                .ConvertUsing(new DeliveryRouteSetEntityConverter());
            // The foreign key is flattened from the route's parent set. AutoMapper's expression
            // mapping yields the default value when RouteSet is null, which is the case for routes
            // the converters have already detached.
            CreateMap<Route, RouteEntity>()
                .ForMember(c => c.IsRemoved, o=>o.Ignore())
                .ForMember(r => r.RouteSetId, o => o.MapFrom(r => r.RouteSet.Id));
            CreateMap<RouteEntity, Route>();


            // Both foreign keys come from navigation objects. ReverseMap also creates the
            // entity-to-business map.
            CreateMap<CustomerPosition, CustomerPositionEntity>()
                .ForMember(c => c.IsRemoved, o => o.Ignore())
                .ForMember(cp => cp.CustomerId, options => options.MapFrom(cp => cp.Customer.Id))
                .ForMember(cp => cp.RouteId, options => options.MapFrom(cp => cp.Route.Id))
                .ReverseMap();
        }




        /// <summary>
        /// This is the base converter for any business route set. The template and delivery
        /// converters call it directly rather than through the mapper.
        /// </summary>
        class RouteSetConverter : ITypeConverter<RouteSet, RouteSetEntity>
        {


            public RouteSetEntity Convert(RouteSet source, RouteSetEntity destination, ResolutionContext context)
            {
                if (source is null)
                    return null;

                // When no destination is given, the entity subtype follows the runtime type of the
                // source. Any other RouteSet subtype throws ArgumentException.
                if (destination is null)
                    destination = source switch
                    {
                        RouteSetTemplate _ => new RouteSetTemplateEntity(),
                        DeliveryRouteSet _ => new DeliveryRouteSetEntity(),
                        _ => throw new ArgumentException("trying to map an unknown RouteSet type")
                    };

                // This changes the caller's objects: afterwards the source routes no longer
                // reference their set. Without it, mapping a route would map its set, which would
                // map its routes again, recursing without end.
                source.Routes?.ForEach(r => r.RouteSet = null); //avoid backmapping to prevent stack overflow

                destination.Id = source.Id;
                // Under AutoMapper's default settings a null route list maps to an empty list, so
                // the next line does not see null.
                destination.Routes = context.Mapper.Map<System.Collections.Generic.List<RouteEntity>>(source.Routes);
                // The back references are restored on the new entities only, pointing each one at
                // the destination that is returned.
                destination.Routes.ForEach(r => r.RouteSet = destination);

                return destination;

            }
        }

        class RouteSetEntityConverter : ITypeConverter<RouteSetEntity, RouteSet>
        {
            /// <summary>
            /// This mirrors RouteSetConverter in the entity-to-business direction, including
            /// clearing RouteSet on the source entity's routes.
            /// </summary>
            public RouteSet Convert(RouteSetEntity source, RouteSet destination, ResolutionContext context)
            {
                if (source is null)
                    return null;

                if (destination is null)
                    destination = source switch
                    {
                        RouteSetTemplateEntity _ => new RouteSetTemplate(),
                        DeliveryRouteSetEntity _ => new DeliveryRouteSet(),
                        _ => throw new ArgumentException("trying to map an unknown RouteSet type")
                    };

                source.Routes?.ForEach(r => r.RouteSet = null); //avoid backmapping to prevent stack overflow

                destination.Id = source.Id;
                destination.Routes = context.Mapper.Map<System.Collections.Generic.List<Route>>(source.Routes);
                destination.Routes.ForEach(r => r.RouteSet = destination);

                return destination;
            }
        }

        class RouteSetTemplateConverter : ITypeConverter<RouteSetTemplate, RouteSetTemplateEntity>
        {

            public RouteSetTemplateEntity Convert(RouteSetTemplate source, RouteSetTemplateEntity destination, ResolutionContext context)
            {
                if (source is null)
                    return null;

                // The base converter sets Id and Routes and, for a template source with no
                // destination, creates a RouteSetTemplateEntity, which is what this cast expects.
                destination = (RouteSetTemplateEntity)new RouteSetConverter().Convert(source, destination, context);

                destination.Name = source.Name;

                return destination;

            }
        }

        class RouteSetTemplateEntityConverter : ITypeConverter<RouteSetTemplateEntity, RouteSetTemplate>
        {
            public RouteSetTemplate Convert(RouteSetTemplateEntity source, RouteSetTemplate destination, ResolutionContext context)
            {
                if (source is null)
                    return null;

                // For a template entity with no destination, the base converter creates a
                // RouteSetTemplate, so only Name is left to copy.
                destination = (RouteSetTemplate)new RouteSetEntityConverter().Convert(source, destination, context);

                destination.Name = source.Name;

                return destination;
            }
        }


        class DeliveryRouteSetConverter : ITypeConverter<DeliveryRouteSet, DeliveryRouteSetEntity>
        {

            public DeliveryRouteSetEntity Convert(DeliveryRouteSet source, DeliveryRouteSetEntity destination, ResolutionContext context)
            {
                if (source is null)
                    return null;

                // For a delivery source with no destination, the base converter creates a
                // DeliveryRouteSetEntity, so only Date is left to copy.
                destination = (DeliveryRouteSetEntity)new RouteSetConverter().Convert(source, destination, context);

                destination.Date = source.Date;

                return destination;

            }
        }

        class DeliveryRouteSetEntityConverter : ITypeConverter<DeliveryRouteSetEntity, DeliveryRouteSet>
        {
            public DeliveryRouteSet Convert(DeliveryRouteSetEntity source, DeliveryRouteSet destination, ResolutionContext context)
            {
                if (source is null)
                    return null;

                // Id and Routes come from the base converter, which also clears RouteSet on the
                // source entity's routes, and Date is copied afterwards.
                destination = (DeliveryRouteSet)new RouteSetEntityConverter().Convert(source, destination, context);

                destination.Date = source.Date;

                return destination;
            }
        }






    }
}
