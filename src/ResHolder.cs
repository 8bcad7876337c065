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
	}

	
	[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class ResHolder:System.ComponentModel.Component, ICustomTypeDescriptor 
	{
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
		public void Rename(string name)
		{
			if (CheckProperties(name))
				throw new ApplicationException("Bad Name");

			dirty=true;
		}
		public void Delete(System.ComponentModel.PropertyDescriptor pd)
		{
			PropertyDescriptorCollection tmpPropsCollection=propsCollection;
			propsCollection=new PropertyDescriptorCollection(null);

			foreach(PropertyDescriptor widget in tmpPropsCollection)
			{
				if (widget != pd)
					propsCollection.Add(widget);
			}
			dirty=true;
		}
		public void Delete(string p_ResourceName)
		{
			PropertyDescriptorCollection tmpPropsCollection=propsCollection;
			propsCollection=new PropertyDescriptorCollection(null);

			foreach(PropertyDescriptor widget in tmpPropsCollection)
			{
				if (widget.DisplayName != p_ResourceName)
					propsCollection.Add(widget);
			}
			dirty=true;
		}
		public int ResCount
		{
			get{return this.propsCollection.Count;}
		}
		public bool CheckProperties(string lookfor)
		{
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
			StreamReader sw;
			string ResName;
			object ResValue=null;
			int Pos;

			sw=new StreamReader((System.IO.Stream )File.OpenRead(p_FileName));
			string line=sw.ReadLine();

			while (line != null)
			{
				line=line.TrimStart(null) ;

				if (!line.StartsWith(";") && !(line.StartsWith("[") && line.EndsWith("]")))
				{
					Pos=line.IndexOf("=");
					if (Pos > 0)
					{
						ResName=line.Substring(0, Pos).TrimEnd(null);
						ResValue=line.Substring(Pos + 1);
						this.propsCollection.Add(new ResourceDescriptor(this, ResName, ResValue));
					}
				}
				line=sw.ReadLine();
			}
			sw.Close();
		}

		private void ReadRcFile(string p_FileName)
		{
		}

		private void ReadResFile(string p_FileName)
		{
		}

		private void ReadResXFile(string p_FileName)
		{
			ResXResourceReader rr = new ResXResourceReader(p_FileName);
			string resName;
			object resObject;

			IDictionaryEnumerator id = rr.GetEnumerator();
			while (id.MoveNext())
			{
				resName = (string)id.Key;
				resObject = id.Value;
				this.propsCollection.Add(new ResourceDescriptor(this, resName, resObject));
			}
			rr.Close();
		}

		private void ReadResourceFile(string p_FileName)
		{
			ResourceReader rr = new ResourceReader(p_FileName);
			string resName;
			object resObject;

			IDictionaryEnumerator id = rr.GetEnumerator();
			while (id.MoveNext())
			{
				resName = (string)id.Key;
				resObject = id.Value;
				this.propsCollection.Add(new ResourceDescriptor(this, resName, resObject));
			}
			rr.Close();
		}
		#endregion

		#region Save to a file
		public void SaveToFile(string p_FileName)
		{
			FileInfo fi=new FileInfo(p_FileName);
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
			StreamWriter sw=new StreamWriter((System.IO.Stream)File.Create(fileName), System.Text.Encoding.UTF8);
			string item="";
			try
			{
				foreach(ResourceDescriptor prop in this.propsCollection)
				{
					if (prop.ResourceValue!=null && prop.ResourceValue.GetType().Equals(typeof(System.String)))
					{
						item=prop.ResourceName + "=" + ((string)prop.ResourceValue);
						sw.WriteLine(item);
					}
				}
			}
			finally
			{
				this.dirty=false;
				sw.Close();
			}
		}

		private void WriteRcFile(string fileName)
		{
		}

		private void WriteResFile(string fileName)
		{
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
				if (rw!=null)
					rw.Close();
			}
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
		}

		public void WriteResources(System.Resources.IResourceWriter rwtr)
		{
			try
			{
				foreach(ResourceDescriptor res in this.propsCollection)
				{
					if (res.ResourceValue!=null)
						rwtr.AddResource(res.ResourceName, res.ResourceValue);
				}
			}
			finally
			{
				this.dirty=false;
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
			return this.propsCollection;
		}
		PropertyDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
		{
			return this.propsCollection;
		}
		object System.ComponentModel.ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
		{
			return this;
		}
		#endregion
	}
}
