/*
 * Keeps a newest-first log in memory, capped at MaxLines. Setting FileName loads an existing file,
 * and each WriteLine rewrites the whole file.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Toolbox
{
	public class BLog
	{
		private string _filename;
		List<string> _lines = new List<string>();
		private int _maxlines = 32767;

		public string FileName
		{
			get { return _filename; }
			set
			{
				_filename = value;
				try
				{
					string dir = Path.GetDirectoryName(_filename);
					if (string.IsNullOrEmpty(dir) == false && Directory.Exists(dir) == false)
					{
						Directory.CreateDirectory(dir);
					}
					else if (File.Exists(_filename))
					{
						_lines.Clear();
						this.AddRange(File.ReadAllLines(_filename));
					}
				}
				catch (Exception e)
				{
					throw new Exception(string.Format("File:\"{0}\" set filename. {1}", _filename, e.Message));
				}
			}
		}

		public int MaxLines
		{
			get { return _maxlines; }
			set
			{
				_maxlines = value;
				for(int i=_lines.Count-1; i>=_maxlines && i>=0; i--)
					_lines.RemoveAt(i);
			}
		}
		
		public BLog(string filename)
		{
			this.FileName = filename;
		}

		private void Add(string item)
		{
			// At the cap, the last and oldest entry is dropped before the new one goes to the
			// front.
			if (_lines.Count >= _maxlines)
				_lines.RemoveAt(_lines.Count-1);
			_lines.Insert(0, item);
		}

		private void AddRange(string[] items)
		{
			// Adds from last to first so file order survives: a, b, c are inserted as c, then b,
			// then a at the front, giving a, b, c again.
			for (int i = items.Length-1; i >=0; i--)
				this.Add(items[i]);
		}

		public void WriteLine(string format, params object[] objs)
		{
			this.WriteLine(string.Format(format, objs));
		}

		public void WriteLine(string message)
		{
			// Line breaks become spaces and tabs become " - ", so each entry fills one file line
			// after the sortable local time.
			this.Add(string.Format("{0:s} - {1}", DateTime.Now, message.Replace("\r\n", "\n").Replace('\r', '\n').Replace('\n', ' ').Replace("\t", " - ")));
			try
			{
				File.WriteAllLines(_filename, _lines.ToArray());
			}
			catch
			{
			}
		}
	}
}
