/*
 * Checks the window arrangement commands, the registration dialog, the trial period limit and the
 * help and about commands. The trial start is read from main.myRegistry as a yyyy-MM-dd value. One
 * test rewrites that value and puts it back in a finally block, so later tests start with the
 * trial as it was. Message boxes are answered through Desk.Answering and checked by their texts.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace ResourceWorkshop.Tests
{
	public class HelpTests
	{
		[Fact]
		public void WindowCommandsArrangeTheDocuments()
		{
			frmMain main = Desk.Start();
			Desk.Menu(main, "mnuNew");
			Desk.Menu(main, "mnuNew");
			Form one = main.MdiChildren[0], two = main.MdiChildren[1];
			// Vertical tiling puts the two windows side by side: same top, different left edges.
			Desk.Menu(main, "mnuTileVertical");
			Assert.Equal(one.Top, two.Top);
			Assert.NotEqual(one.Left, two.Left);
			Desk.Menu(main, "mnuTileHorizontal");
			Assert.Equal(one.Left, two.Left);
			Assert.NotEqual(one.Top, two.Top);
			Desk.Menu(main, "mnuCascade");
			Assert.NotEqual(one.Left, two.Left);
			Assert.NotEqual(one.Top, two.Top);
			main.Dispose();
		}

		[Fact]
		public void RegisterShowsTheLicenceAndRefusesAWrongCode()
		{
			frmMain main = Desk.Start();
			// The trial start day; the label below shows 30 minus the days elapsed since then, so
			// starting today shows 30.
			DateTime first = DateTime.ParseExact(main.myRegistry.Read("date"), "yyyy-MM-dd", null);
			Desk.Menu(main, "mnuRegister");
			frmRegister register = Desk.Open<frmRegister>();
			// The serial number is four groups of four upper-case hex digits, joined by hyphens.
			Assert.Matches("^[0-9A-F]{4}(-[0-9A-F]{4}){3}$", Desk.Find<TextBox>(register, "txtSN").Text);
			Assert.Equal(main.rmMain.GetString("lblLastDays3_Text") + (30 - (DateTime.Today - first).Days),
				Desk.Find<Label>(register, "lblLastDays").Text);

			Desk.Find<TextBox>(register, "txtRegisterCode").Text = "0000-0000-0000-0000";
			Assert.Equal(new[] { main.rmMain.GetString("dlgText9") },
				Desk.Answering(delegate { Desk.Find<Button>(register, "cmdRegister").PerformClick(); }, Desk.Click(DialogResult.OK)));
			Assert.False(frmMain.IsRegistered);
			Assert.Null(main.myRegistry.Read("code"));
			Assert.NotNull(Desk.Open<frmRegister>());

			Assert.Equal(new[] { main.rmMain.GetString("dlgText7") },
				Desk.Answering(delegate { Desk.Find<Button>(register, "cmdCancel").PerformClick(); }, Desk.Click(DialogResult.OK)));
			Assert.Null(Desk.Open<frmRegister>());
			main.Dispose();
		}

		[Fact]
		public void AnExpiredTrialStopsNewOpenConvertAndCombine()
		{
			frmMain main = Desk.Start();
			string first = main.myRegistry.Read("date");
			// The first window is disposed before the start day is rewritten, so the next start
			// reads the changed value; its myRegistry is still used to write it.
			main.Dispose();
			try
			{
				// Setting the trial start 30 days back leaves no days, as the next assert shows.
				main.myRegistry.Write("date", DateTime.Today.AddDays(-30).ToString("yyyy-MM-dd"));
				main = Desk.Start();
				Assert.Equal(0, frmMain.intLastDays);
				Assert.False(main.myNiceMenu.SearchNiceMenuItem("&New").Enabled);
				// Toolbar buttons 0, 1, 21 and 22 are checked here as disabled along with New.
				foreach (int button in new[] { 0, 1, 21, 22 })
					Assert.False(main.tlbMain.Buttons[button].Enabled);
				// Each blocked command only shows the expired message, and opens no document and
				// no dialog.
				foreach (string name in new[] { "mnuNew", "mnuOpen", "mnuConvert", "mnuCombine" })
					Assert.Equal(new[] { main.rmMain.GetString("lblLastDays2_Text") },
						Desk.Answering(delegate { Desk.Menu(main, name); }, Desk.Click(DialogResult.OK)));
				Assert.Empty(main.MdiChildren);
				Assert.Null(Desk.Open<frmConvert>());
				Assert.Null(Desk.Open<frmCombine>());
				main.Dispose();
			}
			finally
			{
				main.myRegistry.Write("date", first);
			}
		}

		[Fact]
		public void HelpCommandsShowTheirPagesAndTexts()
		{
			// Mono's Help hands the page to the program MONO_HELP_VIEWER names: here one that notes it.
			string folder = Desk.Folder(), viewer = Path.Combine(folder, "viewer"), shown = Path.Combine(folder, "shown");
			// A shell script that writes its first argument, the page it was given, to the shown
			// file.
			File.WriteAllText(viewer, "#!/bin/sh\necho \"$1\" > " + shown + "\n");
			System.Diagnostics.Process.Start("chmod", "+x " + viewer).WaitForExit();
			Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
			frmMain main = Desk.Start();
			Desk.Menu(main, "mnuContent");
			// The viewer runs as a separate process, so the test waits up to 50 times 100 ms for
			// the file to appear.
			for (int i = 0; i < 50 && !File.Exists(shown); i++)
				System.Threading.Thread.Sleep(100);
			Assert.Equal(Path.Combine(Application.StartupPath, "ResourceWorkshop.htm"), File.ReadAllText(shown).Trim());
			// The page ships beside the exe (the test host starts elsewhere).
			Assert.Contains("Relate", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ResourceWorkshop.htm")));
			Assert.Equal(new[] { main.rmMain.GetString("dlgText1") },
				Desk.Answering(delegate { Desk.Menu(main, "mnuHowToRegister"); }, Desk.Click(DialogResult.OK)));
			// About opens its dialog, and its OK button closes it again.
			Desk.Menu(main, "mnuAbout");
			frmAbout about = Desk.Open<frmAbout>();
			// The plain version, with no source revision after it to wrap out of the label.
			Assert.Equal("Version 1.0.0", Desk.Find<Label>(about, "lblVersion").Text);
			Desk.Find<Button>(about, "cmdOK").PerformClick();
			Assert.Null(Desk.Open<frmAbout>());
			main.Dispose();
		}

		[Fact]
		public void CommandsForALaterVersionSaySo()
		{
			frmMain main = Desk.Start();
			// Each of these commands only shows the same message box, with the same text for all
			// of them.
			foreach (string name in new[] { "mnuPageSetting", "mnuPrintPreview", "mnuPrint", "mnuSelectAll", "mnuFind", "mnuReplace", "mnuPreview", "mnuSaveToFile", "mnuOption" })
				Assert.Equal(new[] { "下一版本实现!" }, Desk.Answering(delegate { Desk.Menu(main, name); }, Desk.Click(DialogResult.OK)));
			main.Dispose();
		}
	}
}
