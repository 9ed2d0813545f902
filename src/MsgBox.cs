/*
 * Static wrappers around MessageBox. One shows an error box with the hand icon and no caption. The
 * other asks a Yes/No delete question, worded in English when the current culture's language is en
 * and in German otherwise.
 */
using System.Windows.Forms;


namespace Toolbox
{
	public static class MsgBox
	{
		public static void Error(IWin32Window owner, string message)
		{
			MessageBox.Show(owner, message, null, MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}

		public static void Error(IWin32Window owner, string format, params object[] objs)
		{
			MsgBox.Error(owner, string.Format(format, objs));
		}

		public static bool RealyDelete(IWin32Window owner, string value)
		{
			string title, message;
			if (string.Compare(System.Threading.Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName, "en", true)==0)
			{
				title = "Delete";
				message = "Do you want realy delete '{0}'?";
			}
			else
			{
				title = "Löschen";
				message = "Wollen Sie '{0}' wirklich löschen?";
			}
			// Button2 makes No the default, so Enter declines.
			return (MessageBox.Show(owner, string.Format(message, value), title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes);
		}
	}
}
