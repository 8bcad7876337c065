using System;
using System.ComponentModel;

namespace ResourceWorkshop
{
	/// <summary>
	/// One named resource of a ResHolder, shown as a row of the grid: the label is the resource
	/// name and the value the resource itself. Editing the value in the grid marks the holder dirty.
	/// </summary>
	public class ResourceDescriptor : System.ComponentModel.PropertyDescriptor
	{
		private ResHolder myResHolder;
		private string _ResourceName;
		private object _ResourceValue = null;
		private Type _ResourceType;

		/// <summary>
		/// A resource with no value yet; the grid shows it as of the given type.
		/// </summary>
		public ResourceDescriptor(ResHolder p_ResHolder, string p_Name, Type p_Type) : base(p_Name, null)
		{
			myResHolder = p_ResHolder;
			_ResourceName = p_Name;
			_ResourceType = p_Type;
		}

		public ResourceDescriptor(ResHolder p_ResHolder, string p_Name, object p_Value) : this(p_ResHolder, p_Name, (p_Value == null) ? typeof(object) : p_Value.GetType())
		{
			_ResourceValue = p_Value;
		}

		public string ResourceName
		{
			get{ return _ResourceName; }
			set{ _ResourceName = value; }
		}

		public object ResourceValue
		{
			get{ return _ResourceValue; }
			set{ _ResourceValue = value; }
		}

		#region PropertyDescriptor Members
		public override string DisplayName
		{
			get{ return _ResourceName; }
		}
		public override Type ComponentType
		{
			get{ return typeof(ResHolder); }
		}
		public override bool IsReadOnly
		{
			get{ return false; }
		}
		public override Type PropertyType
		{
			get{ return (_ResourceValue == null) ? _ResourceType : _ResourceValue.GetType(); }
		}
		public override object GetValue(object component)
		{
			return _ResourceValue;
		}
		public override void SetValue(object component, object value)
		{
			_ResourceValue = value;
			myResHolder.IsDirty = true;
			OnValueChanged(component, EventArgs.Empty);
		}
		public override bool CanResetValue(object component)
		{
			return false;
		}
		public override void ResetValue(object component)
		{
		}
		public override bool ShouldSerializeValue(object component)
		{
			return false;
		}
		#endregion
	}
}
