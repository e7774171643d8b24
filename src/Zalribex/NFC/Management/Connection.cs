/*
 * Creates one shared Npgsql connection from the SqlManager connection string on first access and
 * opens it. Every later access returns the same object, and nothing here closes it.
 */
using System;
using System.Configuration;
using System.Data.Common;
using Npgsql;

namespace Zalribex.NFC.Management
{
	/// <summary>
	/// 程序的数据库连接，连接串取自配置文件的 connectionStrings 中名为 SqlManager 的一项
	/// </summary>
	public class Connection
	{
		private static DbConnection instance;

		/// <summary>
		/// 已打开的连接，第一次使用时创建
		/// </summary>
		public static DbConnection Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["SqlManager"].ConnectionString);
					instance.Open();
				}
				return instance;
			}
		}
	}
}
