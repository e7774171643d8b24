/*
 * A Button that also carries a StyleType value and a General.ButtonType value, and both properties
 * only store what is set.
 */
using System;
using System.Windows.Forms;

namespace Zalribex.NFC.Interface.Controls
{
	public class NeuButton : Button
	{
		private StyleType style;

		public StyleType Style
		{
			get { return this.style; }
			set { this.style = value; }
		}

		private General.ButtonType type;

		public General.ButtonType Type
		{
			get { return this.type; }
			set { this.type = value; }
		}
	}
}
