using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;
using System.Runtime.Serialization;

/// <summary>
/// Professional category (vet, groomer, ...). Its visit reasons, practice areas, fields and
/// accounts hang off it by typeid. Sent to clients by GetCategories.
/// </summary>
[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Types")]
[DataContract()]
public class Type : INotifyPropertyChanging, INotifyPropertyChanged
{
	
	/// <summary>
	/// One shared args object with an empty property name is used for every change notice.
	/// </summary>
	private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	
	private int _id;
	
	private string _name;
	
	private EntitySet<VisitReason> _VisitReasons;
	
	private EntitySet<AreasPractice> _AreasPractices;
	
	private EntitySet<TypeField> _TypeFields;
	
	private EntitySet<AccountType> _AccountTypes;
	
	/// <summary>
	/// True only between OnSerializing and OnSerialized. While it is set, the child-set getters
	/// return null for sets that were never loaded or assigned.
	/// </summary>
	private bool serializing;
	
	public Type()
	{
		this.Initialize();
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
	[DataMember(Order=1)]
	public int id
	{
		get
		{
			return this._id;
		}
		set
		{
			if ((this._id != value))
			{
				this.SendPropertyChanging();
				this._id = value;
				this.SendPropertyChanged("id");
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_name", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
	[DataMember(Order=2)]
	public string name
	{
		get
		{
			return this._name;
		}
		set
		{
			if ((this._name != value))
			{
				this.SendPropertyChanging();
				this._name = value;
				this.SendPropertyChanged("name");
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Type_VisitReason", Storage="_VisitReasons", ThisKey="id", OtherKey="typeid")]
	[DataMember(Order=3, EmitDefaultValue=false)]
	public EntitySet<VisitReason> VisitReasons
	{
		get
		{
			// With EmitDefaultValue=false, a null set is left out of the serialized output. A Type
			// sent before its visit reasons were loaded therefore goes out without this member,
			// and serializing does not touch the set.
			if (this.serializing && !this._VisitReasons.HasLoadedOrAssignedValues)
			{
				return null;
			}
			return this._VisitReasons;
		}
		set
		{
			// Assign replaces the contents, and the attach or detach callback runs for each entity
			// added or removed.
			this._VisitReasons.Assign(value);
		}
	}
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Type_AreasPractice", Storage="_AreasPractices", ThisKey="id", OtherKey="typeid")]
	[DataMember(Order=4, EmitDefaultValue=false)]
	public EntitySet<AreasPractice> AreasPractices
	{
		get
		{
			if (this.serializing && !this._AreasPractices.HasLoadedOrAssignedValues)
			{
				return null;
			}
			return this._AreasPractices;
		}
		set
		{
			this._AreasPractices.Assign(value);
		}
	}
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Type_TypeField", Storage="_TypeFields", ThisKey="id", OtherKey="typeid")]
	[DataMember(Order=5, EmitDefaultValue=false)]
	public EntitySet<TypeField> TypeFields
	{
		get
		{
			if (this.serializing && !this._TypeFields.HasLoadedOrAssignedValues)
			{
				return null;
			}
			return this._TypeFields;
		}
		set
		{
			this._TypeFields.Assign(value);
		}
	}
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Type_AccountType", Storage="_AccountTypes", ThisKey="id", OtherKey="typeid")]
	[DataMember(Order=6, EmitDefaultValue=false)]
	public EntitySet<AccountType> AccountTypes
	{
		get
		{
			if (this.serializing && !this._AccountTypes.HasLoadedOrAssignedValues)
			{
				return null;
			}
			return this._AccountTypes;
		}
		set
		{
			this._AccountTypes.Assign(value);
		}
	}
	
	public event PropertyChangingEventHandler PropertyChanging;
	
	public event PropertyChangedEventHandler PropertyChanged;
	
	protected virtual void SendPropertyChanging()
	{
		if ((this.PropertyChanging != null))
		{
			this.PropertyChanging(this, emptyChangingEventArgs);
		}
	}
	
	protected virtual void SendPropertyChanged(String propertyName)
	{
		if ((this.PropertyChanged != null))
		{
			this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}
	
	/// <summary>
	/// The EntitySet calls this when an entity is added. Setting entity.Type keeps the child's
	/// typeid and back-reference in step with this set.
	/// </summary>
	private void attach_VisitReasons(VisitReason entity)
	{
		this.SendPropertyChanging();
		entity.Type = this;
	}
	
	/// <summary>
	/// Removal from the set clears the child's Type link.
	/// </summary>
	private void detach_VisitReasons(VisitReason entity)
	{
		this.SendPropertyChanging();
		entity.Type = null;
	}
	
	private void attach_AreasPractices(AreasPractice entity)
	{
		this.SendPropertyChanging();
		entity.Type = this;
	}
	
	private void detach_AreasPractices(AreasPractice entity)
	{
		this.SendPropertyChanging();
		entity.Type = null;
	}
	
	private void attach_TypeFields(TypeField entity)
	{
		this.SendPropertyChanging();
		entity.Type = this;
	}
	
	private void detach_TypeFields(TypeField entity)
	{
		this.SendPropertyChanging();
		entity.Type = null;
	}
	
	private void attach_AccountTypes(AccountType entity)
	{
		this.SendPropertyChanging();
		entity.Type = this;
	}
	
	private void detach_AccountTypes(AccountType entity)
	{
		this.SendPropertyChanging();
		entity.Type = null;
	}
	
	private void Initialize()
	{
		// Each set is bound to this instance's attach and detach callbacks. This runs again before
		// deserialization, because the constructor is skipped then.
		this._VisitReasons = new EntitySet<VisitReason>(new Action<VisitReason>(this.attach_VisitReasons), new Action<VisitReason>(this.detach_VisitReasons));
		this._AreasPractices = new EntitySet<AreasPractice>(new Action<AreasPractice>(this.attach_AreasPractices), new Action<AreasPractice>(this.detach_AreasPractices));
		this._TypeFields = new EntitySet<TypeField>(new Action<TypeField>(this.attach_TypeFields), new Action<TypeField>(this.detach_TypeFields));
		this._AccountTypes = new EntitySet<AccountType>(new Action<AccountType>(this.attach_AccountTypes), new Action<AccountType>(this.detach_AccountTypes));
	}
	
	[OnDeserializing()]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public void OnDeserializing(StreamingContext context)
	{
		this.Initialize();
	}
	
	[OnSerializing()]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public void OnSerializing(StreamingContext context)
	{
		// Paired with OnSerialized, which clears the flag.
		this.serializing = true;
	}
	
	[OnSerialized()]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public void OnSerialized(StreamingContext context)
	{
		this.serializing = false;
	}
}
