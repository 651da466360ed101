#pragma warning disable 1591

using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;
using System;
using System.Runtime.Serialization;

[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.AvailableTime")]
[DataContract]
public partial class AvailableTime : INotifyPropertyChanging, INotifyPropertyChanged
{
	
	private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	
	private int _id;
	
	private int _professionalid;
	
	private System.DateTime _start;
	
	private System.DateTime _finish;
	
	private string _eventid;
	
	private System.DateTime _updated;
	
	private bool _locked;

	private EntitySet<BookedAppointment> _BookedAppointments;
	
	private EntityRef<Professional> _Professional;
	
	private bool serializing;

	#region Extensibility Method Definitions
	partial void OnCreated();
	partial void OnidChanging(int value);
	partial void OnidChanged();
	partial void OnprofessionalidChanging(int value);
	partial void OnprofessionalidChanged();
	partial void OnstartChanging(System.DateTime value);
	partial void OnstartChanged();
	partial void OnfinishChanging(System.DateTime value);
	partial void OnfinishChanged();
	partial void OneventidChanging(string value);
	partial void OneventidChanged();
	partial void OnupdatedChanging(System.DateTime value);
	partial void OnupdatedChanged();
	partial void OnlockedChanging(bool value);
	partial void OnlockedChanged();
	#endregion

	public AvailableTime()
	{
		Initialize();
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
				this.OnidChanging(value);
				this.SendPropertyChanging();
				this._id = value;
				this.SendPropertyChanged("id");
				this.OnidChanged();
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_professionalid", DbType="Int NOT NULL")]
	[DataMember(Order=2)]
	public int professionalid
	{
		get
		{
			return this._professionalid;
		}
		set
		{
			if ((this._professionalid != value))
			{
				if (this._Professional.HasLoadedOrAssignedValue)
				{
					throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
				}
				this.OnprofessionalidChanging(value);
				this.SendPropertyChanging();
				this._professionalid = value;
				this.SendPropertyChanged("professionalid");
				this.OnprofessionalidChanged();
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_start", DbType="DateTime NOT NULL")]
	[DataMember(Order=3)]
	public System.DateTime start
	{
		get
		{
			return this._start;
		}
		set
		{
			if ((this._start != value))
			{
				this.OnstartChanging(value);
				this.SendPropertyChanging();
				this._start = value;
				this.SendPropertyChanged("start");
				this.OnstartChanged();
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_finish", DbType="DateTime NOT NULL")]
	[DataMember(Order=4)]
	public System.DateTime finish
	{
		get
		{
			return this._finish;
		}
		set
		{
			if ((this._finish != value))
			{
				this.OnfinishChanging(value);
				this.SendPropertyChanging();
				this._finish = value;
				this.SendPropertyChanged("finish");
				this.OnfinishChanged();
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_eventid", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
	[DataMember(Order=5)]
	public string eventid
	{
		get
		{
			return this._eventid;
		}
		set
		{
			if ((this._eventid != value))
			{
				this.OneventidChanging(value);
				this.SendPropertyChanging();
				this._eventid = value;
				this.SendPropertyChanged("eventid");
				this.OneventidChanged();
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_updated", DbType="DateTime NOT NULL")]
	[DataMember(Order=6)]
	public System.DateTime updated
	{
		get
		{
			return this._updated;
		}
		set
		{
			if ((this._updated != value))
			{
				this.OnupdatedChanging(value);
				this.SendPropertyChanging();
				this._updated = value;
				this.SendPropertyChanged("updated");
				this.OnupdatedChanged();
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_locked", DbType="Bit NOT NULL")]
	[DataMember(Order=7)]
	public bool locked
	{
		get
		{
			return this._locked;
		}
		set
		{
			if ((this._locked != value))
			{
				this.OnlockedChanging(value);
				this.SendPropertyChanging();
				this._locked = value;
				this.SendPropertyChanged("locked");
				this.OnlockedChanged();
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AvailableTime_BookedAppointment", Storage="_BookedAppointments", ThisKey="id", OtherKey="AvailableTimeId")]
	[DataMember(Order=8, EmitDefaultValue=false)]
	public EntitySet<BookedAppointment> BookedAppointments
	{
		get
		{
			if (serializing && !_BookedAppointments.HasLoadedOrAssignedValues)
				return null;
			return this._BookedAppointments;
		}
		set
		{
			this._BookedAppointments.Assign(value);
		}
	}
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Professional_AvailableTime", Storage="_Professional", ThisKey="professionalid", OtherKey="id", IsForeignKey=true)]
	public Professional Professional
	{
		get
		{
			return this._Professional.Entity;
		}
		set
		{
			Professional previousValue = this._Professional.Entity;
			if (((previousValue != value) 
						|| (this._Professional.HasLoadedOrAssignedValue == false)))
			{
				this.SendPropertyChanging();
				if ((previousValue != null))
				{
					this._Professional.Entity = null;
					previousValue.AvailableTimes.Remove(this);
				}
				this._Professional.Entity = value;
				if ((value != null))
				{
					value.AvailableTimes.Add(this);
					this._professionalid = value.id;
				}
				else
				{
					this._professionalid = default(int);
				}
				this.SendPropertyChanged("Professional");
			}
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
	
	private void attach_BookedAppointments(BookedAppointment entity)
	{
		this.SendPropertyChanging();
		entity.AvailableTime = this;
	}
	
	private void detach_BookedAppointments(BookedAppointment entity)
	{
		this.SendPropertyChanging();
		entity.AvailableTime = null;
	}
	
	private void Initialize()
	{
		this._BookedAppointments = new EntitySet<BookedAppointment>(new Action<BookedAppointment>(this.attach_BookedAppointments), new Action<BookedAppointment>(this.detach_BookedAppointments));
		this._Professional = default(EntityRef<Professional>);
		OnCreated();
	}

	[global::System.Runtime.Serialization.OnDeserializingAttribute]
	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
	public void OnDeserializing(StreamingContext context)
	{
		Initialize();
	}

	[global::System.Runtime.Serialization.OnSerializingAttribute]
	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
	public void OnSerializing(StreamingContext context)
	{
		this.serializing = true;
	}

	[global::System.Runtime.Serialization.OnSerializedAttribute]
	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
	public void OnSerialized(StreamingContext context)
	{
		this.serializing = false;
	}
}

[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ProfessionalPractices")]
[DataContract]
public partial class ProfessionalPractice : INotifyPropertyChanging, INotifyPropertyChanged
{
	
	private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	
	private int _professionalid;
	
	private int _practiceid;
	
	private EntityRef<AreasPractice> _AreasPractice;
	
	private EntityRef<Professional> _Professional;

	#region Extensibility Method Definitions
	partial void OnCreated();
	partial void OnprofessionalidChanging(int value);
	partial void OnprofessionalidChanged();
	partial void OnpracticeidChanging(int value);
	partial void OnpracticeidChanged();
	#endregion

	public ProfessionalPractice()
	{
		Initialize();
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_professionalid", DbType="Int NOT NULL", IsPrimaryKey=true)]
	[DataMember(Order=1)]
	public int professionalid
	{
		get
		{
			return this._professionalid;
		}
		set
		{
			if ((this._professionalid != value))
			{
				if (this._Professional.HasLoadedOrAssignedValue)
				{
					throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
				}
				this.OnprofessionalidChanging(value);
				this.SendPropertyChanging();
				this._professionalid = value;
				this.SendPropertyChanged("professionalid");
				this.OnprofessionalidChanged();
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_practiceid", DbType="Int NOT NULL", IsPrimaryKey=true)]
	[DataMember(Order=2)]
	public int practiceid
	{
		get
		{
			return this._practiceid;
		}
		set
		{
			if ((this._practiceid != value))
			{
				if (this._AreasPractice.HasLoadedOrAssignedValue)
				{
					throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
				}
				this.OnpracticeidChanging(value);
				this.SendPropertyChanging();
				this._practiceid = value;
				this.SendPropertyChanged("practiceid");
				this.OnpracticeidChanged();
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AreasPractice_ProfessionalPractice", Storage="_AreasPractice", ThisKey="practiceid", OtherKey="id", IsForeignKey=true)]
	public AreasPractice AreasPractice
	{
		get
		{
			return this._AreasPractice.Entity;
		}
		set
		{
			AreasPractice previousValue = this._AreasPractice.Entity;
			if (((previousValue != value) 
						|| (this._AreasPractice.HasLoadedOrAssignedValue == false)))
			{
				this.SendPropertyChanging();
				if ((previousValue != null))
				{
					this._AreasPractice.Entity = null;
					previousValue.ProfessionalPractices.Remove(this);
				}
				this._AreasPractice.Entity = value;
				if ((value != null))
				{
					value.ProfessionalPractices.Add(this);
					this._practiceid = value.id;
				}
				else
				{
					this._practiceid = default(int);
				}
				this.SendPropertyChanged("AreasPractice");
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Professional_ProfessionalPractice", Storage="_Professional", ThisKey="professionalid", OtherKey="id", IsForeignKey=true)]
	public Professional Professional
	{
		get
		{
			return this._Professional.Entity;
		}
		set
		{
			Professional previousValue = this._Professional.Entity;
			if (((previousValue != value) 
						|| (this._Professional.HasLoadedOrAssignedValue == false)))
			{
				this.SendPropertyChanging();
				if ((previousValue != null))
				{
					this._Professional.Entity = null;
					previousValue.ProfessionalPractices.Remove(this);
				}
				this._Professional.Entity = value;
				if ((value != null))
				{
					value.ProfessionalPractices.Add(this);
					this._professionalid = value.id;
				}
				else
				{
					this._professionalid = default(int);
				}
				this.SendPropertyChanged("Professional");
			}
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
	
	private void Initialize()
	{
		this._AreasPractice = default(EntityRef<AreasPractice>);
		this._Professional = default(EntityRef<Professional>);
		OnCreated();
	}

	[global::System.Runtime.Serialization.OnDeserializingAttribute]
	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
	public void OnDeserializing(StreamingContext context)
	{
		Initialize();
	}
}

[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ProfessionalReasons")]	
[DataContract]
public partial class ProfessionalReason : INotifyPropertyChanging, INotifyPropertyChanged
{
	
	private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	
	private int _professionalid;
	
	private int _reasonid;
	
	private EntityRef<VisitReason> _VisitReason;
	
	private EntityRef<Professional> _Professional;

	#region Extensibility Method Definitions
	partial void OnCreated();
	partial void OnprofessionalidChanging(int value);
	partial void OnprofessionalidChanged();
	partial void OnreasonidChanging(int value);
	partial void OnreasonidChanged();
	#endregion

	public ProfessionalReason()
	{
		Initialize();
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_professionalid", DbType="Int NOT NULL", IsPrimaryKey=true)]
	[DataMember(Order=1)]
	public int professionalid
	{
		get
		{
			return this._professionalid;
		}
		set
		{
			if ((this._professionalid != value))
			{
				if (this._Professional.HasLoadedOrAssignedValue)
				{
					throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
				}
				this.OnprofessionalidChanging(value);
				this.SendPropertyChanging();
				this._professionalid = value;
				this.SendPropertyChanged("professionalid");
				this.OnprofessionalidChanged();
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_reasonid", DbType="Int NOT NULL", IsPrimaryKey=true)]
	[DataMember(Order=2)]
	public int reasonid
	{
		get
		{
			return this._reasonid;
		}
		set
		{
			if ((this._reasonid != value))
			{
				if (this._VisitReason.HasLoadedOrAssignedValue)
				{
					throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
				}
				this.OnreasonidChanging(value);
				this.SendPropertyChanging();
				this._reasonid = value;
				this.SendPropertyChanged("reasonid");
				this.OnreasonidChanged();
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="VisitReason_ProfessionalReason", Storage="_VisitReason", ThisKey="reasonid", OtherKey="id", IsForeignKey=true)]
	public VisitReason VisitReason
	{
		get
		{
			return this._VisitReason.Entity;
		}
		set
		{
			VisitReason previousValue = this._VisitReason.Entity;
			if (((previousValue != value) 
						|| (this._VisitReason.HasLoadedOrAssignedValue == false)))
			{
				this.SendPropertyChanging();
				if ((previousValue != null))
				{
					this._VisitReason.Entity = null;
					previousValue.ProfessionalReasons.Remove(this);
				}
				this._VisitReason.Entity = value;
				if ((value != null))
				{
					value.ProfessionalReasons.Add(this);
					this._reasonid = value.id;
				}
				else
				{
					this._reasonid = default(int);
				}
				this.SendPropertyChanged("VisitReason");
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Professional_ProfessionalReason", Storage="_Professional", ThisKey="professionalid", OtherKey="id", IsForeignKey=true)]
	public Professional Professional
	{
		get
		{
			return this._Professional.Entity;
		}
		set
		{
			Professional previousValue = this._Professional.Entity;
			if (((previousValue != value) 
						|| (this._Professional.HasLoadedOrAssignedValue == false)))
			{
				this.SendPropertyChanging();
				if ((previousValue != null))
				{
					this._Professional.Entity = null;
					previousValue.ProfessionalReasons.Remove(this);
				}
				this._Professional.Entity = value;
				if ((value != null))
				{
					value.ProfessionalReasons.Add(this);
					this._professionalid = value.id;
				}
				else
				{
					this._professionalid = default(int);
				}
				this.SendPropertyChanged("Professional");
			}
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
	
	private void Initialize()
	{
		this._VisitReason = default(EntityRef<VisitReason>);
		this._Professional = default(EntityRef<Professional>);
		OnCreated();
	}

	[global::System.Runtime.Serialization.OnDeserializingAttribute]
	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
	public void OnDeserializing(StreamingContext context)
	{
		Initialize();
	}
}

[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.TypeFields")]
[DataContract]
public partial class TypeField : INotifyPropertyChanging, INotifyPropertyChanged
{
	
	private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	
	private int _id;
	
	private int _typeid;
	
	private string _name;

	private EntitySet<ProfessionalField> _ProfessionalFields;
	
	private EntityRef<Type> _Type;
	
	private bool serializing;

	#region Extensibility Method Definitions
	partial void OnCreated();
	partial void OnidChanging(int value);
	partial void OnidChanged();
	partial void OntypeidChanging(int value);
	partial void OntypeidChanged();
	partial void OnnameChanging(string value);
	partial void OnnameChanged();
	#endregion

	public TypeField()
	{
		Initialize();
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
				this.OnidChanging(value);
				this.SendPropertyChanging();
				this._id = value;
				this.SendPropertyChanged("id");
				this.OnidChanged();
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_typeid", DbType="Int NOT NULL")]
	[DataMember(Order=2)]
	public int typeid
	{
		get
		{
			return this._typeid;
		}
		set
		{
			if ((this._typeid != value))
			{
				if (this._Type.HasLoadedOrAssignedValue)
				{
					throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
				}
				this.OntypeidChanging(value);
				this.SendPropertyChanging();
				this._typeid = value;
				this.SendPropertyChanged("typeid");
				this.OntypeidChanged();
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_name", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
	[DataMember(Order=3)]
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
				this.OnnameChanging(value);
				this.SendPropertyChanging();
				this._name = value;
				this.SendPropertyChanged("name");
				this.OnnameChanged();
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TypeField_ProfessionalField", Storage="_ProfessionalFields", ThisKey="id", OtherKey="fieldid")]
	[DataMember(Order=4, EmitDefaultValue=false)]
	public EntitySet<ProfessionalField> ProfessionalFields
	{
		get
		{
			if (serializing && !_ProfessionalFields.HasLoadedOrAssignedValues)
				return null;
			return this._ProfessionalFields;
		}
		set
		{
			this._ProfessionalFields.Assign(value);
		}
	}
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Type_TypeField", Storage="_Type", ThisKey="typeid", OtherKey="id", IsForeignKey=true)]
	public Type Type
	{
		get
		{
			return this._Type.Entity;
		}
		set
		{
			Type previousValue = this._Type.Entity;
			if (((previousValue != value) 
						|| (this._Type.HasLoadedOrAssignedValue == false)))
			{
				this.SendPropertyChanging();
				if ((previousValue != null))
				{
					this._Type.Entity = null;
					previousValue.TypeFields.Remove(this);
				}
				this._Type.Entity = value;
				if ((value != null))
				{
					value.TypeFields.Add(this);
					this._typeid = value.id;
				}
				else
				{
					this._typeid = default(int);
				}
				this.SendPropertyChanged("Type");
			}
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
	
	private void attach_ProfessionalFields(ProfessionalField entity)
	{
		this.SendPropertyChanging();
		entity.TypeField = this;
	}
	
	private void detach_ProfessionalFields(ProfessionalField entity)
	{
		this.SendPropertyChanging();
		entity.TypeField = null;
	}
	
	private void Initialize()
	{
		this._ProfessionalFields = new EntitySet<ProfessionalField>(new Action<ProfessionalField>(this.attach_ProfessionalFields), new Action<ProfessionalField>(this.detach_ProfessionalFields));
		this._Type = default(EntityRef<Type>);
		OnCreated();
	}

	[global::System.Runtime.Serialization.OnDeserializingAttribute]
	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
	public void OnDeserializing(StreamingContext context)
	{
		Initialize();
	}

	[global::System.Runtime.Serialization.OnSerializingAttribute]
	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
	public void OnSerializing(StreamingContext context)
	{
		this.serializing = true;
	}

	[global::System.Runtime.Serialization.OnSerializedAttribute]
	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
	public void OnSerialized(StreamingContext context)
	{
		this.serializing = false;
	}
}
#pragma warning restore 1591
