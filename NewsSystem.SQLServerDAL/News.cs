/*
 * Reads and writes rows of the News table, and joins each row to BigClass so that readers also get
 * the category name. Every reader selects the same eight columns in the same order and turns each
 * row into a NewsInfo by ordinal. Writers build typed SqlParameters and run one fixed statement
 * through SqlHelper. UpdateNews and UpdateNewsReadCishu split the work: UpdateNews never writes
 * ReadCishu, and only UpdateNewsReadCishu changes it, by adding one on the server.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using NewsSystem.Model;
using NewsSystem.IDAL;
using NewsSystem.DBUtility;

namespace NewsSystem.SQLServerDAL
{
    /// <summary>
    /// Public and implements INews, so callers can use it through that interface.
    /// </summary>
    public class News : INews
    {
        #region SQL
        /// <summary>
        /// The INNER JOIN drops any news row whose BigClassID has no matching BigClass row, even
        /// though no WHERE clause filters the results.
        /// </summary>
        private const string SQL_SELECT_NEWS_NO_BIGCLASS = "SELECT News.NewsID,News.BigClassID,BigClass.BigClassName,News.Title,News.[Content],News.AddTime,News.Author,News.ReadCishu FROM News INNER JOIN BigClass ON News.BigClassID = BigClass.BigClassID";
        private const string SQL_SELECT_NEWS_BY_BIGCLASS = "SELECT News.NewsID,News.BigClassID,BigClass.BigClassName,News.Title,News.[Content],News.AddTime,News.Author,News.ReadCishu FROM News INNER JOIN BigClass ON News.BigClassID = BigClass.BigClassID WHERE BigClass.BigClassID = @BigClassID";
        private const string SQL_SELECT_NEWS = "SELECT News.NewsID,News.BigClassID,BigClass.BigClassName,News.Title,News.[Content],News.AddTime,News.Author,News.ReadCishu FROM News INNER JOIN BigClass ON News.BigClassID = BigClass.BigClassID WHERE News.NewsID = @NewsID";
        private const string SQL_DELETE_NEWS= "delete from News where NewsID=@NewsID";
        private const string SQL_DELETE_NEWS_BY_BIGCLASS = "delete from News where BigClassID=@BigClassID";
        /// <summary>
        /// The INSERT omits NewsID, so the table assigns it and newsInfo.NewsID is not used.
        /// </summary>
        private const string SQL_INSERT_NEWS= "insert into News (BigClassID,Title,Content,Author,AddTime,ReadCishu) Values(@BigClassID,@Title,@Content,@Author,@AddTime,@ReadCishu)";
        /// <summary>
        /// Leaves ReadCishu out, so editing a news item keeps its read count.
        /// </summary>
        private const string SQL_UPDATE_NEWS= "update News Set Title=@Title,Author=@Author,BigClassID=@BigClassID,Content=@Content,AddTime=@AddTime where NewsID=@NewsID";
         /// <summary>
         /// The increment happens inside one UPDATE on the server. A count of 5 becomes 6 without
         /// the value making a round trip, and an unknown NewsID updates no rows.
         /// </summary>
         private const string SQL_UPDATE_READCISHU_NEWS = "update News set ReadCishu=ReadCishu+1 where NewsID=@NewsID";
        #endregion
        #region 参数
        /// <summary>
        /// These names must match the @ placeholders in the SQL strings above, because binding is
        /// by name, not by position.
        /// </summary>
        private const string PARM_BIGCLASS_ID = "@BigClassID";
        private const string PARM_NEWS_ID = "@NewsID";
        private const string PARM_TITLE = "@Title";
        private const string PARM_CONTENT = "@Content";
        private const string PARM_AUTHOR = "@Author";
        private const string PARM_ADDTIME = "@AddTime";
        private const string PARM_READCISHU = "@ReadCishu";        
        #endregion
        
        //读取所有新闻但不读取公告
        public IList<NewsInfo> GetNewsByBigClass()
        {
            IList<NewsInfo> news = new List<NewsInfo>();
            // With no parameters, this overload returns every joined news row, and returns an
            // empty list when there are none.
            using (SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, SQL_SELECT_NEWS_NO_BIGCLASS,null))
            {
                while (dr.Read())
                {
                    // Ordinals follow the SELECT list: ID, class ID, class name, title, content,
                    // add time, author, read count. GetString and GetDateTime throw on NULL, so
                    // those columns must be filled in.
                    news.Add(new NewsInfo(dr.GetInt32(0),  dr.GetInt32(1),  dr.GetString(2),  dr.GetString(3),  dr.GetString(4),  dr.GetDateTime(5),  dr.GetString(6),  dr.GetInt32(7)));
                }
            }
            return news;
        }
        //读取指定大类的所有新闻
        public IList<NewsInfo> GetNewsByBigClass(int bigClassID)
        {
            IList<NewsInfo> news = new List<NewsInfo>();
            // The size 4 matches the four-byte int, and the value is bound to the WHERE clause on
            // BigClass.BigClassID.
            SqlParameter parm = new SqlParameter(PARM_BIGCLASS_ID,SqlDbType.Int,4);
            parm.Value = bigClassID;
            using (SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction,CommandType.Text,SQL_SELECT_NEWS_BY_BIGCLASS,parm))
            {
                while (dr.Read())
                {
                    // Uses the same ordinal mapping as the parameterless overload. The list stays
                    // empty when the class has no news or the ID is unknown.
                    news.Add(new NewsInfo(dr.GetInt32(0),  dr.GetInt32(1),  dr.GetString(2),  dr.GetString(3),  dr.GetString(4),  dr.GetDateTime(5),  dr.GetString(6),  dr.GetInt32(7)));
                }
            }

            return news;
        }

        //查询指定id的新闻信息
        public NewsInfo GetNews(int NewsID)
        {
            NewsInfo newsInfo = null;
            SqlParameter parm = new SqlParameter(PARM_NEWS_ID, SqlDbType.Int,4);
            parm.Value = NewsID;
            using (SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, SQL_SELECT_NEWS, parm))
            {
                // Reads at most one row. A missing NewsID gives a default-constructed NewsInfo,
                // not null.
                if (dr.Read())
                    newsInfo = new NewsInfo(dr.GetInt32(0), dr.GetInt32(1), dr.GetString(2), dr.GetString(3), dr.GetString(4), dr.GetDateTime(5), dr.GetString(6),dr.GetInt32(7));
                else
                    newsInfo = new NewsInfo();
            }
            return newsInfo;
        }

        //删除新闻
        public void DeleteNews(int NewsID)
        {
            SqlParameter parm = new SqlParameter(PARM_NEWS_ID, SqlDbType.Int, 4);
            parm.Value = NewsID;
            // The affected-row count is dropped, so deleting an ID that does not exist raises no
            // error here.
            SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, SQL_DELETE_NEWS, parm);
        }
        
        //按照大类删除新闻
        public void DeleteNewsByClass(int BigClassID)
        {
            SqlParameter parm = new SqlParameter(PARM_BIGCLASS_ID, SqlDbType.Int, 4);
            parm.Value = BigClassID;
            // Removes every news row of that class in one statement. BigClass.DeleteBigClass does
            // not remove these rows itself.
            SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, SQL_DELETE_NEWS_BY_BIGCLASS, parm);
        }
        public void InsertNews(NewsInfo newsInfo)
        {
            try
            {
                // Title is sent as varchar(200) and author as varchar(50). Content has no size
                // given, so its length comes from the value.
                SqlParameter[] parms = new SqlParameter[]{
				    new SqlParameter(PARM_TITLE, SqlDbType.VarChar, 200),
				    new SqlParameter(PARM_BIGCLASS_ID, SqlDbType.Int),
                    new SqlParameter(PARM_AUTHOR, SqlDbType.VarChar, 50),
				    new SqlParameter(PARM_CONTENT, SqlDbType.VarChar),
				    new SqlParameter(PARM_ADDTIME,SqlDbType.DateTime),
                    new SqlParameter(PARM_READCISHU,SqlDbType.Int)};
                
                parms[0].Value = newsInfo.Title;
                parms[1].Value = newsInfo.BigClassID;
                parms[2].Value = newsInfo.Author;
                parms[3].Value = newsInfo.Content;
                parms[4].Value = newsInfo.AddTime;
                // ReadCishu is copied from the object, so the new row starts with whatever count
                // the caller set, for example 0.
                parms[5].Value = newsInfo.ReadCishu;                
                SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, SQL_INSERT_NEWS, parms);
            }
            catch
            {
                throw;
            }
        }

        //改变公告阅读次数
        public void UpdateNewsReadCishu(int NewsID)
        {
            SqlParameter parm = new SqlParameter(PARM_NEWS_ID, SqlDbType.Int, 4);
            parm.Value = NewsID;
            // The affected-row count is ignored, so a missing NewsID leaves the table unchanged
            // without signalling.
            SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, SQL_UPDATE_READCISHU_NEWS, parm);
        }

        //修改公告
        public void UpdateNews(NewsInfo newsInfo)
        {
            try
            {
                // The array order differs from the placeholder order in SQL_UPDATE_NEWS. This
                // works because each parameter binds by its name.
                SqlParameter[] parms = new SqlParameter[]{
				    new SqlParameter(PARM_TITLE, SqlDbType.VarChar,200),
				    new SqlParameter(PARM_BIGCLASS_ID, SqlDbType.Int,4),
                    new SqlParameter(PARM_AUTHOR, SqlDbType.VarChar,50),
				    new SqlParameter(PARM_CONTENT, SqlDbType.VarChar),
				    new SqlParameter(PARM_ADDTIME,SqlDbType.DateTime),
                    new SqlParameter(PARM_NEWS_ID, SqlDbType.Int,4)};
                
                parms[0].Value = newsInfo.Title;
                parms[1].Value = newsInfo.BigClassID;
                parms[2].Value = newsInfo.Author;
                parms[3].Value = newsInfo.Content;
                parms[4].Value = newsInfo.AddTime;
                // NewsID only selects the row in the WHERE clause and is never assigned.
                // BigClassID, however, is set, so an update can move a news item to another class.
                parms[5].Value = newsInfo.NewsID;
                                
                SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, SQL_UPDATE_NEWS, parms);
            }
            catch
            {
                throw;
            }
        }
    }
}
