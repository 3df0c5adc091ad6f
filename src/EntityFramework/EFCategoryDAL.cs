/*
 * Satisfies ICategoryDAL entirely through members inherited from Repository<Category>, adding
 * none.
 */
using DataAccessLayer.Abstract;
using DataAccessLayer.Concrete;
using EntityLayer.Concrete;

namespace DataAccessLayer.EntityFramework
{
    public class EFCategoryDAL:Repository<Category>,ICategoryDAL
    {
    }
}
