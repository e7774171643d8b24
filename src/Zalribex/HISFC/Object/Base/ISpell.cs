/*
 * Any implementing type must expose three read-write string codes: SpellCode, WBCode and UserCode.
 */
using System;

namespace Zalribex.HISFC.Object.Base
{
	/// <summary>
	/// 拼音码、五笔码和自定义码
	/// </summary>
	public interface ISpell
	{
		string SpellCode { get; set; }

		string WBCode { get; set; }

		string UserCode { get; set; }
	}
}
