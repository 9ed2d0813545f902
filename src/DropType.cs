namespace Toolbox
{
	/// <summary>
	/// What a BTextBox accepts when something is dropped on it.
	/// </summary>
	public enum DropType
	{
		/// <summary>
		/// Dropping is off.
		/// </summary>
		None,
		/// <summary>
		/// One existing file may be dropped.
		/// </summary>
		File,
		/// <summary>
		/// One existing folder may be dropped.
		/// </summary>
		Folder
	}
}
