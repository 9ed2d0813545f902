/*
 * Holds the dropped path for DropFile handlers; BTextBox then displays whatever FileName holds.
 */
namespace Toolbox
{
	public class DropFileEventArgs
	{
		private string _fileName;

		public string FileName
		{
			get { return _fileName; }
			set { _fileName = value; }
		}

		public DropFileEventArgs()
		{
		}

		public DropFileEventArgs(string fileName)
		{
			_fileName = fileName;
		}
	}
}
