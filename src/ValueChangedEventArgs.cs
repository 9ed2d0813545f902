/*
 * Event data with a text fixed at construction and an EnableOKButton flag that receivers may
 * change.
 */
namespace Toolbox
{
	public class ValueChangedEventArgs
	{
		private string _text;
		private bool _enableOKButton;

		public string Text
		{
			get { return _text; }
		}

		public bool EnableOKButton
		{
			get { return _enableOKButton; }
			set { _enableOKButton = value; }
		}

		public ValueChangedEventArgs(string text, bool enableOKButton)
		{
			_text = text;
			_enableOKButton = enableOKButton;
		}
	}
}
