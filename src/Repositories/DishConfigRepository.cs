/*
 * Loads dish configurations with their dish, its allowed preferences and their options, and the
 * options chosen in each configuration. It also pages through the configurations of one order.
 */
using AutoMapper;
using BusinessEntities;
using DataAccessInterfaces;
using DataAccessLayer.Entities;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DataAccessLayer.Repositories
{
    public class DishConfigRepository : RepositoryBase<DishConfig, DishConfigEntity>, IDishConfigRepository
    {
        public override IQueryable<DishConfigEntity> GetImports(IQueryable<DishConfigEntity> queryable)
        {
            return queryable
                    .Include(p => p.Dish)
                        .ThenInclude(d => d.AllowedPreferences)
                        .ThenInclude(p => p.Preference)
                        .ThenInclude(p => p.Options)
                .Include(p => p.DishConfigOptions)
                        .ThenInclude(o => o.Option);
        }

        public async Task<IEnumerable<DishConfig>> GetByOrderIdPaginated(int page, int pageSize, int orderId)
        {
            // Pages count from 1: page 3 with pageSize 10 skips 20 rows and takes the next 10.
            var entities = await GetDbSet()
                .Where(c => c.OrderId == orderId)
                .Skip((page - 1) * pageSize)
                .Take(pageSize)
                .ToListAsync();

            return Mapper.Map<IEnumerable<DishConfig>>(entities);
        }


        public DishConfigRepository(DatabaseContext context, IMapper mapper) : base(context, mapper)
        {

        }




    }
}
