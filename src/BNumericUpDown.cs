using System;
using System.Windows.Forms;

namespace Toolbox
{
	[System.Drawing.ToolboxBitmap(typeof(NumericUpDown))]
	public class BNumericUpDown:NumericUpDown
	{
		/// <summary>
		/// Marks each text change as a user edit and reparses it at once, so Value follows typing
		/// without leaving the field.
		/// </summary>
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			this.UserEdit = true;
			this.UpdateEditText();
		}
	}
}
