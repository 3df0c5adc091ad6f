/*
 * Loads delivery route sets with their routes, customer positions and customers, leaving out
 * removed routes and positions through filtered includes. GetImports orders sets newest first, and
 * GetOnDate also loads each customer's delivery address and notice.
 */
using AutoMapper;
using BusinessEntities;
using DataAccessInterfaces;
using DataAccessLayer.Entities;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace DataAccessLayer.Repositories
{
    public class DeliveryRouteSetRepository : RepositoryBase<DeliveryRouteSet, DeliveryRouteSetEntity>, IDeliveryRouteSetRepository
    {
        public override IQueryable<DeliveryRouteSetEntity> GetImports(IQueryable<DeliveryRouteSetEntity> queryable)
        {
            return queryable
                    .Include(r => r.Routes.Where(route => !route.IsRemoved))
                    .ThenInclude(r => r.CustomerPositions.Where(cp => !cp.IsRemoved))
                    .ThenInclude(r => r.Customer)
                .OrderByDescending(r => r.Date);
        }

        public DeliveryRouteSetRepository(DatabaseContext context, IMapper mapper) : base(context, mapper)
        {

        }


        public async Task<DeliveryRouteSet> GetOnDate(DateTime date)
        {
            // The filtered path appears twice to reach both DeliveryAddress and Notice from
            // Customer, with the same filter each time. SingleOrDefaultAsync compares the full
            // value including time and throws if two sets share it.
            var entity = await GetDbSet()
                .Include(r => r.Routes.Where(route => !route.IsRemoved))
                    .ThenInclude(r => r.CustomerPositions.Where(cp => !cp.IsRemoved))
                        .ThenInclude(r => r.Customer)
                            .ThenInclude(c => c.DeliveryAddress)
                .Include(r => r.Routes.Where(route => !route.IsRemoved))
                    .ThenInclude(r => r.CustomerPositions.Where(cp => !cp.IsRemoved))
                        .ThenInclude(r => r.Customer)
                            .ThenInclude(c => c.Notice)
                .SingleOrDefaultAsync(d => d.Date == date);

            return Mapper.Map<DeliveryRouteSet>(entity);
        }





    }


}
