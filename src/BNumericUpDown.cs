using System;
using System.Windows.Forms;

namespace Toolbox
{
	[System.Drawing.ToolboxBitmap(typeof(NumericUpDown))]
	public class BNumericUpDown:NumericUpDown
	{
		/// <summary>
		/// Set while typed text is reparsed, so the new Value does not rewrite the text being typed.
		/// </summary>
		private bool _parsing;

		/// <summary>
		/// Marks each text change as a user edit and reparses it at once, so Value follows typing
		/// without leaving the field; the text is formatted when the field loses focus.
		/// </summary>
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			_parsing = true;
			this.ParseEditText();
			_parsing = false;
			this.UserEdit = true;
		}

		protected override void UpdateEditText()
		{
			if (!_parsing)
			{
				base.UpdateEditText();
			}
		}
	}
}
