/*
 * Satisfies IAboutDAL entirely through members inherited from Repository<About>, adding none.
 */
using DataAccessLayer.Abstract;
using DataAccessLayer.Concrete;
using EntityLayer.Concrete;

namespace DataAccessLayer.EntityFramework
{
    public class EFAboutDAL: Repository<About>, IAboutDAL
    {
    }
}
