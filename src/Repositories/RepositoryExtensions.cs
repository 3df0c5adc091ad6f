/*
 * Pages a query by one-based page number; page 3 with size 10 skips 20 and takes 10.
 */
using System.Linq;
using System.Linq.Expressions;

namespace DataAccessLayer.Repositories
{
    public static class RepositoryExtensions
    {
        public static IQueryable<T> Paginated<T>(this IQueryable<T> query, int page, int pageSize)
        {
            return query.Skip((page - 1) * pageSize)
                        .Take(pageSize);
        }
    }
}
