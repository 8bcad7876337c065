/*
 * Drives the main window through its menu commands to check adding, renaming, deleting, value
 * editing and cut, copy and paste of resources. Each dialog a command opens is answered by a
 * handler passed to Desk.Answering, which gets the dialog as a Form. Desk.Answering also returns
 * the texts of the message boxes shown, so a refused input is checked by its message and by the
 * rows left unchanged. Rows read back sorted by name, and a saved file is read back as name=value
 * pairs.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ResourceWorkshop.Tests
{
	public class EditTests
	{
		/// <summary>
		/// Gives an answer for the add dialog: it fills name, type, value and source and closes
		/// with OK. An image, icon or cursor type takes its data from source, and a colour takes
		/// its data from value.
		/// </summary>
		static Func<Form, DialogResult> AddAnswer(string name, string type, string value, string source)
		{
			return delegate(Form f)
			{
				frmAddResource add = (frmAddResource)f;
				add.txtName.Text = name;
				add.cobType.SelectedItem = type;
				add.txtValue.Text = value;
				add.txtSource.Text = source;
				return DialogResult.OK;
			};
		}

		/// <summary>
		/// Gives an answer for the rename dialog that types the new name and closes with OK.
		/// </summary>
		static Func<Form, DialogResult> RenameAnswer(string name)
		{
			return delegate(Form f)
			{
				((frmRename)f).txtNewName.Text = name;
				return DialogResult.OK;
			};
		}

		[Fact]
		public void AddTakesEachTypeAndRefusesTakenNamesAndUnreadableFiles()
		{
			string folder = Desk.Folder();
			string picture = Path.Combine(folder, "p.png");
			// A real three-by-three PNG, so the image types have one file that loads and one text
			// file that does not.
			new Bitmap(3, 3).Save(picture, System.Drawing.Imaging.ImageFormat.Png);
			string text = Path.Combine(folder, "t.txt");
			File.WriteAllText(text, "no image");
			frmMain main = Desk.Start();
			Desk.Menu(main, "mnuNew");
			frmChild child = (frmChild)main.ActiveMdiChild;

			Desk.Answering(delegate { Desk.Menu(main, "mnuAdd"); }, AddAnswer("Greeting", "System.String", "Hello", ""));
			// The first row of an empty document is selected, and the row commands follow.
			Assert.Equal("Greeting", Desk.Grid(child).SelectedGridItem.Label);
			Assert.True(main.myNiceMenu.SearchNiceMenuItem("Re&name...").Enabled);
			// The bitmap gets an empty value, so its data can only come from the picture file.
			Desk.Answering(delegate { Desk.Menu(main, "mnuAdd"); }, AddAnswer("Logo", "System.Drawing.Bitmap", "", picture));
			// "255" is read as a whole ARGB number, so the colour is Color.FromArgb(255): alpha 0,
			// red 0, green 0, blue 255.
			Desk.Answering(delegate { Desk.Menu(main, "mnuAdd"); }, AddAnswer("Back", "System.Drawing.Color", "255", ""));
			// Rows come back sorted by name, not in the order they were added.
			Assert.Equal("Back;Greeting;Logo", Desk.Rows(child));
			Assert.IsType<Bitmap>(Desk.Select(child, "Logo").Value);
			Assert.Equal(Color.FromArgb(255), Desk.Select(child, "Back").Value);
			Assert.Equal("Resources: 3", main.stbMain.Panels[1].Text);

			// The second answer dismisses the error box; the returned array holds exactly that one
			// message.
			string taken = main.rmMain.GetString("ErrorInfo1"), unreadable = main.rmMain.GetString("ErrorInfo5");
			// "greeting" differs from "Greeting" only in case and is still refused as taken.
			Assert.Equal(new[] { taken }, Desk.Answering(delegate { Desk.Menu(main, "mnuAdd"); },
				AddAnswer("greeting", "System.String", "Again", ""), Desk.Click(DialogResult.OK)));
			// Each loadable type refuses both a file that is not an image and a path that does not
			// exist, with the same message.
			foreach (string type in new[] { "System.Drawing.Bitmap", "System.Drawing.Image", "System.Drawing.Icon", "System.Windows.Forms.Cursor" })
			{
				Assert.Equal(new[] { unreadable }, Desk.Answering(delegate { Desk.Menu(main, "mnuAdd"); },
					AddAnswer("Bad", type, "", text), Desk.Click(DialogResult.OK)));
				Assert.Equal(new[] { unreadable }, Desk.Answering(delegate { Desk.Menu(main, "mnuAdd"); },
					AddAnswer("Bad", type, "", Path.Combine(folder, "missing")), Desk.Click(DialogResult.OK)));
			}
			// A colour given as a name rather than a number is refused as unreadable.
			Assert.Equal(new[] { unreadable }, Desk.Answering(delegate { Desk.Menu(main, "mnuAdd"); },
				AddAnswer("Bad", "System.Drawing.Color", "blue", ""), Desk.Click(DialogResult.OK)));
			// None of the refused adds left a resource behind; the count is still the three added
			// above.
			Assert.Equal(3, child.myResHolder.ResCount);
			main.Dispose();
		}

		[Fact]
		public void AddDialogWantsANameAndAType()
		{
			frmMain main = Desk.Start();
			// The dialog is built directly, so its controls can be checked without being shown.
			frmAddResource add = new frmAddResource(main, null);
			Button ok = Desk.Find<Button>(add, "cmdOK");
			add.cobType.SelectedItem = "System.Drawing.Icon";
			// A type alone is not enough; OK turns on only once a name is typed as well.
			Assert.False(ok.Enabled);
			Assert.True(add.txtSource.Enabled);
			Assert.False(add.txtValue.Enabled);
			add.txtName.Text = "Name";
			Assert.True(ok.Enabled);
			// Switching to a colour swaps the fields: value turns on and source turns off.
			add.cobType.SelectedItem = "System.Drawing.Color";
			Assert.True(add.txtValue.Enabled);
			Assert.False(add.txtSource.Enabled);
			add.Dispose();
			main.Dispose();
		}

		[Fact]
		public void RenameChangesTheRowAndRefusesATakenName()
		{
			string path = Desk.Write(Path.Combine(Desk.Folder(), "r.resx"), "Old", "1", "Other", "2");
			frmMain main = Desk.Start();
			frmChild child = Desk.OpenChild(main, path);
			Desk.Select(child, "Old");
			Desk.Answering(delegate { Desk.Menu(main, "mnuRename"); }, RenameAnswer("New"));
			Assert.Equal("New;Other", Desk.Rows(child));

			// The renamed row is selected again, because rename acts on the selected row.
			Desk.Select(child, "New");
			Assert.Equal(new[] { main.rmMain.GetString("ErrorInfo1") }, Desk.Answering(delegate { Desk.Menu(main, "mnuRename"); },
				RenameAnswer("Other"), Desk.Click(DialogResult.OK)));
			// The refused rename leaves both rows as they were.
			Assert.Equal("New;Other", Desk.Rows(child));

			Desk.Menu(main, "mnuSave");
			// The saved file keeps each value with its renamed key.
			Assert.Equal("New=1;Other=2", Desk.Read(path));
			main.Dispose();
		}

		[Fact]
		public void DeleteRemovesTheSelectedRow()
		{
			// A .txt document, so delete is shown to save through the plain text format too.
			string path = Desk.Write(Path.Combine(Desk.Folder(), "d.txt"), "A", "1", "B", "2");
			frmMain main = Desk.Start();
			frmChild child = Desk.OpenChild(main, path);
			Desk.Select(child, "B");
			Desk.Menu(main, "mnuDelete");
			Assert.Equal("A", Desk.Rows(child));
			// The status bar count follows the delete at once.
			Assert.Equal("Resources: 1", main.stbMain.Panels[1].Text);
			Desk.Menu(main, "mnuSave");
			Assert.Equal("A=1", Desk.Read(path));
			main.Dispose();
		}

		[Fact]
		public void EditingAValueInTheGridMarksTheDocumentAndSaves()
		{
			string path = Desk.Write(Path.Combine(Desk.Folder(), "v.resources"), "A", "1");
			frmMain main = Desk.Start();
			frmChild child = Desk.OpenChild(main, path);
			GridItem row = Desk.Select(child, "A");
			// A freshly opened document starts clean.
			Assert.False(child.myResHolder.IsDirty);
			// The grid's own entry takes the typed value, as its text box hands it on.
			object[] args = { "changed", null };
			// SetValue is not public, so it is reached through reflection on the row's runtime
			// type, the same entry the grid's edit box calls.
			row.GetType().GetMethod("SetValue", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Invoke(row, args);
			Assert.True(child.myResHolder.IsDirty);
			// Closing a changed document asks first, naming its path on a second line; Yes saves
			// before the window goes.
			Assert.Equal(new[] { main.rmMain.GetString("dlgText3") + "\r\n" + path },
				Desk.Answering(delegate { Desk.Menu(main, "mnuClose"); }, Desk.Click(DialogResult.Yes)));
			Assert.Equal("A=changed", Desk.Read(path));
			main.Dispose();
		}

		[Fact]
		public void CutCopyAndPasteMoveResourcesBetweenDocumentsAndFollowTheSelection()
		{
			string folder = Desk.Folder();
			frmMain main = Desk.Start();
			frmChild one = Desk.OpenChild(main, Desk.Write(Path.Combine(folder, "one.resx"), "A", "1", "B", "2"));
			frmChild two = Desk.OpenChild(main, Desk.Write(Path.Combine(folder, "two.resx"), "C", "3"));
			// The menu items are looked up by caption, ampersand included.
			NiceMenu rename = main.myNiceMenu.SearchNiceMenuItem("Re&name..."), paste = main.myNiceMenu.SearchNiceMenuItem("&Paste");

			Desk.Select(one, "A");
			Assert.True(rename.Enabled);
			Assert.True(main.tlbMain.Buttons[14].Enabled);
			// Paste stays off until something has been copied or cut.
			Assert.False(paste.Enabled);
			Desk.Menu(main, "mnuCopy");
			Assert.True(paste.Enabled);
			Assert.True(main.tlbMain.Buttons[15].Enabled);
			two.Activate();
			// Paste goes into the active document, so the target window is activated first.
			Desk.Menu(main, "mnuPaste");
			Assert.Equal("A;C", Desk.Rows(two));
			// Copy leaves the source document unchanged.
			Assert.Equal("A;B", Desk.Rows(one));

			Desk.Select(one, "B");
			Desk.Menu(main, "mnuCut");
			two.Activate();
			Desk.Menu(main, "mnuPaste");
			Assert.Equal("A;B;C", Desk.Rows(two));
			// Cut removes the row from its source once it has been pasted.
			Assert.Equal("A", Desk.Rows(one));
			// After a cut has been pasted, Paste and its toolbar button turn off again, unlike
			// after a copy.
			Assert.False(paste.Enabled);
			Assert.False(main.tlbMain.Buttons[15].Enabled);

			// Without a row, the row commands go off.
			Desk.Select(two, "B");
			// The three rows are deleted one by one until the document is empty.
			Desk.Menu(main, "mnuDelete");
			Desk.Select(two, "A");
			Desk.Menu(main, "mnuDelete");
			Desk.Select(two, "C");
			Desk.Menu(main, "mnuDelete");
			Assert.False(rename.Enabled);
			Assert.False(main.tlbMain.Buttons[10].Enabled);
			main.Dispose();
		}
	}
}
