/*
 * Reads orders through Entity Framework Core and returns them as business Order objects mapped by
 * AutoMapper. The queries keep default orders (IsDefault true) apart from dated ones and filter by
 * customer, exact date, week or month. The paged queries treat page as one-based and turn it into
 * a row offset.
 */
using AutoMapper;
using BusinessEntities;
using DataAccessInterfaces;
using DataAccessLayer.Entities;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DataAccessLayer.Repositories
{
    public class OrderRepository : RepositoryBase<Order, OrderEntity>, IOrderRepository
    {
        public OrderRepository(DatabaseContext context, IMapper mapper) : base (context, mapper)
        {
        }

        /// <summary>
        /// Eagerly loads each order's non-removed dish configs with their dish, the dish's
        /// non-removed allowed preferences and their options, and the non-removed chosen options;
        /// it also loads the customer with its notice and the order's own notice. The filtered
        /// includes keep removed rows out of these collections.
        /// </summary>
        public override IQueryable<OrderEntity> GetImports(IQueryable<OrderEntity> queryable)
        {
            return queryable.Include(o => o.DishConfigs.Where(c => !c.IsRemoved))
                          .ThenInclude(c => c.Dish)
                                .ThenInclude(d => d.AllowedPreferences.Where(p => !p.IsRemoved))
                                    .ThenInclude(a => a.Preference).ThenInclude(p => p.Options)
                          .Include(o => o.DishConfigs.Where(c => !c.IsRemoved))
                                .ThenInclude(c => c.DishConfigOptions.Where(o => !o.IsRemoved))
                                    .ThenInclude(o => o.Option)
                          .Include(o => o.Customer).ThenInclude(c => c.Notice)
                          .Include(o => o.Notice);
        }

        public async Task<IEnumerable<Order>> GetAllWhereDefaultTrueAndCustomerIdPaginated(int page, int pageSize, int id)
        {
            // Page is one-based, so page 2 with pageSize 10 skips 10 rows and takes the next 10,
            // in Date order.
            var list = await GetDbSet().Where(o => o.Customer.Id == id && o.IsDefault)
                                       .OrderBy(o => o.Date)
                                       .Skip((page - 1) * pageSize).Take(pageSize).ToListAsync();
            return Mapper.Map<IEnumerable<Order>>(list);
        }

        public async Task<IEnumerable<Order>> GetAllWhereDefaultTrueAndCustomersIds(IEnumerable<int> ids)
        {
            // An empty ids sequence matches no customer, so the result is empty.
            var list = await GetDbSet().Where(o => ids.Contains(o.Customer.Id) && o.IsDefault)
                                       .ToListAsync();
            return Mapper.Map<IEnumerable<Order>>(list);
        }

        public async Task<IEnumerable<Order>> GetPaginatedDefaultFalse(int page, int pageSize)
        {
            // Sorting by customer and then date keeps each customer's orders together across
            // pages.
            var list = await GetDbSet().Where(o => !o.IsDefault)
                .OrderBy(o => o.CustomerId).ThenBy(o => o.Date)
                .Skip((page - 1) * pageSize).Take(pageSize).ToListAsync();
            return Mapper.Map<IEnumerable<Order>>(list);
        }

        public async Task<Order> GetByDateAndCustomer(DateTime date, int customerId)
        {
            // Returns null when no order matches, and throws if more than one non-default order
            // has this customer and exact date-time.
            var list = await GetDbSet().SingleOrDefaultAsync(o => o.CustomerId == customerId
                                                       && o.Date == date && !o.IsDefault);
            return Mapper.Map<Order>(list);
        }

        public async Task<IEnumerable<Order>> GetOrdersOnDate(DateTime date)
        {
            // Compares only the calendar date, so any time of day on that date matches.
            var list = await GetDbSet().Where(o => o.Date.Date == date.Date).Where(o => !o.IsDefault).ToListAsync();
            return Mapper.Map<IEnumerable<Order>>(list);
        }

        public async Task<IEnumerable<Order>> GetOrdersInWeek(DateTime date)
        {
            // Includes the given instant and excludes the same time seven days later.
            var list = await GetDbSet().Where(o => o.Date >= date && o.Date < date.AddDays(7)).Where(o => !o.IsDefault).ToListAsync();
            return Mapper.Map<IEnumerable<Order>>(list);
        }

        public async Task<IEnumerable<Order>> GetOrdersInMonth(DateTime date)
        {
            // Month and year must both match, and the customer's billing and delivery addresses
            // are loaded too.
            var list = await GetDbSet().Where(o => o.Date.Month == date.Month && o.Date.Year == date.Year)
                                        .Where(o => !o.IsDefault)
                                        .Include(o => o.Customer.BillingAddress)
                                        .Include(o => o.Customer.DeliveryAddress).ToListAsync();
            return Mapper.Map<IEnumerable<Order>>(list);
        }
    }
}
