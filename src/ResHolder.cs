/*
 * Holds a set of named resources for editing in a property grid and moves them between five file
 * formats. ResHolder keeps one descriptor per resource in propsCollection and hands that
 * collection out as its property list, so a ResGrid shows each resource as a row. Add, Delete and
 * the loaders change the collection, and setting the same holder on the grid again rebuilds its
 * rows. LoadFromFile and SaveToFile choose a reader or writer by file extension: .txt and .rc
 * carry name and string pairs as text, .res carries compiled Win32 entries, and .resx and
 * .resources go through the framework's resource readers and writers. The dirty flag is set by
 * edits and cleared only when a save finishes without throwing.
 */
using System;
using System.IO;
using System.Resources;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using System.Text;

namespace ResourceWorkshop
{
	public class ResGrid : PropertyGrid
	{
		public ResGrid()
		{
		}

		/// <summary>
		/// Setting the object the grid shows already rebuilds its rows, so they follow the
		/// holder's changes; Mono's grid would keep the old rows. The rebuilt grid selects a new
		/// row, and tells so as .NET's does; Mono's would not.
		/// </summary>
		public new object SelectedObject
		{
			get{ return base.SelectedObject; }
			set
			{
				if (base.SelectedObject == value)
				{
					// The previous row is kept so the event can report both the old and the new
					// selection.
					GridItem myOldItem=this.SelectedGridItem;
					this.Refresh();
					if (this.SelectedGridItem!=null && this.SelectedGridItem!=myOldItem)
						this.OnSelectedGridItemChanged(new SelectedGridItemChangedEventArgs(myOldItem, this.SelectedGridItem));
				}
				else
					base.SelectedObject = value;
			}
		}

		private bool IsEnabledChanging=false;

		/// <summary>
		/// Mono's grid rebuilds its rows on every Refresh and selects the first; its controls
		/// call Refresh when their form is disabled or enabled, as around every modal dialog.
		/// There the grid is only repainted, so its rows and selection stay, as on .NET.
		/// </summary>
		protected override void OnEnabledChanged(EventArgs e)
		{
			// The flag is true only while the base handler runs, so only Refresh calls made from
			// within it are turned into repaints.
			IsEnabledChanging=true;
			base.OnEnabledChanged(e);
			IsEnabledChanging=false;
		}

