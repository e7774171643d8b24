/*
 * A base entity with four string properties, each of which is null until it is set.
 */
using System;

namespace Zalribex.NFC.Object
{
	/// <summary>
	/// 实体基类：编码、名称、备注和一个备用字段
	/// </summary>
	public class NeuObject
	{
		private string id;

		private string name;

		private string memo;

		private string user01;

		public string ID
		{
			get { return this.id; }
			set { this.id = value; }
		}

		public string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}

		public string Memo
		{
			get { return this.memo; }
			set { this.memo = value; }
		}

		/// <summary>
		/// 备用字段
		/// </summary>
		public string User01
		{
			get { return this.user01; }
			set { this.user01 = value; }
		}

		/// <summary>
		/// 克隆，结果的运行时类型与本对象相同
		/// </summary>
		public NeuObject Clone()
		{
			// MemberwiseClone makes a shallow copy, so any reference fields a subclass adds stay
			// shared with the original. The as cast cannot yield null because the copy has this
			// object's type.
			return this.MemberwiseClone() as NeuObject;
		}
	}
}
