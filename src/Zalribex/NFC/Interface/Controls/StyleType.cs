using System;

namespace Zalribex.NFC.Interface.Controls
{
	/// <summary>
	/// 控件的外观样式
	/// </summary>
	public enum StyleType
	{
		System
	}
}
