/*
 * Holds one transaction for the whole program on the shared connection. BeginTransaction must run
 * before Commit, because trans starts null, while RollBack skips a transaction that is absent or
 * already ended.
 */
using System;
using System.Data.Common;

namespace Zalribex.NFC.Management
{
	/// <summary>
	/// 程序共用的事务
	/// </summary>
	public class PublicTrans
	{
		private static DbTransaction trans;

		public static DbTransaction Trans
		{
			get { return trans; }
		}

		public static void BeginTransaction()
		{
			trans = Connection.Instance.BeginTransaction();
		}

		public static void Commit()
		{
			trans.Commit();
		}

		/// <summary>
		/// 回滚；事务已结束时什么也不做，所以可以多次调用
		/// </summary>
		public static void RollBack()
		{
			if (trans != null && trans.Connection != null)
			{
				trans.Rollback();
			}
		}
	}
}
