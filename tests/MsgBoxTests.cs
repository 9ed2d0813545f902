/*
 * Shows real message boxes and answers them from a timer on the same thread, because the box
 * blocks in its own modal loop. Private fields of the box form are read by reflection before the
 * click, and the culture is switched to check the English and German texts.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Toolbox.Tests
{
	public class MsgBoxTests
	{
		/// <summary>
		/// What the box showed: its title, message and default button, read from Mono's message box form.
		/// </summary>
		private class Shown
		{
			public string Title;
			public object Message;
			public object DefaultButton;
		}

		/// <summary>
		/// Runs show; a timer started before it finds the open box, notes what it shows and clicks
		/// the button with the given text.
		/// </summary>
		private static Shown ShowAndClick(string buttonText, Action show)
		{
			Shown shown = new Shown();
			// A Forms timer ticks on the UI thread, so its ticks run inside the modal loop that
			// show() enters.
			using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
			{
				timer.Tick += (sender, e) =>
				{
					foreach (Form form in Application.OpenForms)
					{
						foreach (Control control in form.Controls)
						{
							if (control is Button && control.Text == buttonText)
							{
								// Stopped first so that no later tick can act on another box.
								timer.Stop();
								BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
								shown.Title = form.Text;
								// These fields are read before the click, because clicking closes
								// the form.
								shown.Message = form.GetType().GetField("msgbox_text", flags).GetValue(form);
								shown.DefaultButton = form.GetType().GetField("msgbox_default", flags).GetValue(form);
								((Button)control).PerformClick();
								return;
							}
						}
					}
				};
				timer.Start();
				// Blocks until the timer clicks a button.
				show();
			}
			return shown;
		}

		[Fact]
		public void ErrorShowsFormattedMessage()
		{
			Shown shown = ShowAndClick("OK", () => MsgBox.Error(null, "{0} failed", "Copy"));
			Assert.Equal("Copy failed", shown.Message);
		}

		[Theory]
		[InlineData("en-GB", "Yes", true, "Delete", "Do you want realy delete 'notes.txt'?")]
		[InlineData("fr-FR", "No", false, "Löschen", "Wollen Sie 'notes.txt' wirklich löschen?")]
		public void RealyDeleteAsksInEnglishOrGermanAndIsTrueOnlyForYes(string culture, string buttonText, bool expected, string title, string message)
		{
			CultureInfo before = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
			try
			{
				// Starts as the opposite of the expected value, so the test fails if the delegate
				// never assigns it.
				bool result = !expected;
				Shown shown = ShowAndClick(buttonText, () => result = MsgBox.RealyDelete(null, "notes.txt"));
				Assert.Equal(expected, result);
				Assert.Equal(title, shown.Title);
				Assert.Equal(message, shown.Message);
				Assert.Equal(MessageBoxDefaultButton.Button2, shown.DefaultButton);
			}
			finally
			{
				// Restored in finally so that later tests run under the original culture.
				Thread.CurrentThread.CurrentCulture = before;
			}
		}
	}
}
