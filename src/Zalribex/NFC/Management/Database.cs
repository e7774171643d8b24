using System;
using System.Data.Common;
using System.IO;

namespace Zalribex.NFC.Management
{
	/// <summary>
	/// 数据访问基类：在程序的连接上执行SQL，出错时返回-1并把原因放在Err中
	/// </summary>
	public class Database
	{
		private string err = "";

		private DbTransaction trans;

		/// <summary>
		/// ExecQuery打开的结果集
		/// </summary>
		protected DbDataReader Reader;

		/// <summary>
		/// 最近一次的错误信息
		/// </summary>
		public string Err
		{
			get { return this.err; }
			set { this.err = value; }
		}

		/// <summary>
		/// 以后的语句都在此事务中执行
		/// </summary>
		public void SetTrans(DbTransaction transaction)
		{
			this.trans = transaction;
		}

		/// <summary>
		/// 把Err追加到程序目录下的err.log
		/// </summary>
		public void WriteErr()
		{
			File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "err.log"),
				DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + this.err + Environment.NewLine);
		}

		/// <summary>
		/// 执行查询，成功后Reader打开在结果上
		/// </summary>
		public int ExecQuery(string sql)
		{
			try
			{
				this.Reader = this.CreateCommand(sql).ExecuteReader();
				return 0;
			}
			catch (Exception ex)
			{
				this.err = ex.Message;
				return -1;
			}
		}

		/// <summary>
		/// 执行非查询语句，返回影响的行数
		/// </summary>
		public int ExecNoQuery(string sql)
		{
			try
			{
				return this.CreateCommand(sql).ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				this.err = ex.Message;
				return -1;
			}
		}

		/// <summary>
		/// 执行带参数a的语句，value绑定到a
		/// </summary>
		public int InputLong(string sql, string value)
		{
			try
			{
				DbCommand command = this.CreateCommand(sql);
				DbParameter parameter = command.CreateParameter();
				parameter.ParameterName = "a";
				parameter.Value = (object)value ?? DBNull.Value;
				command.Parameters.Add(parameter);
				return command.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				this.err = ex.Message;
				return -1;
			}
		}

		private DbCommand CreateCommand(string sql)
		{
			// A transaction that has been committed or rolled back has no connection any more;
			// a statement sent on it fails rather than running outside the transaction.
			if (this.trans != null && this.trans.Connection == null)
			{
				throw new InvalidOperationException("事务已结束");
			}
			DbCommand command = Connection.Instance.CreateCommand();
			command.CommandText = sql;
			command.Transaction = this.trans;
			return command;
		}
	}
}
