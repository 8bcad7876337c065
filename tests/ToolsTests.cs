/*
 * Checks the Convert, Combine and Relate tools, each driven through its dialog's controls, found
 * by name. Convert is chained through every format and back to .resx, to show the values survive
 * all the writers and readers. Relate links several document windows: selecting a row in the
 * initiative window finds, copies or asks about that resource in the passive ones. Closing a
 * member ends the relation.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ResourceWorkshop.Tests
{
	public class ToolsTests
	{
		/// <summary>
		/// Opens the convert dialog and fills both paths. The button is returned without clicking
		/// it, so the caller can click inside Desk.Answering and answer the message that follows.
		/// </summary>
		static Button Convert(frmMain main, string source, string destination)
		{
			Desk.Menu(main, "mnuConvert");
			frmConvert convert = Desk.Open<frmConvert>();
			Desk.Find<TextBox>(convert, "txtSource").Text = source;
			Desk.Find<TextBox>(convert, "txtDestination").Text = destination;
			return Desk.Find<Button>(convert, "cmdConvert");
		}

		[Fact]
		public void ConvertSavesTheFileInAnotherFormatAndReportsAMissingSource()
		{
			string folder = Desk.Folder();
			// The values hold quotes, backslashes, a CR LF pair and a tab, the characters the
			// script and text formats have to escape.
			string resx = Desk.Write(Path.Combine(folder, "a.resx"), "Quote", "say \"hi\"", "Path", "c:\\dir\\\r\n\tend");
			frmMain main = Desk.Start();
			string done = main.rmMain.GetString("Infomation1");
			string from = resx;
			// Each output becomes the next input: resx to rc, then res, resources and back to
			// resx.
			foreach (string to in new[] { "b.rc", "c.res", "d.resources", "e.resx" })
			{
				Button convert = Convert(main, from, Path.Combine(folder, to));
				Assert.Equal(new[] { done }, Desk.Answering(delegate { convert.PerformClick(); }, Desk.Click(DialogResult.OK)));
				from = Path.Combine(folder, to);
			}
			// After the whole chain the values read back the same as the starting file.
			Assert.Equal(Desk.Read(resx), Desk.Read(from));
			// A successful conversion closes the dialog.
			Assert.Null(Desk.Open<frmConvert>());

			string missing = Path.Combine(folder, "missing.resx");
			Button again = Convert(main, missing, Path.Combine(folder, "f.rc"));
			// The message is the missing path followed by the error text. The dialog stays open
			// and no output file is written.
			Assert.Equal(new[] { missing + main.rmMain.GetString("ErrorInfo3") },
				Desk.Answering(delegate { again.PerformClick(); }, Desk.Click(DialogResult.OK)));
			Assert.NotNull(Desk.Open<frmConvert>());
			Assert.False(File.Exists(Path.Combine(folder, "f.rc")));
			main.Dispose();
		}

		[Fact]
		public void CombineMergesSeveralFilesIntoOne()
		{
			string folder = Desk.Folder();
			frmMain main = Desk.Start();
			Desk.Menu(main, "mnuCombine");
			frmCombine combine = Desk.Open<frmCombine>();
			ListBox list = Desk.Find<ListBox>(combine, "lstSource");
			// The files are put straight into the source list, in the order they are merged.
			list.Items.Add(Desk.Write(Path.Combine(folder, "a.txt"), "A", "1"));
			list.Items.Add(Desk.Write(Path.Combine(folder, "b.rc"), "B", "2"));
			list.Items.Add(Desk.Write(Path.Combine(folder, "c.res"), "C", "3"));
			Button button = Desk.Find<Button>(combine, "cmdCombine");
			// Combine stays off until a destination is given.
			Assert.False(button.Enabled);
			Desk.Find<TextBox>(combine, "txtDestination").Text = Path.Combine(folder, "all.resx");
			Assert.Equal(new[] { main.rmMain.GetString("Infomation2") },
				Desk.Answering(delegate { button.PerformClick(); }, Desk.Click(DialogResult.OK)));
			Assert.Equal("A=1;B=2;C=3", Desk.Read(Path.Combine(folder, "all.resx")));
			main.Dispose();
		}

		/// <summary>
		/// Opens the relate dialog, checks every file and selects each in turn. It then picks the
		/// initiative file by index and the update mode by radio button name, and confirms with OK.
		/// </summary>
		static void Relate(frmMain main, int initiative, string mode)
		{
			Desk.Menu(main, "mnuRelate");
			frmRelate relate = Desk.Open<frmRelate>();
			CheckedListBox list = Desk.Find<CheckedListBox>(relate, "lstRelatingFiles");
			for (int i = 0; i < list.Items.Count; i++)
			{
				list.SetItemChecked(i, true);
				list.SelectedIndex = i;
			}
			Desk.Find<ComboBox>(relate, "cboInitiativeFile").SelectedIndex = initiative;
			Desk.Find<RadioButton>(relate, mode).Checked = true;
			Desk.Find<Button>(relate, "cmdOK").PerformClick();
		}

		[Fact]
		public void RelatedWindowsFollowTheInitiativeOne()
		{
			string folder = Desk.Folder();
			frmMain main = Desk.Start();
			frmChild one = Desk.OpenChild(main, Desk.Write(Path.Combine(folder, "one.resx"), "A", "1", "B", "2", "C", "3"));
			frmChild two = Desk.OpenChild(main, Desk.Write(Path.Combine(folder, "two.resx"), "B", "2"));

			// A check toggled with the space bar selects no row; the initiative list follows it all the same.
			Desk.Menu(main, "mnuRelate");
			frmRelate relate = Desk.Open<frmRelate>();
			Desk.Find<CheckedListBox>(relate, "lstRelatingFiles").SetItemChecked(1, true);
			// Lets any queued updates run before the initiative list is read.
			Application.DoEvents();
			// Only the checked file, two, is offered as the initiative.
			Assert.Equal(new object[] { two.OpenFileName }, Desk.Find<ComboBox>(relate, "cboInitiativeFile").Items.Cast<object>());
			relate.Close();

			Relate(main, 0, "rdoAutoUpdate");
			// Each window's title gets a suffix for its role in the relation.
			Assert.Equal("one.resx" + main.rmMain.GetString("strRelateInitiative"), one.Text);
			Assert.Equal("two.resx" + main.rmMain.GetString("strRelatePassive"), two.Text);

			// At once: a resource is found there, or copied when missing.
			Desk.Select(one, "B");
			// B already exists in two, so selecting it there adds nothing.
			Assert.Equal("B", Desk.Rows(two));
			Desk.Select(one, "A");
			// A is missing from two, so it is copied in and becomes two's selected row.
			Assert.Equal("A;B", Desk.Rows(two));
			Assert.Equal("A", Desk.Grid(two).SelectedGridItem.Label);

			// Asking: No leaves it, Yes copies it.
			Relate(main, 0, "rdoAskForUpdate");
			// The question names the target file and the resource, on three lines.
			string question = main.rmMain.GetString("Infomation3") + "\r\n" + main.rmMain.GetString("Infomation4") + two.OpenFileName
				+ "\r\n" + main.rmMain.GetString("Infomation5") + "C";
			Assert.Equal(new[] { question }, Desk.Answering(delegate { Desk.Select(one, "C"); }, Desk.Click(DialogResult.No)));
			Assert.Equal("A;B", Desk.Rows(two));
			// Selecting A first makes the next selection of C a real change, so the question is
			// asked again.
			Desk.Select(one, "A");
			Desk.Answering(delegate { Desk.Select(one, "C"); }, Desk.Click(DialogResult.Yes));
			Assert.Equal("A;B;C", Desk.Rows(two));

			// The passive window pushes nothing; closing a member ends the relation.
			Desk.Select(two, "A");
			Assert.Equal("A;B;C", Desk.Rows(one));
			// two holds the copied rows and is therefore changed, so closing it asks first; No
			// discards the changes.
			Desk.Answering(delegate { two.Close(); }, Desk.Click(DialogResult.No));
			// Ending the relation takes the role suffix off the remaining window.
			Assert.Equal("one.resx", one.Text);
			Assert.Empty(frmMain.RelatingForms);
			main.Dispose();
		}
	}
}