		public override void Refresh()
		{
			if (IsEnabledChanging)
				this.Invalidate(true);
			else
				base.Refresh();
		}
	}

	
	/// <summary>
	/// Shows a changing set of named resources to the property grid: the descriptor methods below
	/// return propsCollection as its properties, so each resource becomes one row.
	/// </summary>
	[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class ResHolder:System.ComponentModel.Component, ICustomTypeDescriptor 
	{
		/// <summary>
		/// One descriptor per resource. Delete replaces this collection with a new one, so a
		/// reference taken earlier keeps the old entries.
		/// </summary>
		public PropertyDescriptorCollection propsCollection;
		internal bool dirty=false;

		#region Object Creation and Intialization
		public ResHolder()
		{
			this.propsCollection=new PropertyDescriptorCollection(null);
		}
		public ResHolder(string p_FileName) : this()
		{
			LoadFromFile(p_FileName);
		}
		#endregion

		public bool IsDirty
		{
			get{ return this.dirty; } 
			set{ this.dirty=value; }
		}

		#region Resource Modify
		public void Add(string name, System.Type type)
		{
			// The name check ignores case, so "Title" is refused when "TITLE" already exists.
			if (this.CheckProperties(name))
				throw new ApplicationException("Bad Name");

			this.propsCollection.Add(new ResourceDescriptor(this, name, type));
			dirty=true;
		}
		public void Add(string name, object value)
		{
			if (this.CheckProperties(name))
				throw new ApplicationException("Bad Name");

			this.propsCollection.Add(new ResourceDescriptor(this, name, value));
			dirty=true;
		}
		/// <summary>
		/// Throws if the name clashes with an existing resource (ignoring case); otherwise it only
		/// marks the holder changed.
		/// </summary>
		public void Rename(string name)
		{
			if (CheckProperties(name))
				throw new ApplicationException("Bad Name");

			dirty=true;
		}
		public void Delete(System.ComponentModel.PropertyDescriptor pd)
		{
			// Builds a new collection without pd, which is matched by reference, instead of
			// removing the entry from the current one.
			PropertyDescriptorCollection tmpPropsCollection=propsCollection;
			propsCollection=new PropertyDescriptorCollection(null);

			foreach(PropertyDescriptor prop in tmpPropsCollection)
			{
				if (prop != pd)
					propsCollection.Add(prop);
			}
			dirty=true;
		}
		public void Delete(string p_ResourceName)
		{
			PropertyDescriptorCollection tmpPropsCollection=propsCollection;
			propsCollection=new PropertyDescriptorCollection(null);

			foreach(PropertyDescriptor prop in tmpPropsCollection)
			{
				// Compares DisplayName exactly, so case matters here, unlike in CheckProperties,
				// and every entry with that name is dropped.
				if (prop.DisplayName != p_ResourceName)
					propsCollection.Add(prop);
			}
			dirty=true;
		}
		public int ResCount
		{
			get{return this.propsCollection.Count;}
		}
		public bool CheckProperties(string lookfor)
		{
			// Each entry is cast to ResourceDescriptor, so the collection must hold only that
			// type.
			foreach(ResourceDescriptor prop in this.propsCollection)
			{
				if (prop.ResourceName.ToLower() == lookfor.ToLower())
					return true;
			}
			return false;
		}
		#endregion

		#region Load from a file

		public void LoadFromFile(string p_FileName)
		{
			FileInfo fi=new FileInfo(p_FileName);
			// An unknown extension loads nothing. The readers append to entries already held, skip
			// Add's name check and leave the dirty flag unchanged.
			switch(fi.Extension.ToUpper())
			{
				case ".TXT":
					this.ReadTxtFile(p_FileName);
					break;
				case ".RESX":
					this.ReadResXFile(p_FileName);
					break;
				case ".RESOURCES":
					this.ReadResourceFile(p_FileName);
					break;
				case ".RC":
					this.ReadRcFile(p_FileName);
					break;
				case ".RES": 
					this.ReadResFile(p_FileName);
					break;
			}
		}
		private void ReadTxtFile(string p_FileName)
		{
			StreamReader sr;
			string ResName;
			object ResValue=null;
			int Pos;

			sr=new StreamReader(File.OpenRead(p_FileName));
			string line=sr.ReadLine();

			while (line != null)
			{
				line=line.TrimStart(null) ;

				// Comment lines starting with ';' and section headers such as "[Strings]" are
				// skipped.
				if (!line.StartsWith(";") && !(line.StartsWith("[") && line.EndsWith("]")))
				{
					Pos=line.IndexOf("=");
					// Pos > 0 requires a non-empty name: "=x" is skipped. For "Greeting = Hi" the
					// name becomes "Greeting" and the value " Hi", because only the name is
					// trimmed.
					if (Pos > 0)
					{
						ResName=line.Substring(0, Pos).TrimEnd(null);
						ResValue=line.Substring(Pos + 1);
						this.propsCollection.Add(new ResourceDescriptor(this, ResName, ResValue));
					}
				}
				line=sr.ReadLine();
			}
			sr.Close();
		}

		/// <summary>
		/// Takes the NAME "VALUE" (or NAME, "VALUE") lines of every STRINGTABLE block; everything
		/// else in the script is skipped.
		/// </summary>
		private void ReadRcFile(string p_FileName)
		{
			StreamReader sr=new StreamReader(File.OpenRead(p_FileName));
			bool InTable=false, InBlock=false;
			int Pos;

			string line=sr.ReadLine();
			while (line != null)
			{
				line=line.Trim();
				if (!InTable)
				{
					// The header line must come first, then a line that is exactly BEGIN or "{";
					// until that line is seen, nothing is read.
					InTable=line.ToUpper().StartsWith("STRINGTABLE");
				}
				else if (!InBlock)
				{
					InBlock=(line.ToUpper()=="BEGIN" || line=="{");
				}
				else if (line.ToUpper()=="END" || line=="}")
				{
					InTable=false;
					InBlock=false;
				}
				else if (!line.StartsWith("//"))
				{
					Pos=line.IndexOf("\"");
					// Pos > 0 also skips a line that starts with a quote. For IDS_X, "Hi" the name
					// is IDS_X once the comma is trimmed, and the text after the opening quote is
					// unescaped to Hi.
					if (Pos > 0)
					{
						string ResName=line.Substring(0, Pos).Trim().TrimEnd(',').Trim();
						this.propsCollection.Add(new ResourceDescriptor(this, ResName, RcUnescape(line.Substring(Pos + 1))));
					}
				}
				line=sr.ReadLine();
			}
			sr.Close();
		}

		/// <summary>
		/// The value of a script string, up to its closing quote, with "" \\ \n \r \t undone.
		/// </summary>
		private static string RcUnescape(string p_Text)
		{
			StringBuilder sb=new StringBuilder();
			for (int i=0; i < p_Text.Length; i++)
			{
				char c=p_Text[i];
				char next=(i + 1 < p_Text.Length) ? p_Text[i + 1] : '\0';
				// A lone quote ends the string; a doubled one stands for one quote. For a""b\tc"
				// // x the result is a"b, a tab, then c.
				if (c=='"' && next!='"')
					break;
				if (c=='"' || c=='\\')
				{
					i++;
					switch (next)
					{
						case 'n': c='\n'; break;
						case 'r': c='\r'; break;
						case 't': c='\t'; break;
						default: c=next; break;
					}
				}
				sb.Append(c);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Reads the entries of compiled Win32 resources: RT_RCDATA entries named by a string as
		/// UTF-16 strings, and RT_STRING tables, where string i of block n is the resource named
		/// (n-1)*16+i. Other entries are skipped.
		/// </summary>
		private void ReadResFile(string p_FileName)
		{
			BinaryReader br=new BinaryReader(File.OpenRead(p_FileName));
			try
			{
				Stream st=br.BaseStream;
				// Stops when fewer than 8 bytes remain, the size of the two length fields.
				while (st.Position + 8 <= st.Length)
				{
					long Start=st.Position;
					int DataSize=br.ReadInt32();
					int HeaderSize=br.ReadInt32();
					object ResType=ReadResId(br);
					object ResName=ReadResId(br);
					// The header may be longer than TYPE and NAME, so the data position comes from
					// HeaderSize.
					st.Position=Start + HeaderSize;
					byte[] Data=br.ReadBytes(DataSize);
					// Each entry starts on a DWORD boundary.
					st.Position=(Start + HeaderSize + DataSize + 3) & ~3L;

					// ResType is a boxed int for an ordinal, so Equals matches 10; a string type
					// never matches.
					if (ResType.Equals(RT_RCDATA) && ResName is string)
					{
						this.propsCollection.Add(new ResourceDescriptor(this, (string)ResName, Encoding.Unicode.GetString(Data)));
					}
					else if (ResType.Equals(RT_STRING) && ResName is int)
					{
						int Pos=0;
						// Each of the 16 slots starts with a length in UTF-16 characters. An empty
						// slot still uses up its index: in block 2, slot 3 is resource 19.
						for (int i=0; i < 16 && Pos + 2 <= Data.Length; i++)
						{
							int Length=BitConverter.ToUInt16(Data, Pos);
							Pos+=2;
							if (Length > 0)
							{
								string ResId=(((int)ResName - 1) * 16 + i).ToString();
								this.propsCollection.Add(new ResourceDescriptor(this, ResId, Encoding.Unicode.GetString(Data, Pos, Length * 2)));
								Pos+=Length * 2;
							}
						}
					}
				}
			}
			finally
			{
				br.Close();
			}
		}

		private const int RT_STRING=6;
		private const int RT_RCDATA=10;

		/// <summary>
		/// A TYPE or NAME of a .res header: an ordinal (0xFFFF then a WORD) as an int, or a
		/// zero-terminated UTF-16 string.
		/// </summary>
		private static object ReadResId(BinaryReader br)
		{
			// For "AB" the words 0x41, 0x42, 0 give "AB"; for FFFF 000A the result is the int 10.
			int c=br.ReadUInt16();
			if (c==0xFFFF)
				return (int)br.ReadUInt16();

			StringBuilder sb=new StringBuilder();
			while (c!=0)
			{
				sb.Append((char)c);
				c=br.ReadUInt16();
			}
			return sb.ToString();
		}

		private void ReadResXFile(string p_FileName)
		{
			ResXResourceReader rr = new ResXResourceReader(p_FileName);

			try
			{
				IDictionaryEnumerator id = rr.GetEnumerator();
				while (id.MoveNext())
				{
					// Keys are cast to string. Values keep whatever type the reader produced, so
					// non-string resources survive a .resx round trip.
					this.propsCollection.Add(new ResourceDescriptor(this, (string)id.Key, id.Value));
				}
			}
			finally
			{
				rr.Close();
			}
		}

		private void ReadResourceFile(string p_FileName)
		{
			ResourceReader rr = new ResourceReader(p_FileName);

			try
			{
				IDictionaryEnumerator id = rr.GetEnumerator();
				while (id.MoveNext())
				{
					this.propsCollection.Add(new ResourceDescriptor(this, (string)id.Key, id.Value));
				}
			}
			finally
			{
				rr.Close();
			}
		}
		#endregion

		#region Save to a file
		public void SaveToFile(string p_FileName)
		{
			FileInfo fi=new FileInfo(p_FileName);
			// An unknown extension writes nothing and leaves the dirty flag set.
			switch(fi.Extension.ToUpper())
			{
				case ".TXT":
					this.WriteTxtFile(p_FileName);
					break;
				case ".RESX":
					this.WriteResXFile(p_FileName);
					break;
				case ".RESOURCES":
					this.WriteResourceFile(p_FileName);
					break;
				case ".RC":
					this.WriteRcFile(p_FileName);
					break;
				case ".RES": 
					this.WriteResFile(p_FileName);
					break;
			}
		}
		private void WriteTxtFile(string fileName)
		{
			StreamWriter sw=new StreamWriter(File.Create(fileName), System.Text.Encoding.UTF8);
			try
			{
				foreach(ResourceDescriptor prop in this.propsCollection)
				{
					// Only string values are written; images and other objects are dropped from
					// the .txt output.
					if (prop.ResourceValue!=null && prop.ResourceValue.GetType().Equals(typeof(System.String)))
					{
						sw.WriteLine(prop.ResourceName + "=" + ((string)prop.ResourceValue));
					}
				}
			}
			finally
			{
				sw.Close();
			}
			// Not reached when writing throws, so a failed save leaves the holder dirty.
			this.dirty=false;
		}

		/// <summary>
		/// Writes the string resources into one STRINGTABLE block; other values are skipped.
		/// </summary>
		private void WriteRcFile(string fileName)
		{
			StreamWriter sw=new StreamWriter(File.Create(fileName), System.Text.Encoding.UTF8);
			try
			{
				sw.WriteLine("STRINGTABLE");
				sw.WriteLine("BEGIN");
				foreach(ResourceDescriptor prop in this.propsCollection)
				{
					if (prop.ResourceValue!=null && prop.ResourceValue.GetType().Equals(typeof(System.String)))
					{
						// Backslashes are doubled first, so the backslashes added for \n, \r and
						// \t are not doubled again. With RcUnescape this gives a round trip: say
						// "hi" becomes say ""hi"".
						string value=((string)prop.ResourceValue).Replace("\\", "\\\\").Replace("\"", "\"\"").Replace("\n", "\\n").Replace("\r", "\\r").Replace("\t", "\\t");
						sw.WriteLine("    " + prop.ResourceName + " \"" + value + "\"");
					}
				}
				sw.WriteLine("END");
			}
			finally
			{
				sw.Close();
			}
			this.dirty=false;
		}

		/// <summary>
		/// Writes the empty entry that begins a .res file, then each string resource as an
		/// RT_RCDATA entry named by the resource's name, its data the UTF-16 text without a
		/// terminator. Other values are skipped.
		/// </summary>
		private void WriteResFile(string fileName)
		{
			BinaryWriter bw=new BinaryWriter(File.Create(fileName));
			try
			{
				// Type 0 and name 0 are both ordinals, giving an 8-byte id block, so this entry
				// has HeaderSize 32 and no data.
				WriteResEntry(bw, 0, 0, new byte[0]);
				foreach(ResourceDescriptor prop in this.propsCollection)
				{
					if (prop.ResourceValue!=null && prop.ResourceValue.GetType().Equals(typeof(System.String)))
					{
						// Strings have no terminator here, matching ReadResFile, which decodes the
						// whole data block.
						WriteResEntry(bw, RT_RCDATA, prop.ResourceName, Encoding.Unicode.GetBytes((string)prop.ResourceValue));
					}
				}
			}
			finally
			{
				bw.Close();
			}
			this.dirty=false;
		}

		/// <summary>
		/// One entry: its header, with TYPE and NAME each an ordinal (int) or a string, then the
		/// data, each padded to a DWORD boundary.
		/// </summary>
		private static void WriteResEntry(BinaryWriter bw, object ResType, object ResName, byte[] Data)
		{
			MemoryStream ms=new MemoryStream();
			BinaryWriter ids=new BinaryWriter(ms);
			foreach (object ResId in new object[] {ResType, ResName})
			{
				if (ResId is int)
				{
					ids.Write((ushort)0xFFFF);
					ids.Write((ushort)(int)ResId);
				}
				else
				{
					ids.Write(Encoding.Unicode.GetBytes((string)ResId + "\0"));
				}
			}
			// For type 10 and name "AB": 4 bytes for the ordinal, 6 for "AB" and its terminator,
			// so 10 bytes padded to 12, and HeaderSize is 8 + 12 + 16 = 36.
			while (ms.Length % 4 != 0)
				ids.Write((byte)0);

			bw.Write(Data.Length);						//DataSize
			// 8 covers the DataSize and HeaderSize fields and 16 the fixed fields after the ids.
			bw.Write((int)(8 + ms.Length + 16));		//HeaderSize
			bw.Write(ms.ToArray());
			bw.Write(0);								//DataVersion
			bw.Write((ushort)0);						//MemoryFlags
			bw.Write((ushort)0);						//LanguageId
			bw.Write(0);								//Version
			bw.Write(0);								//Characteristics
			bw.Write(Data);
			// Pads the data so the next entry starts on a DWORD boundary, as ReadResFile expects.
			while (bw.BaseStream.Position % 4 != 0)
				bw.Write((byte)0);
		}
		private void WriteResXFile(string fileName)
		{
			ResXResourceWriter rw=null;
			try
			{
				rw=new ResXResourceWriter(fileName);
				this.WriteResources(rw);
			}
			finally
			{
				// rw stays null if the constructor throws, and in that case nothing is closed.
				if (rw!=null)
					rw.Close();
			}
			this.dirty=false;
		}
		private void WriteResourceFile(string fileName)
		{
			ResourceWriter rw=null;

			try
			{
				rw=new ResourceWriter(fileName);
				this.WriteResources(rw);
			}
			finally
			{
				if (rw!=null)
					rw.Close();
			}
			this.dirty=false;
		}

		public void WriteResources(System.Resources.IResourceWriter rwtr)
		{
			// Unlike the .txt, .rc and .res writers, this writes every non-null value, whatever
			// its type; entries with a null value are left out.
			foreach(ResourceDescriptor res in this.propsCollection)
			{
				if (res.ResourceValue!=null)
					rwtr.AddResource(res.ResourceName, res.ResourceValue);
			}
		}
		#endregion
		
		#region ICustomTypeDescriptor Members
		AttributeCollection System.ComponentModel.ICustomTypeDescriptor.GetAttributes()
		{
			return new AttributeCollection(null);
		}
		string System.ComponentModel.ICustomTypeDescriptor.GetClassName()
		{
			return null;
		}
		string System.ComponentModel.ICustomTypeDescriptor.GetComponentName()
		{
			return null;
		}
		TypeConverter System.ComponentModel.ICustomTypeDescriptor.GetConverter()
		{
			return null;
		}
		EventDescriptor System.ComponentModel.ICustomTypeDescriptor.GetDefaultEvent()
		{
			return null;
		}
		PropertyDescriptor System.ComponentModel.ICustomTypeDescriptor.GetDefaultProperty()
		{
			return null;
		}
		object System.ComponentModel.ICustomTypeDescriptor.GetEditor(Type editorBaseType)
		{
			return null;
		}
		EventDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetEvents()
		{
			return new EventDescriptorCollection(null);
		}
		EventDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
		{
			return new EventDescriptorCollection(null);
		}
		PropertyDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetProperties()
		{
			// Returns the live collection, so the grid sees the resources as they are at the
			// moment it asks; the attribute filter in the overload below is ignored.
			return this.propsCollection;
		}
		PropertyDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
		{
			return this.propsCollection;
		}
		object System.ComponentModel.ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
		{
			// Every row's value is read from and written to this holder.
			return this;
		}
		#endregion
	}
}
