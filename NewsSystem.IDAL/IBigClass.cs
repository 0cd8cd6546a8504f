/*
 * Data-access contract for categories: list all of them, fetch one by id, and insert, update or
 * delete one as BigClassInfo.
 */
using System.Collections.Generic;
using NewsSystem.Model;

namespace NewsSystem.IDAL
{
    /// <summary>
    /// 大类数据访问接口
    /// </summary>
    public interface IBigClass
    {
        IList<BigClassInfo> GetBigClasses();
        BigClassInfo GetBigClass(int bigClassID);
        void DeleteBigClass(int bigClassID);
        void UpdateBigClass(BigClassInfo bigClassInfo);
        void InsertBigClass(BigClassInfo bigClassInfo);
    }
}
