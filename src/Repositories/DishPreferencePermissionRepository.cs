/*
 * Reads dish preference permissions, loading each one's preference and that preference's options.
 * All other behaviour comes from RepositoryBase.
 */
using AutoMapper;
using BusinessEntities;
using DataAccessInterfaces;
using DataAccessLayer.Entities;
using Microsoft.EntityFrameworkCore;
using System.Linq;


namespace DataAccessLayer.Repositories
{
    public class DishPreferencePermissionRepository : RepositoryBase<DishPreferencePermission, DishPreferencePermissionEntity>
    {
        public override IQueryable<DishPreferencePermissionEntity> GetImports(IQueryable<DishPreferencePermissionEntity> queryable)
        {
            return queryable
                .Include(p => p.Preference)
                    .ThenInclude(p => p.Options);
        }

        public DishPreferencePermissionRepository(DatabaseContext context, IMapper mapper) : base(context, mapper)
        {

        }
    }
}
