/*
 * Reads dishes with their category and allowed preferences, ordered by category position and then
 * by the dish's position within its category.
 */
using AutoMapper;
using BusinessEntities;
using DataAccessInterfaces;
using DataAccessLayer.Entities;
using Microsoft.EntityFrameworkCore;
using System.Linq;


namespace DataAccessLayer.Repositories
{
    public class DishRepository : RepositoryBase<Dish, DishEntity>
    {
        public override IQueryable<DishEntity> GetImports(IQueryable<DishEntity> queryable)
        {
            // For example, every dish of the category at position 1 comes before any dish of the
            // category at position 2.
            return queryable
                .Include(d => d.Category)
                .Include(d => d.AllowedPreferences)
                .OrderBy(d => d.Category.Position)
                .ThenBy(d => d.Position);
        }

        public DishRepository(DatabaseContext context, IMapper mapper) : base(context, mapper)
        {

        }
    }
}
