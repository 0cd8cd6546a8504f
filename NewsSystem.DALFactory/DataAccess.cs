/*
 * Chooses the data-access implementation at runtime by loading the assembly named in the WebDAL
 * setting and creating the BigClass or News class under that name.
 */
using System.Configuration;
using System.Reflection;

using NewsSystem.IDAL;

namespace NewsSystem.DALFactory
{
	/// <summary>        
	/// DataAccess。
	/// </summary>
	public sealed class DataAccess
	{
		/// <summary>
		/// Read once, when the type is first used; this one name serves as both assembly and
		/// namespace prefix.
		/// </summary>
		private static readonly string path = ConfigurationManager.AppSettings["WebDAL"];

		private DataAccess()
		{

		}

        /// <summary>        
		/// 创建BigClassDAL
		/// </summary>
		/// <returns>BigClassDAL</returns>
		public static IBigClass CreateBigClass()
		{
			string ClassNamespace = path + ".BigClass";	
			// Each call reloads the assembly by name; if the class isn't found, CreateInstance
			// returns null.
			return (IBigClass)Assembly.Load(path).CreateInstance(ClassNamespace);
		}

		/// <summary>        
		/// 创建NewsDAL
		/// </summary>
		/// <returns>NewsDAL</returns>
		public static INews CreateNews()
		{
			string ClassNamespace = path + ".News";	
			return (INews)Assembly.Load(path).CreateInstance(ClassNamespace);
		}

    }
}
