/*
 * Each control is checked through a small subclass that calls its protected handlers (OnPaint,
 * OnDragEnter, OnDragDrop, WndProc) directly, so no mouse or visible window is needed. The tests
 * cover text placement beside an image, drag-and-drop acceptance and events, parsing of typed
 * text, syncing of the radio group, and hiding of tab buttons.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Toolbox.Tests
{
	public class BButtonTests
	{
		private class PaintedButton : BButton
		{
			/// <summary>
			/// Paints the button once into an offscreen bitmap the size of the button.
			/// </summary>
			public Bitmap PaintOnce()
			{
				Bitmap bitmap = new Bitmap(this.Width, this.Height);
				using (Graphics graphics = Graphics.FromImage(bitmap))
				{
					this.OnPaint(new PaintEventArgs(graphics, this.ClientRectangle));
				}
				return bitmap;
			}
		}

		/// <summary>
		/// Columns of the leftmost and rightmost red text pixels.
		/// </summary>
		private static int[] TextColumns(PaintedButton button, ContentAlignment align)
		{
			button.TextAlign = align;
			Bitmap bitmap = button.PaintOnce();
			// If no red pixel is found the result stays {int.MaxValue, -1}, so the InRange checks
			// fail.
			int left = int.MaxValue, right = -1;
			for (int x = 0; x < bitmap.Width; x++)
			{
				for (int y = 0; y < bitmap.Height; y++)
				{
					Color pixel = bitmap.GetPixel(x, y);
					// Only text pixels pass this test: the white background and lime image have
					// high green. The loose thresholds allow for antialiased edges.
					if (pixel.R > 180 && pixel.G < 100 && pixel.B < 100)
					{
						left = Math.Min(left, x);
						right = Math.Max(right, x);
					}
				}
			}
			return new[] { left, right };
		}

		[Fact]
		public void PaintsTextBesideImagePlacedByTextAlign()
		{
			Bitmap image = new Bitmap(16, 16);
			using (Graphics graphics = Graphics.FromImage(image))
			{
				graphics.Clear(Color.Lime);
			}
			PaintedButton button = new PaintedButton { Size = new Size(200, 40), Text = "Hello", Image = image, ForeColor = Color.Red, BackColor = Color.White };

			int[] left = TextColumns(button, ContentAlignment.MiddleLeft);
			// With a 16-pixel image on the left, left-aligned text must start between columns 20
			// and 30, which is beside the image and not over it.
			Assert.InRange(left[0], 20, 30);
			int[] right = TextColumns(button, ContentAlignment.MiddleRight);
			// Right-aligned text must end within the last 20 columns of the 200-pixel button.
			Assert.InRange(right[1], 180, 199);
			Assert.Equal("Hello", button.Text);

			int changed = 0;
			button.TextChanged += (sender, e) => changed++;
			button.Text = "World";
			Assert.Equal(1, changed);
		}
	}

	public class BTextBoxTests
	{
		private class DropTextBox : BTextBox
		{
			public DragDropEffects EnterWith(string path)
			{
				DragEventArgs e = Dragged(path);
				this.OnDragEnter(e);
				return e.Effect;
			}

			public void DropWith(params string[] paths)
			{
				this.OnDragDrop(Dragged(paths));
			}

			private static DragEventArgs Dragged(params string[] paths)
			{
				// The effect starts as All, so EnterWith reports None or Link only if OnDragEnter
				// sets it.
				return new DragEventArgs(new DataObject(DataFormats.FileDrop, paths), 0, 0, 0, DragDropEffects.All, DragDropEffects.All);
			}
		}

		private static readonly string _folder = Path.GetTempPath();
		/// <summary>
		/// The test assembly's own file serves as a file that surely exists, and its name is the
		/// "Toolbox.dll" checked later.
		/// </summary>
		private static readonly string _file = typeof(BTextBox).Assembly.Location;

		[Fact]
		public void DropOfFileRaisesDropFileAndShowsHandlersName()
		{
			DropTextBox box = new DropTextBox { DropType = DropType.File };
			string dropped = null;
			box.DropFile += (sender, e) =>
			{
				dropped = e.FileName;
				// The handler replaces the path with the bare file name, and the box must show
				// that replaced value.
				e.FileName = Path.GetFileName(e.FileName);
			};

			Assert.Equal(DragDropEffects.Link, box.EnterWith(_file));
			// Two paths are dropped; dropped still equals the file afterwards, so the folder in
			// second place does not replace it.
			box.DropWith(_file, _folder);

			Assert.Equal(_file, dropped);
			Assert.Equal("Toolbox.dll", box.Text);
		}

		[Fact]
		public void DragEnterLinksOnlyExistingPathOfDropType()
		{
			DropTextBox box = new DropTextBox();
			Assert.Equal(DragDropEffects.None, box.EnterWith(_file));

			box.DropType = DropType.File;
			Assert.Equal(DragDropEffects.None, box.EnterWith(_folder));
			// A path that does not exist is refused even when its type matches.
			Assert.Equal(DragDropEffects.None, box.EnterWith(_file + ".missing"));

			box.DropType = DropType.Folder;
			Assert.Equal(DragDropEffects.Link, box.EnterWith(_folder));
			Assert.Equal(DragDropEffects.None, box.EnterWith(_file));
		}

		[Fact]
		public void DropSilentKeepsText()
		{
			DropTextBox box = new DropTextBox { DropType = DropType.File, DropSilent = true, Text = "before" };
			bool raised = false;
			box.DropFile += (sender, e) => raised = true;

			box.DropWith(_file);

			// With DropSilent the event is still raised, but the text is left unchanged.
			Assert.True(raised);
			Assert.Equal("before", box.Text);
		}

		[Fact]
		public void DropTypeSetsAllowDropAndRaisesFileDropChangedOnChange()
		{
			BTextBox box = new BTextBox();
			int changed = 0;
			box.FileDropChanged += (sender, e) => changed++;

			box.DropType = DropType.Folder;
			Assert.True(box.AllowDrop);
			// Setting the same value again raises no event, so the count stays at 1.
			box.DropType = DropType.Folder;
			Assert.Equal(1, changed);
			box.DropType = DropType.None;
			Assert.False(box.AllowDrop);
			Assert.Equal(2, changed);
		}
	}

	public class BNumericUpDownTests
	{
		[Fact]
		public void ValueFollowsTypedText()
		{
			BNumericUpDown upDown = new BNumericUpDown();
			bool changed = false;
			upDown.ValueChanged += (sender, e) => changed = true;

			upDown.Text = "42";

			Assert.True(changed);
			Assert.Equal(42m, upDown.Value);

			// Typing reaches the inner text box, not the Text setter, which formats as it sets.
			upDown.DecimalPlaces = 2;
			// Writing to the inner text box bypasses formatting: "4" stays "4" and is not shown as
			// "4.00", yet Value still becomes 4.
			upDown.Controls.OfType<TextBox>().Single().Text = "4";
			Assert.Equal("4", upDown.Text);
			Assert.Equal(4m, upDown.Value);
		}
	}

	public class BRadioGroupTests
	{
		private static string State(BRadioGroup group, RadioButton[] buttons)
		{
			// Gives "selectedIndex:checkedIndex", for example "2:2"; FindIndex yields -1 when no
			// button is checked.
			return group.SelectedIndex + ":" + Array.FindIndex(buttons, b => b.Checked);
		}

		[Fact]
		public void ItemsSelectedIndexAndCheckedButtonAgree()
		{
			BRadioGroup group = new BRadioGroup();
			RadioButton[] buttons = { new RadioButton(), new RadioButton(), new RadioButton() };
			int raised = 0;
			group.ItemsChecked += (sender, e) => raised++;

			group.Items = buttons;
			Assert.Equal(buttons, group.Items);
			Assert.Equal("0:0", State(group, buttons));

			group.SelectedIndex = 2;
			Assert.Equal("2:2", State(group, buttons));
			// Two raises so far: one from assigning Items, which checks the first button, and one
			// from SelectedIndex = 2. The click below makes three.
			Assert.Equal(2, raised);

			buttons[1].PerformClick();
			Assert.Equal("1:1", State(group, buttons));
			Assert.Equal(3, raised);
		}

		[Fact]
		public void SelectedIndexCountsRadioButtonsOnly()
		{
			BRadioGroup group = new BRadioGroup();
			// The label added first is not counted, so index 1 still means buttons[1].
			group.Controls.Add(new Label());
			RadioButton[] buttons = { new RadioButton(), new RadioButton(), new RadioButton() };

			group.Items = buttons;
			Assert.Equal("0:0", State(group, buttons));
			group.SelectedIndex = 1;
			Assert.Equal("1:1", State(group, buttons));
			buttons[2].PerformClick();
			Assert.Equal("2:2", State(group, buttons));
		}

		[Fact]
		public void AutoResizeChildsLaysOutOneButtonPerRow()
		{
			BRadioGroup group = new BRadioGroup { AutoResizeChilds = true, Size = new Size(150, 120) };
			RadioButton[] buttons = { new RadioButton(), new RadioButton(), new RadioButton() };

			group.Items = buttons;

			// Equal row spacing and a shared left edge show a single column with one button per
			// row.
			int row = buttons[1].Top - buttons[0].Top;
			Assert.True(row > 0);
			Assert.Equal(row, buttons[2].Top - buttons[1].Top);
			Assert.Equal(buttons[0].Left, buttons[2].Left);
			// True means the designer would save the non-default AutoResizeChilds value.
			Assert.True(TypeDescriptor.GetProperties(group)["AutoResizeChilds"].ShouldSerializeValue(group));
		}
	}

	public class BTabControlTests
	{
		private class MessagedTabControl : BTabControl
		{
			public IntPtr AdjustRect()
			{
				// Sends message 0x1328 with zero parameters straight to WndProc and returns its
				// Result.
				Message message = Message.Create(this.Handle, 0x1328, IntPtr.Zero, IntPtr.Zero);
				this.WndProc(ref message);
				return message.Result;
			}
		}

		[Fact]
		public void HiddenTabButtonsAnswerAdjustRectItself()
		{
			MessagedTabControl tabs = new MessagedTabControl();
			int changed = 0;
			tabs.TabButtonsVisibleChanged += (sender, e) => changed++;
			// While the tab buttons are visible, the message gets a zero result.
			Assert.Equal(IntPtr.Zero, tabs.AdjustRect());

			tabs.TabButtonsVisible = false;
			tabs.TabButtonsVisible = false;

			Assert.Equal(1, changed);
			// Once the buttons are hidden, the control answers the message itself with 1.
			Assert.Equal(new IntPtr(1), tabs.AdjustRect());
		}
	}
}
