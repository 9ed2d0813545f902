/*
 * A TabControl whose tab strip can be hidden at run time through TabButtonsVisible, while the
 * designer keeps showing it.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Toolbox
{
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(TabControl))]
	public class BTabControl :TabControl
	{
		#region constants
		private const int TCM_ADJUSTRECT = 0x1328;
		#endregion
		#region events
		[Description("Occurs when the tab buttons visibility is changed.")]
		[Category("Property Changed")]
		public event EventHandler TabButtonsVisibleChanged;
		#endregion
		#region fields
		private bool _tabButtonsVisible = true;
		#endregion
		#region properties
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Browsable(true)]
		[DefaultValue(true)]
		[Category("Design")]
		[Description("Gets or sets a value indicating whether the tab buttons are visible.")]
		public bool TabButtonsVisible
		{
			get { return _tabButtonsVisible; }
			set
			{
				if (_tabButtonsVisible != value)
				{
					_tabButtonsVisible = value;
					// Calls the base resize handler so the page area is laid out again under the
					// new setting.
					base.OnResize(EventArgs.Empty);
					this.OnTabButtonsVisibleChanged(EventArgs.Empty);
				}
			}
		}
		#endregion
		#region overrides
		protected override void WndProc(ref Message m)
		{
			if (m.Msg == TCM_ADJUSTRECT)
			{
				// Answering TCM_ADJUSTRECT with 1 and skipping the base leaves the rectangle
				// unadjusted, so the pages cover the area the tab strip would take.
				if (this._tabButtonsVisible == false && this.DesignMode == false)
				{
					m.Result = new IntPtr(1);
					return;
				}
			}
			base.WndProc(ref m);
		}

		protected virtual void OnTabButtonsVisibleChanged(EventArgs e)
		{
			if (TabButtonsVisibleChanged != null)
			{
				TabButtonsVisibleChanged(this, e);
			}
		}
		#endregion
	}
}
