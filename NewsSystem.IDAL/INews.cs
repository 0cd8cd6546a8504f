/*
 * Data-access contract for articles: list all or one category's articles, fetch, insert, update or
 * delete one, delete by category, and UpdateNewsReadCishu by article id.
 */
using System.Collections.Generic;
using NewsSystem.Model;

namespace NewsSystem.IDAL
{
    /// <summary>
    /// 新闻数据访问接口
    /// </summary>
    public interface INews
    {
        IList<NewsInfo> GetNewsByBigClass();
        IList<NewsInfo> GetNewsByBigClass(int bigClassID);
        NewsInfo GetNews(int NewsID);
        void DeleteNews(int NewsID);
        void DeleteNewsByClass(int BigClassID);
        void InsertNews(NewsInfo newsInfo);
        void UpdateNewsReadCishu(int NewsID);
        void UpdateNews(NewsInfo newsInfo);
    }
}
