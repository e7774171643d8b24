/*
 * Holds the ButtonType enum that NeuButton's Type property uses. Normal is its only member.
 */
using System;

namespace Zalribex.NFC.Interface.Controls
{
	public class General
	{
		/// <summary>
		/// 按钮的类型
		/// </summary>
		public enum ButtonType
		{
			Normal
		}
	}
}
