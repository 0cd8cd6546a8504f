/*
 * Business-layer facade for news records that hands every operation to one shared INews object
 * created by DataAccess.CreateNews. The lookup by class and the lookup by news ID guard against
 * negative IDs, returning an empty list or an empty NewsInfo instead of querying. Inserts,
 * updates, deletes and the read-count update go through with no checks. Deleting every news item
 * of a class is a separate call from BigClass.DeleteBigClass, and nothing here calls one from the
 * other.
 */
using System.Collections.Generic;
using NewsSystem.Model;
using NewsSystem.DALFactory;
using NewsSystem.IDAL;
namespace NewsSystem.BLL
{
   public  class News
    {
        /// <summary>
        /// The field is static and readonly, so all News instances share this one data-access
        /// object.
        /// </summary>
        private static readonly INews dal = DataAccess.CreateNews();

        #region 获取所有新闻
        /// <summary>
        /// 获取所有新闻
        /// </summary>
        /// <returns></returns>
        public IList<NewsInfo> GetNewsByBigClass()
        {
            // This parameterless overload forwards to the data layer's parameterless
            // GetNewsByBigClass and applies no class filter or check of its own.
            return dal.GetNewsByBigClass();
        }
        #endregion

        #region 查找某个大类中的所有新闻
        /// <summary>
        /// 查找某个大类中的所有新闻
        /// </summary>
        /// <param name="bigClassID"></param>
        /// <returns></returns>
        public IList<NewsInfo> GetNewsByBigClass(int bigClassID)
        {
            // A negative ID such as -5 returns a new List with a count of 0 and runs no query, so
            // callers never get null from this branch; 0 and above are passed on.
            if (bigClassID < 0)
                return new List<NewsInfo>();
            else
                return dal.GetNewsByBigClass(bigClassID);
        }
        #endregion

        #region 查找指定新闻
        /// <summary>
        /// 查找指定新闻
        /// </summary>
        /// <param name="newsID"></param>
        /// <returns></returns>
        public NewsInfo GetNews(int newsID)
        {
            // Negative IDs give a default-constructed NewsInfo rather than a lookup; 0 and above
            // go to dal.GetNews.
            if (newsID < 0)
                return new NewsInfo();
            else
                return dal.GetNews(newsID);
        }
        #endregion

        #region 删除指定新闻
        /// <summary>
        /// 删除指定新闻
        /// </summary>
        /// <param name="newsID"></param>
        public void DeleteNews(int newsID)
        {
            dal.DeleteNews(newsID);
        }
        #endregion

        #region 修改浏览次数
        /// <summary>
        /// 修改浏览次数
        /// </summary>
        /// <param name="newsID"></param>
        public void UpdateNewsReadCishu(int newsID) {
            // Only the ID is passed here; how the stored count changes is decided entirely by the
            // data layer.
            dal.UpdateNewsReadCishu(newsID);
        }
        #endregion

        #region 修改新闻
        /// <summary>
        /// 修改新闻
        /// </summary>
        /// <param name="newsInfo"></param>
        public void UpdateNews(NewsInfo newsInfo)
        {
            dal.UpdateNews(newsInfo);
        }
        #endregion

        #region 添加新闻
        /// <summary>
        /// 添加新闻
        /// </summary>
        /// <param name="newsInfo"></param>
        public void InsertNews(NewsInfo newsInfo)
        {
            dal.InsertNews(newsInfo);
        }
        #endregion

        #region 删除大类中所有新闻
        /// <summary>
        /// 删除大类中所有新闻
        /// </summary>
        /// <param name="BigClassID"></param>
        public void DeleteNewsByClass(int BigClassID) {
            // Unlike the lookups, this performs no negative-ID check before the bulk delete.
            dal.DeleteNewsByClass(BigClassID);
        }
        #endregion

    }
}
