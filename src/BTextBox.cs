/*
 * A TextBox that accepts one dragged file or folder path. DropType chooses which kind, and its
 * setter alone switches AllowDrop, which is hidden and read-only here. Drag-enter shows a link
 * effect only when the first dragged path exists as the chosen kind. On drop, the first path goes
 * to DropFile handlers and becomes the text unless DropSilent is set.
 */
using System;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Windows.Forms;

namespace Toolbox
{
	public class BTextBox:TextBox
	{
		public delegate void DropFileEventHandler(object sender, DropFileEventArgs e);

		#region events
		[Description("Occurs when file drop activity changed.")]
		[Category("Property Changed")]
		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		public event EventHandler FileDropChanged;

		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Category("DragDrop")]
		[Description("Occurs when drop a file.")]
		public event DropFileEventHandler DropFile;
		#endregion

		#region fields
		private DropType _dropType = DropType.None;
		private bool _dropSilent = false;

		#endregion
		#region properties
		[DefaultValue(typeof(DropType), "None")]
		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Category("Appearance")]
		[Description("Gets or sets a value indicating whether file drop is active.")]
		public DropType DropType
		{
			get { return _dropType; }
			set
			{
				if (_dropType != value)
				{
					_dropType = value;
					// Any value other than None enables dropping, and FileDropChanged follows each
					// actual change.
					base.AllowDrop = (_dropType != DropType.None);
					this.OnFileDropChanged(EventArgs.Empty);
				}
			}
		}

		[DefaultValue(false)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool AllowDrop
		{
			get { return base.AllowDrop; }
		}

		[DefaultValue(false)]
		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Category("Appearance")]
		[Description("Gets or sets a value indicating whether drop is silent and the text is not displayd on the BTextBox.")]
		public bool DropSilent
		{
			get { return _dropSilent; }
			set { _dropSilent = value; }
		}
		#endregion
		public BTextBox()
		{
			// Dropping stays off until DropType is set.
			base.AllowDrop = false;
		}

		#region protected methods and events
		protected virtual void OnFileDropChanged(EventArgs e)
		{
			if(FileDropChanged!=null)
			{
				FileDropChanged(this, e);
			}
		}

		protected virtual void OnDropFile(DropFileEventArgs e)
		{
			if (DropFile != null)
			{
				DropFile(this, e);
			}
		}

		protected override void OnDragDrop(DragEventArgs e)
		{
			base.OnDragDrop(e);
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				string[] paths = (string[])e.Data.GetData(DataFormats.FileDrop);
				if(paths!=null && paths.Length!=0)
				{
					// Only the first path is used. Handlers may replace FileName, and the replaced
					// value is what the box shows.
					DropFileEventArgs arg = new DropFileEventArgs(paths[0]);
					this.OnDropFile(arg);
					if(_dropSilent==false)
					{
						this.Text = arg.FileName;
					}
				}
			}
		}

		protected override void OnDragEnter(DragEventArgs e)
		{
			base.OnDragEnter(e);
			// Reset first so every early return refuses the drop.
			e.Effect = DragDropEffects.None;
			if (_dropType == DropType.None)
				return;
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				string[] paths = (string[])e.Data.GetData(DataFormats.FileDrop);
				if(paths!=null && paths.Length!=0)
				{
					// Only the first path is tested, so with DropType.File a folder first in the
					// list gives no effect even if a later path is a file.
					switch (_dropType)
					{
						case DropType.File:
							if (System.IO.File.Exists(paths[0]))
							{
								e.Effect = DragDropEffects.Link;
							}
							break;
						case DropType.Folder:
							if (System.IO.Directory.Exists(paths[0]))
							{
								e.Effect = DragDropEffects.Link;
							}
							break;
					}
				}
			}
		}
		#endregion
}
}
