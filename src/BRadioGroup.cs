/*
 * A GroupBox that owns a set of radio buttons and tracks the checked one as SelectedIndex, counted
 * over radio buttons only. Assigning Items replaces the radio buttons and hooks their
 * CheckedChanged. A user check maps back to an index through that handler. Every SelectedIndex
 * assignment raises ItemsChecked, even when the index is unchanged. With AutoResizeChilds set,
 * radio buttons are spaced down the box on each resize, padding change and child add or remove.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Toolbox
{
	[System.Drawing.ToolboxBitmap(typeof(GroupBox))]
	public class BRadioGroup : GroupBox
	{
		#region events
		public delegate void ItemsCheckedEventHandler(object sender, EventArgs e);
		public event ItemsCheckedEventHandler ItemsChecked;
		#endregion
		#region fields		
		private int _selectedIndex = -1;
		/// <summary>
		/// Set while SelectedIndex checks a button itself, so the CheckedChanged handler does not
		/// assign the index again.
		/// </summary>
		private bool _setChecked = false;
		private bool _autoResizeChilds = false;
		#endregion
		#region property
		[DefaultValue(-1)]
		[Category("Data"), Bindable(true)]
		public int SelectedIndex
		{
			get { return _selectedIndex; }
			set
			{
				_selectedIndex = value;
                if (value != -1 && this.Controls.Count != 0)
                {
                    // Index counts radio buttons only, as Items and the CheckedChanged handler do;
                    // an index past the last radio button throws.
                    RadioButton button = this.Items[value];
                    if (button != null)
                    {
						_setChecked = true;
                        button.Checked = true;
						_setChecked = false;
                    }
                }
                // Raised also for -1, when no button is touched.
                OnItemsChecked(new EventArgs());
			}
		}

		[DefaultValue(false)]
		[Category("Behavior"), Bindable(true)]
		public bool AutoResizeChilds
		{
			get { return _autoResizeChilds; }
			set { _autoResizeChilds = value; }
		}

		[Localizable(false), TypeConverter(typeof(StringConverter))]
		[Category("Data"), Bindable(true)]
		public RadioButton[] Items
		{
			get
			{
				// With no child controls this returns null rather than an empty array; with only
				// non-radio children it returns an empty array.
				if(this.Controls.Count!=0)
				{
					List<RadioButton> radioButtons = new List<RadioButton>();
					foreach (Control item in this.Controls)
					{
						if (item is RadioButton)
						{
							radioButtons.Add((RadioButton)item);
						}
					}
					return radioButtons.ToArray();
				}
				return null;
			}
			set
			{
				// remove all
				for (int i = this.Controls.Count - 1; i >= 0; i--)
				{
					if(this.Controls[i] is RadioButton)
					{
						((RadioButton)this.Controls[i]).CheckedChanged -= new EventHandler(this.OnRadioButtonCheckedChanged);
						this.Controls.RemoveAt(i);
					}				
				}
				// add new
				if (value != null && value.Length != 0)
				{
					foreach (RadioButton radioButton in value)
					{
						if (radioButton != null)
						{
							radioButton.CheckedChanged += new EventHandler(this.OnRadioButtonCheckedChanged);
							radioButton.AutoSize = true;
							this.Controls.Add(radioButton);
						}
					}
					this.DoResize();
					// A first fill selects the first button, while an index already set is kept.
					if (_selectedIndex == -1)
						this.SelectedIndex = 0;
				}
			}
		}
		#endregion
		#region private method handling
		private void OnRadioButtonCheckedChanged(object sender, EventArgs e)
		{
			// Only the button being checked sets the index; the one being unchecked is skipped.
			if (!_setChecked && ((RadioButton)sender).Checked)
			{
				int count = 0;
				foreach (Control item in this.Controls)
				{
					if (item is RadioButton)
					{
						if (item == sender)
						{
							this.SelectedIndex = count;
						}
						count++;
					}
				}				
			}
		}

		private void DoResize()
		{
			if (_autoResizeChilds && Controls.Count != 0)
			{
				int textHeight = 0;
				foreach (Control item in this.Controls)
				{
					RadioButton rb = (item as RadioButton);
					if (rb != null)
					{
						// Reserves the first radio button's height plus 5 pixels from the client
						// height.
						textHeight = rb.Height + 5;
						break;
					}
				}

				// The divisor counts all child controls. Client height 100, button height 17 and 3
				// children give (100 - 22) / 3 = 26, so the buttons sit at Y 18, 44 and 70.
				int itemHeight = (ClientSize.Height - textHeight) / this.Controls.Count;
				int currentLocationY = itemHeight / 2 + 5;
				foreach (Control item in this.Controls)
				{
					RadioButton rb = (item as RadioButton);
					if (rb != null)
					{
						rb.Location = new Point(Padding.Left + 3, currentLocationY);
						currentLocationY += itemHeight;
           			}
				}
			}
		}
		#endregion
		#region Overrides
		[Browsable(true)]
		protected virtual void OnItemsChecked(EventArgs e)
		{
			if (ItemsChecked != null)
			{
				ItemsChecked(this, e);
			}				
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			this.DoResize();
		}

		protected override void OnPaddingChanged(EventArgs e)
		{
			base.OnPaddingChanged(e);
			this.DoResize();
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			this.DoResize();
		}

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			base.OnControlRemoved(e);
			this.DoResize();
		}
		#endregion

	}
}
