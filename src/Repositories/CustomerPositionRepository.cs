/*
 * Extends the generic repository so that queries passed through GetImports load each position's
 * Customer and return positions in ascending Position order.
 */
using System.Linq;
using AutoMapper;
using BusinessEntities;
using DataAccessLayer.Entities;
using Microsoft.EntityFrameworkCore;

namespace DataAccessLayer.Repositories
{
    public class CustomerPositionRepository : RepositoryBase<CustomerPosition, CustomerPositionEntity>
    {
        public override IQueryable<CustomerPositionEntity> GetImports(IQueryable<CustomerPositionEntity> queryable)
        {
            return queryable
                .Include(r => r.Customer)
                .OrderBy(cp => cp.Position);
        }

        public CustomerPositionRepository(DatabaseContext context, IMapper mapper) : base(context, mapper)
        {
        }
    }
}
