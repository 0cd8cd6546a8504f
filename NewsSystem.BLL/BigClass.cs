/*
 * Business-layer wrapper for big-menu records that hands each operation to one data-access object
 * obtained from DataAccess.CreateBigClass. Only GetBigClass adds logic of its own: a negative ID
 * returns a new, empty BigClassInfo without touching storage. The list, update, insert and delete
 * calls pass their argument straight through and return whatever the data layer returns.
 */
using System.Collections.Generic;
using NewsSystem.Model;
using NewsSystem.DALFactory;
using NewsSystem.IDAL;
namespace NewsSystem.BLL
{
    public class BigClass
    {
        /// <summary>
        /// The field is static, so every BigClass instance shares this single data-access object.
        /// </summary>
        private static readonly IBigClass dal = DataAccess.CreateBigClass();

        #region 获取所有大菜单
        /// <summary>
        /// 获取所有大菜单
        /// </summary>
        /// <returns></returns>
        public IList<BigClassInfo> GetBigClasses()
        {
            return dal.GetBigClasses();
        }
        #endregion

        #region 获取指定大菜单
        /// <summary>
        /// 获取指定大菜单
        /// </summary>
        /// <param name="bigClassID"></param>
        /// <returns></returns>
        public BigClassInfo GetBigClass(int bigClassID)
        {
            // Only negative IDs are cut off here, so -1 yields an empty BigClassInfo while 0 still
            // goes to dal.GetBigClass.
            if (bigClassID < 0)
                return new BigClassInfo();
            else
                return dal.GetBigClass(bigClassID);
        }
        #endregion

        #region 删除指定大菜单
        /// <summary>
        /// 删除指定大菜单
        /// </summary>
        /// <param name="bigClassID"></param>
        public void DeleteBigClass(int bigClassID)
        {
            // There is no range check here, unlike GetBigClass, so any ID reaches the data layer.
            dal.DeleteBigClass(bigClassID);
        }
        #endregion

        #region 修改大菜单
        /// <summary>
        /// 修改大菜单
        /// </summary>
        /// <param name="bigClassInfo"></param>
        public void UpdateBigClass(BigClassInfo bigClassInfo)
        {
            dal.UpdateBigClass(bigClassInfo);
        }
        #endregion

        #region 添加大菜单
        /// <summary>
        /// 添加大菜单
        /// </summary>
        /// <param name="bigClassInfo"></param>
        public void InsertBigClass(BigClassInfo bigClassInfo)
        {
            dal.InsertBigClass(bigClassInfo);
        }
        #endregion
    }
}
