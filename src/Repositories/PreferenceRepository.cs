/*
 * Repository that maps PreferenceEntity rows to Preference objects; its include step also loads
 * each preference's options, leaving out removed ones.
 */
using AutoMapper;
using BusinessEntities;
using DataAccessInterfaces;
using DataAccessLayer.Entities;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DataAccessLayer.Repositories
{
    public class PreferenceRepository : RepositoryBase<Preference, PreferenceEntity>
    {
        public override IQueryable<PreferenceEntity> GetImports(IQueryable<PreferenceEntity> queryable)
        {
            return queryable.Include(c => c.Options.Where(o => !o.IsRemoved));
        }

        public PreferenceRepository(DatabaseContext context, IMapper mapper) : base (context, mapper)
        {
        }
    }
}
