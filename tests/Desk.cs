using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ResourceWorkshop.Tests
{
	/// <summary>
	/// Starts the program's main window as Main does, runs its menu commands, and answers the
	/// modal windows they open (message boxes, file dialogs, the program's own dialogs).
	/// </summary>
	public static class Desk
	{
		const BindingFlags Inner = BindingFlags.NonPublic | BindingFlags.Instance;

		public static frmMain Start()
		{
			foreach (Form f in new List<Form>(Application.OpenForms.Cast<Form>()))
				f.Dispose();
			frmMain main = new frmMain();
			main.Show();
			Application.DoEvents();
			return main;
		}

		/// <summary>Runs a command of the main menu by its resource name, as a click on it does.</summary>
		public static void Menu(frmMain main, string name)
		{
			main.myMenu.MenuSelected(main.myMenu.GetMenuItemText(name));
			Application.DoEvents();
		}

		/// <summary>
		/// Runs the action while a timer hands each modal window it opens to the next answer, which
		/// fills it in and says how it closes (None: the answer closed it). Returns the texts of the
		/// message boxes, in order; fails when a window is left without an answer.
		/// </summary>
		public static List<string> Answering(Action action, params Func<Form, DialogResult>[] answers)
		{
			List<string> texts = new List<string>();
			List<Form> seen = new List<Form>();
			int next = 0;
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form f in new List<Form>(Application.OpenForms.Cast<Form>()))
				{
					if (!f.Modal || !f.Visible || seen.Contains(f))
						continue;
					seen.Add(f);
					FieldInfo text = f.GetType().GetField("msgbox_text", Inner);
					if (text != null)
						texts.Add((string)text.GetValue(f));
					DialogResult result = next < answers.Length ? answers[next++](f) : DialogResult.Abort;
					if (result != DialogResult.None)
						f.DialogResult = result;
				}
			};
			timer.Start();
			try
			{
				action();
				Application.DoEvents();
			}
			finally
			{
				timer.Dispose();
			}
			Assert.Equal(answers.Length, next);
			return texts;
		}

		/// <summary>An answer that closes the window with the given result.</summary>
		public static Func<Form, DialogResult> Click(DialogResult result)
		{
			return delegate { return result; };
		}

		/// <summary>An answer to an open or save dialog: types the path and clicks Open or Save.</summary>
		public static Func<Form, DialogResult> File(string path)
		{
			return delegate(Form f)
			{
				object dialog = f.GetType().GetField("owner", Inner).GetValue(f);
				Type type = typeof(FileDialog);
				((ComboBox)type.GetField("fileNameComboBox", Inner).GetValue(dialog)).Text = path;
				((Button)type.GetField("openSaveButton", Inner).GetValue(dialog)).PerformClick();
				return DialogResult.None;
			};
		}

		/// <summary>A control of a form by its name.</summary>
		public static T Find<T>(Form f, string name) where T : Control
		{
			return (T)f.Controls.Find(name, true)[0];
		}

		/// <summary>The open form of the given type.</summary>
		public static T Open<T>() where T : Form
		{
			foreach (Form f in Application.OpenForms)
				if (f is T)
					return (T)f;
			return null;
		}

		/// <summary>A new empty folder for a test's files.</summary>
		public static string Folder()
		{
			string path = Path.Combine(Path.GetTempPath(), "rw-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(path);
			return path;
		}

		/// <summary>A file of string resources, written by the program's own holder.</summary>
		public static string Write(string path, params string[] pairs)
		{
			ResHolder holder = new ResHolder();
			for (int i = 0; i < pairs.Length; i += 2)
				holder.Add(pairs[i], (object)pairs[i + 1]);
			holder.SaveToFile(path);
			return path;
		}

		/// <summary>The resources of a file as name=value lines, read by the program's own holder.</summary>
		public static string Read(string path)
		{
			List<string> lines = new List<string>();
			foreach (ResourceDescriptor rd in new ResHolder(path).propsCollection)
				lines.Add(rd.ResourceName + "=" + rd.ResourceValue);
			return string.Join(";", lines);
		}

		/// <summary>Opens a file in a child window as File > Open does.</summary>
		public static frmChild OpenChild(frmMain main, string path)
		{
			frmChild child = new frmChild(path);
			child.MdiParent = main;
			child.Show();
			Application.DoEvents();
			return child;
		}

		public static PropertyGrid Grid(frmChild child)
		{
			return (PropertyGrid)child.Controls[0];
		}

		/// <summary>The labels of a document's grid rows, sorted.</summary>
		public static string Rows(frmChild child)
		{
			List<string> labels = new List<string>();
			foreach (GridItem row in child.SeekRoot().GridItems)
				labels.Add(row.Label);
			labels.Sort();
			return string.Join(";", labels);
		}

		/// <summary>Selects a row of a document's grid, as a click on it does.</summary>
		public static GridItem Select(frmChild child, string label)
		{
			child.Activate();
			child.Seek(label, null);
			Application.DoEvents();
			return Grid(child).SelectedGridItem;
		}
	}
}
