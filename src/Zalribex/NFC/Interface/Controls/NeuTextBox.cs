/*
 * A TextBox that only stores a StyleType value in its Style property.
 */
using System;
using System.Windows.Forms;

namespace Zalribex.NFC.Interface.Controls
{
	public class NeuTextBox : TextBox
	{
		private StyleType style;

		public StyleType Style
		{
			get { return this.style; }
			set { this.style = value; }
		}
	}
}
