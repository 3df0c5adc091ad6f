/*
 * Maps between a domain type and an Entity Framework entity with AutoMapper, giving generic read,
 * write and soft-delete operations. Reads start from GetDbSet or GetDbSetWithRemoved, which turn
 * off change tracking and pass the query through the overridable GetImports hook. Writes map the
 * item to a fresh entity, set its state explicitly, save, then detach it. Remove sets IsRemoved
 * instead of deleting the row.
 */
using AutoMapper;
using BusinessEntities;
using DataAccessInterfaces;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace DataAccessLayer.Repositories
{
    /// <summary>
    /// T is the model returned to callers; TEntity is the stored entity, which carries Id and the
    /// IsRemoved flag.
    /// </summary>
    public class RepositoryBase<T, TEntity> : IRepository<T> where T : IIdentifiable where TEntity : class, IIdentifiable, IEntity
    {
        internal readonly DatabaseContext Context;
        internal readonly IMapper Mapper;

        public RepositoryBase(DatabaseContext context, IMapper mapper)
        {
            Context = context;
            Mapper = mapper;
        }

        /// <summary>
        /// Hook for subclasses to reshape queries; both read sets pass through it, so an override
        /// affects every read except GetCount and Remove.
        /// </summary>
        public virtual IQueryable<TEntity> GetImports(IQueryable<TEntity> queryable)
        {
            return queryable;
        }

        public IQueryable<TEntity> GetDbSet()
        {
            return GetImports(Context.Set<TEntity>().Where(e => !e.IsRemoved).AsNoTracking());
        }

        public IQueryable<TEntity> GetDbSetWithRemoved()
        {
            return GetImports(Context.Set<TEntity>().AsNoTracking());
        }

        public async Task<T> Get(int id)
        {
            // Uses the set that keeps removed rows, so a soft-deleted item is still returned by
            // id; more than one match throws.
            var entity = await GetDbSetWithRemoved().SingleOrDefaultAsync(c => c.Id == id);
            return Mapper.Map<T>(entity);
        }

        public async Task<IEnumerable<T>> GetMultiple(IEnumerable<int> ids)
        {
            // Ids that are missing or soft-deleted are skipped, so the result can be shorter than
            // ids.
            var entity = await GetDbSet().Where(e => ids.Contains(e.Id)).ToListAsync();
            return Mapper.Map<IEnumerable<T>>(entity);
        }

        public async Task<T> Create(T item)
        {
            var entry = Context.Entry(Mapper.Map<TEntity>(item));
            entry.State = EntityState.Added;
            await Context.SaveChangesAsync();

            var newEntity = Mapper.Map<T>(entry.Entity);
            // Id is copied from the saved entity because a database-generated key exists only
            // after SaveChangesAsync.
            newEntity.Id = entry.Entity.Id;

            // Detaching frees the context of this instance, so a later Update can attach a new
            // object with the same key without a tracking conflict.
            entry.State = EntityState.Detached;
            return newEntity;
        }

        public virtual async Task<T> Update(T item)
        {
            var entry = Context.Entry(Mapper.Map<TEntity>(item));
            // Modified marks every property as changed, so all columns are written from item, not
            // only the differing ones.
            entry.State = EntityState.Modified;
            await Context.SaveChangesAsync();

            entry.State = EntityState.Detached;
            return Mapper.Map<T>(entry.Entity);
        }

        public async Task<IEnumerable<T>> CreateRange(IEnumerable<T> items)
        {
            var entities = Mapper.Map<IEnumerable<TEntity>>(items);
            var entries = new List<EntityEntry<TEntity>>();

            foreach (var entity in entities)
            {
                var entry = Context.Entry(entity);
                entry.State = EntityState.Added;
                entries.Add(entry);
            }
            await Context.SaveChangesAsync();

            var itemsCreated = new List<T>();

            foreach (var entry in entries)
            {
                var item = Mapper.Map<T>(entry.Entity);
                item.Id = entry.Entity.Id;
                entry.State = EntityState.Detached;
                itemsCreated.Add(item);
            }
            return itemsCreated;
        }

        public async Task<IEnumerable<T>> UpdateRange(IEnumerable<T> items)
        {
            var entities = Mapper.Map<IEnumerable<TEntity>>(items);
            var entries = new List<EntityEntry<TEntity>>();

            foreach (var entity in entities)
            {
                var entry = Context.Entry(entity);
                entry.State = EntityState.Modified;
                entries.Add(entry);
            }
            await Context.SaveChangesAsync();

            var itemsUpdated = new List<T>();

            foreach (var entry in entries)
            {
                entry.State = EntityState.Detached;
                itemsUpdated.Add(Mapper.Map<T>(entry.Entity));
            }

            return itemsUpdated;
        }

        public async Task Remove(int id)
        {
            var entity = await Context.Set<TEntity>().FindAsync(id);
            // Soft delete: the row stays, and the read paths filter it out by IsRemoved.
            entity.IsRemoved = true;
            await Context.SaveChangesAsync();
        }

        public async Task<int> GetCount()
        {
            // Counts straight on the set, bypassing GetImports.
            return await Context.Set<TEntity>().Where(e => !e.IsRemoved).CountAsync();
        }

        public async Task<IEnumerable<T>> GetPaginated(int page, int pageSize)
        {
            var entities = await GetDbSet().Paginated(page, pageSize).ToListAsync();
            return Mapper.Map<IEnumerable<T>>(entities);
        }
    }
}
