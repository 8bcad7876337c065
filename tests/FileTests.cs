/*
 * Exercises the file commands: new, open, save, save as, save all, close, close all and exit. The
 * file dialogs are answered through Desk.Answering with Desk.File, and a changed document's close
 * prompt with Desk.Click. Saved files are read back as name=value pairs to show what each format
 * actually stored, and the status bar and window titles show which path a document has.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace ResourceWorkshop.Tests
{
	public class FileTests
	{
		[Fact]
		public void NewOpensNumberedEmptyDocuments()
		{
			frmMain main = Desk.Start();
			Desk.Menu(main, "mnuNew");
			Desk.Menu(main, "mnuNew");
			Assert.Equal(2, main.MdiChildren.Length);
			// Untitled windows are named NewFile followed by a number; the first number is parsed
			// rather than assumed, because it may not start at one.
			int first = int.Parse(main.MdiChildren[0].Text.Substring("NewFile".Length));
			Assert.Equal("NewFile" + (first + 1), main.MdiChildren[1].Text);
			Assert.Equal(0, ((frmChild)main.MdiChildren[1]).myResHolder.ResCount);
			main.Dispose();
		}

		[Fact]
		public void OpenShowsOneRowPerResource()
		{
			string path = Desk.Write(Path.Combine(Desk.Folder(), "Strings.resx"), "Hello", "World", "Bye", "Now");
			frmMain main = Desk.Start();
			Desk.Answering(delegate { Desk.Menu(main, "mnuOpen"); }, Desk.File(path));
			frmChild child = (frmChild)main.ActiveMdiChild;
			Assert.Equal("Strings.resx", child.Text);
			// The grid lists the rows sorted by name, one per resource.
			Assert.Equal("Bye;Hello", Desk.Rows(child));
			Assert.Equal("World", Desk.Select(child, "Hello").Value);
			// The first status bar panel shows the path of the open file.
			Assert.Equal(path, main.stbMain.Panels[0].Text);
			main.Dispose();
		}

		[Fact]
		public void NewDocumentSavesThroughSaveAsAndReloadsFromTheWrittenFile()
		{
			string folder = Desk.Folder();
			frmMain main = Desk.Start();
			Desk.Menu(main, "mnuNew");
			frmChild child = (frmChild)main.ActiveMdiChild;
			child.myResHolder.Add("Greeting", (object)"Hello");
			// A new document has no path yet, so Save shows the save dialog; answering it gives
			// the document a name and clears its new-file state.
			Desk.Answering(delegate { Desk.Menu(main, "mnuSave"); }, Desk.File(Path.Combine(folder, "a.rc")));
			Assert.Equal("Greeting=Hello", Desk.Read(Path.Combine(folder, "a.rc")));
			Assert.Equal("a.rc", child.Text);
			Assert.False(child.IsNewFile);

			// Save As to another format: the window shows what that file holds.
			child.myResHolder.Add("Picture", (object)new System.Drawing.Bitmap(2, 2));
			// A text file holds only strings, so the bitmap is left out when saving. The document
			// is then reloaded from b.txt, which brings the count back down to one.
			Desk.Answering(delegate { Desk.Menu(main, "mnuSaveAs"); }, Desk.File(Path.Combine(folder, "b.txt")));
			// The text format may start with a byte order mark and end with a line break, so both
			// are trimmed before comparing.
			Assert.Equal("Greeting=Hello", File.ReadAllText(Path.Combine(folder, "b.txt")).Trim('\uFEFF', '\r', '\n'));
			Assert.Equal(1, child.myResHolder.ResCount);
			Assert.Equal(Path.Combine(folder, "b.txt"), main.stbMain.Panels[0].Text);

			// Save writes at the path the document has now, in its format.
			child.myResHolder.Add("Second", (object)"Two");
			// With a path set, Save writes to b.txt directly, with no dialog to answer.
			Desk.Menu(main, "mnuSave");
			Assert.Equal("Greeting=Hello;Second=Two", Desk.Read(Path.Combine(folder, "b.txt")));
			main.Dispose();
		}

		[Fact]
		public void SaveAllWritesEveryDocument()
		{
			string folder = Desk.Folder();
			frmMain main = Desk.Start();
			frmChild one = Desk.OpenChild(main, Desk.Write(Path.Combine(folder, "one.resources"), "A", "1"));
			frmChild two = Desk.OpenChild(main, Desk.Write(Path.Combine(folder, "two.res"), "B", "2"));
			one.myResHolder.Add("C", (object)"3");
			two.myResHolder.Add("D", (object)"4");
			Desk.Menu(main, "mnuSaveAll");
			// Both documents are written in their own formats, and both are read back from the
			// paths the documents hold.
			Assert.Equal("A=1;C=3", Desk.Read(one.OpenFileName));
			Assert.Equal("B=2;D=4", Desk.Read(two.OpenFileName));
			main.Dispose();
		}

		[Fact]
		public void CloseAsksFirstWhenChanged()
		{
			string path = Desk.Write(Path.Combine(Desk.Folder(), "c.resx"), "A", "1");
			frmMain main = Desk.Start();
			frmChild child = Desk.OpenChild(main, path);
			child.myResHolder.Add("B", (object)"2");

			// Cancel keeps it open, No drops the change.
			Desk.Answering(delegate { Desk.Menu(main, "mnuClose"); }, Desk.Click(DialogResult.Cancel));
			Assert.Single(main.MdiChildren);
			// No closes the document without writing, so the file keeps only its original entry.
			Desk.Answering(delegate { Desk.Menu(main, "mnuClose"); }, Desk.Click(DialogResult.No));
			Assert.Empty(main.MdiChildren);
			Assert.Equal("A=1", Desk.Read(path));

			// Yes saves each document, the active one or not.
			child = Desk.OpenChild(main, path);
			child.myResHolder.Add("B", (object)"2");
			frmChild other = Desk.OpenChild(main, Desk.Write(Path.Combine(Desk.Folder(), "d.resx"), "X", "9"));
			other.myResHolder.Add("Y", (object)"8");
			child.Activate();
			// Close All asks once for each changed document, so two Yes answers are queued, one
			// for the active document and one for the other.
			Desk.Answering(delegate { Desk.Menu(main, "mnuCloseAll"); }, Desk.Click(DialogResult.Yes), Desk.Click(DialogResult.Yes));
			Assert.Empty(main.MdiChildren);
			Assert.Equal("A=1;B=2", Desk.Read(path));
			Assert.Equal("X=9;Y=8", Desk.Read(other.OpenFileName));
			main.Dispose();
		}

		[Fact]
		public void ExitClosesTheDocumentsAndTheWindow()
		{
			frmMain main = Desk.Start();
			Desk.Menu(main, "mnuNew");
			Desk.Menu(main, "mnuExit");
			// Exit closes the open documents and then disposes the main window itself.
			Assert.True(main.IsDisposed);
		}
	}
}
