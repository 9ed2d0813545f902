/*
 * Builds one window that places each Toolbox control and wires them together. A file dropped on
 * the text box is written to a log in the temp folder, and the Delete button checks that box and
 * asks before clearing it. Picking a radio button updates a label, and a check box shows or hides
 * the tab buttons. Main starts the window on an STA thread.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Toolbox.Example
{
	/// <summary>
	/// One form that uses each Toolbox control once.
	/// </summary>
	public class ExampleForm : Form
	{
		/// <summary>
		/// The log file sits in a ToolboxExample folder under the temp path; the tests show that
		/// the BLog constructor creates a missing folder.
		/// </summary>
		private readonly BLog _log = new BLog(Path.Combine(Path.GetTempPath(), "ToolboxExample", "drops.log"));
		/// <summary>
		/// Kept as a field so that OnDeleteClick can read and clear the dropped path.
		/// </summary>
		private readonly BTextBox _fileBox = new BTextBox { DropType = DropType.File, Location = new Point(10, 50), Width = 260 };

		public ExampleForm()
		{
			this.Text = "Toolbox example";
			this.ClientSize = new Size(560, 260);

			// The icon is drawn in code: a transparent 16×16 bitmap with a blue circle inset by
			// one pixel on each side.
			Bitmap image = new Bitmap(16, 16);
			using (Graphics graphics = Graphics.FromImage(image))
			{
				graphics.Clear(Color.Transparent);
				graphics.FillEllipse(Brushes.SteelBlue, 1, 1, 14, 14);
			}
			BButton imageButton = new BButton { Text = "Image button", Image = image, Location = new Point(10, 10), Size = new Size(130, 30) };

			// The handler leaves e.FileName unchanged, so the box shows the full dropped path.
			_fileBox.DropFile += (sender, e) => _log.WriteLine("Dropped {0}", e.FileName);
			BButton deleteButton = new BButton { Text = "Delete", Location = new Point(280, 48), Size = new Size(80, 26) };
			deleteButton.Click += this.OnDeleteClick;

			BNumericUpDown upDown = new BNumericUpDown { Location = new Point(10, 90), Width = 80 };

			Label selected = new Label { Location = new Point(10, 230), AutoSize = true };
			BRadioGroup group = new BRadioGroup { Text = "Choice", AutoResizeChilds = true, Location = new Point(10, 120), Size = new Size(160, 100) };
			// Subscribed before Items is set, because assigning Items checks the first button and
			// raises ItemsChecked, so the label starts as "Selected index: 0".
			group.ItemsChecked += (sender, e) => selected.Text = "Selected index: " + group.SelectedIndex;
			group.Items = new[] { new RadioButton { Text = "One" }, new RadioButton { Text = "Two" }, new RadioButton { Text = "Three" } };

			BTabControl tabs = new BTabControl { Location = new Point(200, 120), Size = new Size(340, 100) };
			tabs.TabPages.Add(new TabPage("First") { Controls = { new Label { Text = "First page", AutoSize = true } } });
			tabs.TabPages.Add(new TabPage("Second") { Controls = { new Label { Text = "Second page", AutoSize = true } } });
			CheckBox tabButtons = new CheckBox { Text = "Tab buttons visible", Checked = true, Location = new Point(200, 90), AutoSize = true };
			// The check box starts checked to match the tab buttons, which are visible by default.
			tabButtons.CheckedChanged += (sender, e) => tabs.TabButtonsVisible = tabButtons.Checked;

			this.Controls.AddRange(new Control[] { imageButton, _fileBox, deleteButton, upDown, group, selected, tabButtons, tabs });
		}

		private void OnDeleteClick(object sender, EventArgs e)
		{
			if (_fileBox.Text.Length == 0)
			{
				// The message is formatted like string.Format and reads "There is no file name to
				// delete; drop a file on the text box."
				MsgBox.Error(this, "There is no {0} to delete; drop a file on the text box.", "file name");
			}
			else if (MsgBox.RealyDelete(this, _fileBox.Text))
			{
				// Reached only when RealyDelete returns true; only the text is cleared, and no
				// file is removed from disk.
				_fileBox.Text = "";
			}
		}

		/// <summary>
		/// Windows Forms and OLE drag-and-drop need a single-threaded apartment.
		/// </summary>
		[STAThread]
		public static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new ExampleForm());
		}
	}
}
