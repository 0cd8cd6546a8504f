/*
 * Runs SQL Server commands for the data-access layer. ExecuteNonQuery opens and disposes its own
 * connection within the call, while ExecuteReader hands the open connection to the returned
 * reader. Both go through PrepareCommand, which attaches the parameters and opens the connection.
 */
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace NewsSystem.DBUtility
{
    /// <summary>
    /// 执行 SQL Server 命令的帮助类
    /// </summary>
    public abstract class SqlHelper
    {
        //数据库连接字符串，读自站点配置
        public static readonly string ConnectionStringLocalTransaction = ConfigurationManager.ConnectionStrings["SQLConnString"].ConnectionString;

        //执行不返回结果的命令，返回受影响的行数
        public static int ExecuteNonQuery(string connectionString, CommandType cmdType, string cmdText, params SqlParameter[] commandParameters)
        {
            // The using block closes the connection once the row count is back, even if the
            // command throws.
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                SqlCommand cmd = PrepareCommand(conn, cmdType, cmdText, commandParameters);
                return cmd.ExecuteNonQuery();
            }
        }

        //执行返回结果的命令；关闭读取器时连接一同关闭
        public static SqlDataReader ExecuteReader(string connectionString, CommandType cmdType, string cmdText, params SqlParameter[] commandParameters)
        {
            SqlConnection conn = new SqlConnection(connectionString);
            try
            {
                SqlCommand cmd = PrepareCommand(conn, cmdType, cmdText, commandParameters);
                // CloseConnection ties the connection to the reader, so the caller must dispose
                // the reader to free it.
                return cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                // No reader owns the connection yet, so on failure only this close releases it.
                conn.Close();
                throw;
            }
        }

        private static SqlCommand PrepareCommand(SqlConnection conn, CommandType cmdType, string cmdText, SqlParameter[] cmdParms)
        {
            SqlCommand cmd = new SqlCommand(cmdText, conn);
            cmd.CommandType = cmdType;
            // A call with no parameters passes an empty array; an explicit null is accepted too
            // and adds none.
            if (cmdParms != null)
                cmd.Parameters.AddRange(cmdParms);
            conn.Open();
            return cmd;
        }
    }
}
