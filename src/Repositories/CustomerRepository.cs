/*
 * Reads customers and returns them mapped to business objects. Name searches lowercase the text
 * and both names, sort by last name then first name, and have count methods that apply the same
 * name filter for paging. Other queries pick customers by activity periods, by orders on a day, or
 * by entry or exit month.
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
    public class CustomerRepository : RepositoryBase<Customer, CustomerEntity>, ICustomerRepository
    {

        public CustomerRepository(DatabaseContext context, IMapper mapper) : base(context, mapper)
        {

        }


        /// <summary>
        /// Loads both addresses, the notice and every activity period with each customer.
        /// </summary>
        public override IQueryable<CustomerEntity> GetImports(IQueryable<CustomerEntity> queryable)
        {
            return queryable
                .Include(c => c.BillingAddress)
                .Include(c => c.DeliveryAddress)
                .Include(c => c.Notice)
                .Include(c => c.ActiveTimes);
        }

        public async Task<IEnumerable<Customer>> SearchByNamePaginated(string searchText, int page, int pageSize)
        {
            // Every name contains the empty string, so a null search matches all customers and
            // only paging limits the result.
            if (searchText == null)
            {
                searchText = string.Empty;
            }

            // Sorting comes before paging so each page is a fixed slice of the alphabetical list.
            var entities = await GetDbSet()
                .OrderBy(c => c.LastName.ToLower())
                .ThenBy(c => c.FirstName.ToLower())
                .Where(c => c.LastName.ToLower().Contains(searchText.ToLower()) || c.FirstName.ToLower().Contains(searchText.ToLower()))
                .Paginated(page, pageSize)
                .ToListAsync();

            return Mapper.Map<IEnumerable<Customer>>(entities);
        }

        public async Task<IEnumerable<Customer>> GetActiveCustomers(DateTime beginning, DateTime end)
        {
            // Overlap test: a period counts if it began before end and has no exit date or exits
            // after beginning. For a period from the 10th to the 20th and a range from the 15th to
            // the 22nd, 20 > 15 and 10 < 22, so the customer is returned.
            var entities = await GetDbSet()
                .OrderBy(c => c.LastName.ToLower())
                .ThenBy(c => c.FirstName.ToLower())
                .Where(c => c.ActiveTimes.Any(a => (a.ExitDate == null || a.ExitDate > beginning) && a.EntryDate < end))
                .ToListAsync();

            return Mapper.Map<IEnumerable<Customer>>(entities);
        }



        public async Task<IEnumerable<Customer>> GetActiveCustomers(DateTime date)
        {
            // The window runs from date to the same time seven days later.
            return await GetActiveCustomers(date, date.AddDays(7));
        }


        public async Task<IEnumerable<Customer>> GetCustomersWithOrders(DateTime date)
        {
            // Matches orders on date's calendar day, since both sides drop the time, that are not
            // removed, not default and hold a dish configuration. A customer with several such
            // orders appears here more than once.
            List<int> customerIds = await Context.Orders
                .Where(o => o.Date.Date == date.Date && o.IsRemoved == false && o.DishConfigs.Any() && o.IsDefault == false)
                .Select(o => o.Customer.Id)
                .ToListAsync();

            // Contains over the id list returns each customer once, so duplicate ids do no harm.
            var r = await GetDbSet()
                .Where(c => customerIds.Contains(c.Id))
                .ToListAsync();

            return Mapper.Map<IEnumerable<Customer>>(r);
        }


        public async Task<IEnumerable<Customer>> GetEnteringCustomersInMonth(DateTime date)
        {
            // Month and year are both compared, so the same month in another year is not matched.
            var r = await GetDbSet()
                 .Where(c => c.ActiveTimes.Any(a => a.EntryDate.Value.Month == date.Month && a.EntryDate.Value.Year == date.Year))
                 .ToListAsync();

            return Mapper.Map<IEnumerable<Customer>>(r);
           
        }

        public async Task<IEnumerable<Customer>> GetExitingCustomersInMonth(DateTime date)
        {
            var r = await GetDbSet()
                 .Where(c => c.ActiveTimes.Any(a => a.ExitDate.Value.Month == date.Month && a.ExitDate.Value.Year == date.Year))
                 .ToListAsync();

            return Mapper.Map<IEnumerable<Customer>>(r);
        }

        public Task<int> CountSearchName(string searchText)
        {
            // Uses the same name filter as SearchByNamePaginated, but reads Context.Customers
            // directly and excludes removed customers itself.
            return Context.Customers
                .Where(c => !c.IsRemoved)
               .Where(c => c.LastName.ToLower().Contains(searchText == null ? "" : searchText.ToLower()) || c.FirstName.ToLower().Contains(searchText == null ? "" : searchText.ToLower()))
               .CountAsync();
        }



        public async Task<IEnumerable<Customer>> SearchByNamePaginatedActiveTrue(string searchText, int page, int pageSize)
        {
            if (searchText == null)
            {
                searchText = string.Empty;
            }

            var entities = await GetDbSet()
                .Where(c => c.ActiveTimes.Any(a => a.ExitDate == null || a.ExitDate > DateTime.Today))
                .OrderBy(c => c.LastName.ToLower())
                .ThenBy(c => c.FirstName.ToLower())
                .Where(c => c.LastName.ToLower().Contains(searchText.ToLower()) || c.FirstName.ToLower().Contains(searchText.ToLower()))
                .Paginated(page, pageSize)
                .ToListAsync();

            return Mapper.Map<IEnumerable<Customer>>(entities);

        }
        public Task<int> CountSearchNameActiveTrue(string searchText)
        {
            return Context.Customers
               .Where(c => !c.IsRemoved)
               .Where(c => c.LastName.ToLower().Contains(searchText == null ? "" : searchText.ToLower()) || c.FirstName.ToLower().Contains(searchText == null ? "" : searchText.ToLower()))
               .Where(c => c.ActiveTimes.Any(a => a.ExitDate == null || a.ExitDate > DateTime.Today))
               .CountAsync();
        }

    }


}
