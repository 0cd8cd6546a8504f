/*
 * Reads and writes rows of the BigClass table, which holds an ID and a name for each category.
 * Each method builds its SqlParameter objects from the two parameter-name constants and passes one
 * of the fixed SQL strings to SqlHelper on the same connection string. Read methods copy each row
 * into a BigClassInfo by column position. Write methods return nothing and pass any database
 * exception on to the caller.
 */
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
    /// Has no access modifier, so it is internal to this assembly; other code reaches it through
    /// IBigClass.
    /// </summary>
    class BigClass : IBigClass
    {
        #region SQL
        /// <summary>
        /// Has no ORDER BY, so the order of the list GetBigClasses returns is whatever the server
        /// produces.
        /// </summary>
        private const string SQL_SELECT_BIGCLASSES = "SELECT BigClassID, BigClassName FROM BigClass";
        private const string SQL_SELECT_BIGCLASS = "SELECT BigClassID, BigClassName from BigClass WHERE BigClassID = @BigClassID";
        private const string SQL_DELETE_BIGCLASS = "delete from BigClass where BigClassID = @BigClassID";
        private const string SQL_INSERT_BIGCLASS = "insert BigClass(BigClassName) values(@BigClassName)";
        private const string SQL_UPDATE_BIGCLASS = "update BigClass set BigClassName=@BigClassName where BigClassID=@BigClassID";
        #endregion

        #region 参数
        /// <summary>
        /// These names must match the placeholders in the SQL strings above, because SqlClient
        /// binds text-command parameters by name.
        /// </summary>
        private const string PARM_BIGCLASS_ID = "@BigClassID";
        private const string PARM_BIGCLASS_NAME = "@BigClassName";
        #endregion

        //读取所有大类
        public IList<BigClassInfo> GetBigClasses()
        {
            IList<BigClassInfo> bigClassList = new List<BigClassInfo>();
            // Passes null for the parameters because this query has no placeholders.
            using (SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, SQL_SELECT_BIGCLASSES, null))
            {
                while (dr.Read())
                {
                    // Ordinal 0 is BigClassID and ordinal 1 is BigClassName, following the SELECT
                    // column order. GetString throws if a name is NULL, so every row needs a
                    // non-null name.
                    bigClassList.Add(new BigClassInfo(dr.GetInt32(0), dr.GetString(1)));
                }
            }
            return bigClassList;
        }

        //读取一个大类信息
        public BigClassInfo GetBigClass(int bigClassID)
        {
            BigClassInfo bigClassInfo = null;
            SqlParameter parm = new SqlParameter(PARM_BIGCLASS_ID, SqlDbType.Int);
            parm.Value = bigClassID;
            using (SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, SQL_SELECT_BIGCLASS, parm))
            {
                // An unknown ID does not give null. It gives a BigClassInfo built by the
                // parameterless constructor, so callers cannot use a null check to detect a
                // missing row.
                if (dr.Read())
                    bigClassInfo = new BigClassInfo(dr.GetInt32(0), dr.GetString(1));
                else
                    bigClassInfo = new BigClassInfo();
            }
            return bigClassInfo;
        }

        //获得查询所有大类的命令
        public static SqlCommand GetCommand()
        {
            // Sets only the command text. The caller must attach a Connection before executing it.
            return new SqlCommand(SQL_SELECT_BIGCLASSES);
        }

        //根据大类ID删除大类
        public void DeleteBigClass(int bigClassID)
        {
            SqlParameter parm = new SqlParameter(PARM_BIGCLASS_ID, SqlDbType.Int);
            parm.Value = bigClassID;
            // The affected-row count is dropped, so a nonexistent ID passes silently. Rows in News
            // that use this ID are not touched here; News.DeleteNewsByClass removes them
            // separately.
            SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, SQL_DELETE_BIGCLASS, parm);
        }

        //修改大类
        public void UpdateBigClass(BigClassInfo bigClassInfo)
        {
            try
            {
                SqlParameter[] parms = new SqlParameter[]{
				    new SqlParameter(PARM_BIGCLASS_ID, SqlDbType.Int),
				    new SqlParameter(PARM_BIGCLASS_NAME, SqlDbType.VarChar, 50)};
                parms[0].Value = bigClassInfo.BigClassID;
                parms[1].Value = bigClassInfo.BigClassName;
                // The UPDATE matches on BigClassID, so an object whose ID is not in the table
                // changes nothing.
                SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, SQL_UPDATE_BIGCLASS, parms);
            }
            catch
            {
                throw;
            }
        }

        //增加大类
        public void InsertBigClass(BigClassInfo bigClassInfo)
        {
            try
            {
                SqlParameter[] parms = new SqlParameter[]{
				    new SqlParameter(PARM_BIGCLASS_ID, SqlDbType.Int),
				    new SqlParameter(PARM_BIGCLASS_NAME, SqlDbType.VarChar, 50)};
                parms[0].Value = bigClassInfo.BigClassID;
                parms[1].Value = bigClassInfo.BigClassName;
                // Only BigClassName appears in the INSERT column list, so the new row's ID is not
                // taken from bigClassInfo.
                SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, SQL_INSERT_BIGCLASS, parms);
            }
            catch
            {
                throw;
            }
        }
    }
}
