/*
 * Checks the readers and writers of the resource file formats against files built by hand. A
 * resource script gives up only the strings inside its string tables. A compiled .res file gives
 * up its string-table blocks as numbered strings, and saving reads back the same. The INI helper
 * reads and writes ordinary section and key pairs.
 */
using System.IO;
using System.Text;
using Xunit;

namespace ResourceWorkshop.Tests
{
	public class FormatTests
	{
		[Fact]
		public void ScriptReaderTakesOnlyStringTableLines()
		{
			string path = Path.Combine(Desk.Folder(), "script.rc");
			// Only the two string tables count, whether they use BEGIN and END or braces. The
			// include, the icon line, the comment lines and the string after the last table are
			// all skipped.
			File.WriteAllText(path, string.Join("\r\n", new[] {
				"#include \"resource.h\"",
				"// a comment",
				"IDI_APP ICON \"app.ico\"",
				"STRINGTABLE DISCARDABLE",
				"LANGUAGE 0, 0",
				"BEGIN",
				"    IDS_ONE \"one \"\"quoted\"\" \\\\ path\\n\"",
				"    // IDS_NO \"commented\"",
				"    IDS_TWO, \"tab\\there\"",
				"END",
				"STRINGTABLE",
				"{",
				"    IDS_THREE \"three\"",
				"}",
				"IDS_OUT \"outside\"" }));
			// Doubled quotes become one quote, a doubled backslash becomes one, \n and \t become
			// newline and tab, and the comma after an id is optional.
			Assert.Equal("IDS_ONE=one \"quoted\" \\ path\n;IDS_TWO=tab\there;IDS_THREE=three", Desk.Read(path));
		}

		/// <summary>
		/// Writes one entry of a compiled .res file: data size, a header size of 32, type and name
		/// as ordinals after 0xFFFF, then 16 more header bytes, here zero. The data is then padded
		/// with zeros to a four-byte boundary.
		/// </summary>
		static void Entry(BinaryWriter bw, int type, int name, byte[] data)
		{
			bw.Write(data.Length);
			bw.Write(32);
			bw.Write((ushort)0xFFFF);
			bw.Write((ushort)type);
			bw.Write((ushort)0xFFFF);
			bw.Write((ushort)name);
			bw.Write(new byte[16]);
			bw.Write(data);
			while (bw.BaseStream.Position % 4 != 0)
				bw.Write((byte)0);
		}

		/// <summary>
		/// Each of the 16 slots is a UTF-16 length followed by that many characters, so an empty
		/// slot is two zero bytes and "Seventeen" is 2 + 18 bytes.
		/// </summary>
		[Fact]
		public void CompiledStringTablesOpenAsNumberedStrings()
		{
			// Block 2 holds strings 16 to 31: here 17 and 30, the other slots empty.
			MemoryStream block = new MemoryStream();
			BinaryWriter data = new BinaryWriter(block);
			for (int i = 16; i < 32; i++)
			{
				string text = i == 17 ? "Seventeen" : i == 30 ? "Thirty!" : "";
				data.Write((ushort)text.Length);
				data.Write(Encoding.Unicode.GetBytes(text));
			}
			string path = Path.Combine(Desk.Folder(), "table.res");
			using (BinaryWriter bw = new BinaryWriter(File.Create(path)))
			{
				// An empty leading entry and an entry of another type come before the string
				// block; the reader has to pass over both.
				Entry(bw, 0, 0, new byte[0]);
				Entry(bw, 3, 1, new byte[] { 1, 2, 3 });
				// Type 6 is the string-table type, and name 2 is block 2, which holds ids 16 to
				// 31.
				Entry(bw, 6, 2, block.ToArray());
			}
			Assert.Equal("17=Seventeen;30=Thirty!", Desk.Read(path));

			// What the program writes back reads the same.
			ResHolder holder = new ResHolder(path);
			holder.Add("Name", (object)"Value");
			holder.SaveToFile(path);
			// Saving to its own path leaves the holder clean.
			Assert.False(holder.IsDirty);
			Assert.Equal("17=Seventeen;30=Thirty!;Name=Value", Desk.Read(path));
		}

		[Fact]
		public void IniFileWritesAndReadsAnOrdinaryIniFile()
		{
			string path = Path.Combine(Desk.Folder(), "ResourceWorkshop.ini");
			IniFile ini = new IniFile(path);
			// A key that is not in the file reads back as an empty string.
			Assert.Equal("", ini.ReadValue("Register", "RegisterCode"));
			ini.WriteValue("Register", "RegisterCode", "first");
			ini.WriteValue("Other", "Key", "kept");
			ini.WriteValue("Register", "RegisterCode", "second");
			ini.WriteValue("Register", "More", "two");
			Assert.Equal("second", ini.ReadValue("Register", "RegisterCode"));
			Assert.Equal("kept", ini.ReadValue("Other", "Key"));
			// Rewriting a key replaces it in place. A new key is added at the end of its own
			// section, sections stay in the order first written, and lines end in \n.
			Assert.Equal("[Register]\nRegisterCode=second\nMore=two\n[Other]\nKey=kept\n", File.ReadAllText(path));
		}
	}
}
