/*
 * Maps one Appointments row together with its four links: the professional and account it belongs
 * to, and the AppReasons and BookedAppointments rows that point at it. Reference setters copy the
 * parent's id into professionalid or accountid and add this row to the parent's Appointments
 * collection. The two EntitySets call attach and detach callbacks that set the child's Appointment
 * to this row or to null. A serializing flag, set by OnSerializing and cleared by OnSerialized,
 * makes unloaded collections read as null so they are left out of the output.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;
using System.Runtime.Serialization;

/// <summary>
/// A booked visit of an owner (accountid) with a professional. Only active appointments are
/// listed to the owner; cancelling clears active. AppointmentInfo extends it for clients.
/// </summary>
[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Appointments")]
[DataContract()]
public class Appointment : INotifyPropertyChanging, INotifyPropertyChanged
{
	
	private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	
	private int _id;
	
	private int _professionalid;
	
	private int _accountid;
	
	private DateTime _start;
	
	private DateTime _finish;
	
	private string _reason;
	
	private string _petName;
	
	private string _petType;
	
	private string _PetWeight;
	
	private string _PetGender;
	
	private string _Breed;
	
	private string _PetTemperament;
	
	private System.Nullable<System.DateTime> _PetDoB;
	
	private string _specialInstruction;
	
	private System.Nullable<bool> _newclient;
	
	private System.Nullable<bool> _active;
	
	/// <summary>
	/// Created in Initialize with attach_AppReasons and detach_AppReasons as callbacks, so adding
	/// or removing an AppReason here also rewrites that AppReason's Appointment.
	/// </summary>
	private EntitySet<AppReason> _AppReasons;
	
	private EntitySet<BookedAppointment> _BookedAppointments;
	
	private EntityRef<Professional> _Professional;
	
	private EntityRef<Account> _Account;
	
	/// <summary>
	/// True only between OnSerializing and OnSerialized. The two collection getters read it to
	/// decide whether to hand out an unloaded set.
	/// </summary>
	private bool serializing;
	
	public Appointment()
	{
		this.Initialize();
	}
	
	/// <summary>
	/// The database assigns id on insert and AutoSync.OnInsert reads it back. A new appointment
	/// therefore has id 0 until it is submitted, and children linked before then copy that 0.
	/// </summary>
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
				// Changing professionalid while Professional is loaded or assigned throws, so the
				// id and the object cannot point at different professionals. Use the Professional
				// property instead.
				if (this._Professional.HasLoadedOrAssignedValue)
				{
					throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
				}
				this.SendPropertyChanging();
				this._professionalid = value;
				this.SendPropertyChanged("professionalid");
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_accountid", DbType="Int NOT NULL")]
	[DataMember(Order=3)]
	public int accountid
	{
		get
		{
			return this._accountid;
		}
		set
		{
			if ((this._accountid != value))
			{
				if (this._Account.HasLoadedOrAssignedValue)
				{
					throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
				}
				this.SendPropertyChanging();
				this._accountid = value;
				this.SendPropertyChanged("accountid");
			}
		}
	}
	
	/// <summary>
	/// Nothing here ties start to finish, and a finish earlier than start is accepted. Both columns
	/// are NOT NULL, and default(DateTime) lies before the earliest value the SQL datetime type
	/// stores, so both must be set before insert.
	/// </summary>
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_start", DbType="DateTime NOT NULL")]
	[DataMember(Order=4)]
	public DateTime start
	{
		get
		{
			return this._start;
		}
		set
		{
			if ((this._start != value))
			{
				this.SendPropertyChanging();
				this._start = value;
				this.SendPropertyChanged("start");
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_finish", DbType="DateTime NOT NULL")]
	[DataMember(Order=5)]
	public DateTime finish
	{
		get
		{
			return this._finish;
		}
		set
		{
			if ((this._finish != value))
			{
				this.SendPropertyChanging();
				this._finish = value;
				this.SendPropertyChanged("finish");
			}
		}
	}
	
	/// <summary>
	/// The setter does not check the length given in DbType. A longer string is only limited by the
	/// database column when the row is written.
	/// </summary>
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_reason", DbType="NVarChar(100)")]
	[DataMember(Order=6)]
	public string reason
	{
		get
		{
			return this._reason;
		}
		set
		{
			if ((this._reason != value))
			{
				this.SendPropertyChanging();
				this._reason = value;
				this.SendPropertyChanged("reason");
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_petName", DbType="NVarChar(50)")]
	[DataMember(Order=7)]
	public string petName
	{
		get
		{
			return this._petName;
		}
		set
		{
			if ((this._petName != value))
			{
				this.SendPropertyChanging();
				this._petName = value;
				this.SendPropertyChanged("petName");
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_petType", DbType="NVarChar(50)")]
	[DataMember(Order=8)]
	public string petType
	{
		get
		{
			return this._petType;
		}
		set
		{
			if ((this._petType != value))
			{
				this.SendPropertyChanging();
				this._petType = value;
				this.SendPropertyChanged("petType");
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PetWeight", DbType="NVarChar(50)")]
	[DataMember(Order=9)]
	public string PetWeight
	{
		get
		{
			return this._PetWeight;
		}
		set
		{
			if ((this._PetWeight != value))
			{
				this.SendPropertyChanging();
				this._PetWeight = value;
				this.SendPropertyChanged("PetWeight");
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PetGender", DbType="NVarChar(50)")]
	[DataMember(Order=10)]
	public string PetGender
	{
		get
		{
			return this._PetGender;
		}
		set
		{
			if ((this._PetGender != value))
			{
				this.SendPropertyChanging();
				this._PetGender = value;
				this.SendPropertyChanged("PetGender");
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Breed", DbType="NVarChar(50)")]
	[DataMember(Order=11)]
	public string Breed
	{
		get
		{
			return this._Breed;
		}
		set
		{
			if ((this._Breed != value))
			{
				this.SendPropertyChanging();
				this._Breed = value;
				this.SendPropertyChanged("Breed");
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PetTemperament", DbType="NVarChar(100)")]
	[DataMember(Order=12)]
	public string PetTemperament
	{
		get
		{
			return this._PetTemperament;
		}
		set
		{
			if ((this._PetTemperament != value))
			{
				this.SendPropertyChanging();
				this._PetTemperament = value;
				this.SendPropertyChanged("PetTemperament");
			}
		}
	}
	
	/// <summary>
	/// The lifted != treats two nulls as equal. Setting null over null raises no events, while
	/// changing from null to a date, or back, does.
	/// </summary>
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PetDoB", DbType="DateTime")]
	[DataMember(Order=13)]
	public System.Nullable<System.DateTime> PetDoB
	{
		get
		{
			return this._PetDoB;
		}
		set
		{
			if ((this._PetDoB != value))
			{
				this.SendPropertyChanging();
				this._PetDoB = value;
				this.SendPropertyChanged("PetDoB");
			}
		}
	}
	
	/// <summary>
	/// NVarChar(MAX) puts no practical length limit on this column, unlike the other text fields.
	/// </summary>
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_specialInstruction", DbType="NVarChar(MAX)")]
	[DataMember(Order=14)]
	public string specialInstruction
	{
		get
		{
			return this._specialInstruction;
		}
		set
		{
			if ((this._specialInstruction != value))
			{
				this.SendPropertyChanging();
				this._specialInstruction = value;
				this.SendPropertyChanged("specialInstruction");
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_newclient", DbType="Bit")]
	[DataMember(Order=15)]
	public System.Nullable<bool> newclient
	{
		get
		{
			return this._newclient;
		}
		set
		{
			if ((this._newclient != value))
			{
				this.SendPropertyChanging();
				this._newclient = value;
				this.SendPropertyChanged("newclient");
			}
		}
	}
	
	/// <summary>
	/// active has three states. Since null != false under lifted comparison, moving from null to
	/// false counts as a change and raises both events.
	/// </summary>
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_active", DbType="Bit")]
	[DataMember(Order=16)]
	public System.Nullable<bool> active
	{
		get
		{
			return this._active;
		}
		set
		{
			if ((this._active != value))
			{
				this.SendPropertyChanging();
				this._active = value;
				this.SendPropertyChanged("active");
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Appointment_AppReason", Storage="_AppReasons", ThisKey="id", OtherKey="appid")]
	[DataMember(Order=17, EmitDefaultValue=false)]
	public EntitySet<AppReason> AppReasons
	{
		get
		{
			// While serializing, a set that was never loaded or assigned returns null instead of
			// itself. With EmitDefaultValue=false the member is then left out, and the set is
			// never enumerated, which could start a deferred load.
			if (this.serializing && !this._AppReasons.HasLoadedOrAssignedValues)
			{
				return null;
			}
			return this._AppReasons;
		}
		set
		{
			// Assign replaces the contents of the existing set rather than swapping in the given
			// object, so the callbacks wired in Initialize stay attached.
			this._AppReasons.Assign(value);
		}
	}
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Appointment_BookedAppointment", Storage="_BookedAppointments", ThisKey="id", OtherKey="AppointmentId")]
	[DataMember(Order=18, EmitDefaultValue=false)]
	public EntitySet<BookedAppointment> BookedAppointments
	{
		get
		{
			if (this.serializing && !this._BookedAppointments.HasLoadedOrAssignedValues)
			{
				return null;
			}
			return this._BookedAppointments;
		}
		set
		{
			this._BookedAppointments.Assign(value);
		}
	}
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Professional_Appointment", Storage="_Professional", ThisKey="professionalid", OtherKey="id", IsForeignKey=true)]
	public Professional Professional
	{
		get
		{
			return this._Professional.Entity;
		}
		set
		{
			// A new professional first detaches this row from the old professional's Appointments,
			// then adds it to the new one's and copies the new id.
			Professional previousValue = this._Professional.Entity;
			if (((previousValue != value) 
						|| (this._Professional.HasLoadedOrAssignedValue == false)))
			{
				this.SendPropertyChanging();
				if ((previousValue != null))
				{
					this._Professional.Entity = null;
					previousValue.Appointments.Remove(this);
				}
				this._Professional.Entity = value;
				if ((value != null))
				{
					value.Appointments.Add(this);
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
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Account_Appointment", Storage="_Account", ThisKey="accountid", OtherKey="id", IsForeignKey=true)]
	public Account Account
	{
		get
		{
			return this._Account.Entity;
		}
		set
		{
			Account previousValue = this._Account.Entity;
			if (((previousValue != value) 
						|| (this._Account.HasLoadedOrAssignedValue == false)))
			{
				this.SendPropertyChanging();
				if ((previousValue != null))
				{
					this._Account.Entity = null;
					previousValue.Appointments.Remove(this);
				}
				this._Account.Entity = value;
				if ((value != null))
				{
					value.Appointments.Add(this);
					this._accountid = value.id;
				}
				else
				{
					// With no account, accountid falls back to 0 rather than keeping the old id.
					this._accountid = default(int);
				}
				this.SendPropertyChanged("Account");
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
	
	private void attach_AppReasons(AppReason entity)
	{
		this.SendPropertyChanging();
		entity.Appointment = this;
	}
	
	private void detach_AppReasons(AppReason entity)
	{
		this.SendPropertyChanging();
		entity.Appointment = null;
	}
	
	/// <summary>
	/// Reached when BookedAppointment.Appointment adds itself to this set. By then its reference
	/// already holds this appointment, so the assignment here finds no change and returns, which
	/// stops the two setters from calling each other endlessly.
	/// </summary>
	private void attach_BookedAppointments(BookedAppointment entity)
	{
		this.SendPropertyChanging();
		entity.Appointment = this;
	}
	
	/// <summary>
	/// When an item is removed straight from this set, its Appointment becomes null, which also
	/// sets its AppointmentId to 0.
	/// </summary>
	private void detach_BookedAppointments(BookedAppointment entity)
	{
		this.SendPropertyChanging();
		entity.Appointment = null;
	}
	
	/// <summary>
	/// Builds the two sets with their callbacks and resets both references to the unloaded state.
	/// It is the single setup used by the constructor and by OnDeserializing.
	/// </summary>
	private void Initialize()
	{
		this._AppReasons = new EntitySet<AppReason>(new Action<AppReason>(this.attach_AppReasons), new Action<AppReason>(this.detach_AppReasons));
		this._BookedAppointments = new EntitySet<BookedAppointment>(new Action<BookedAppointment>(this.attach_BookedAppointments), new Action<BookedAppointment>(this.detach_BookedAppointments));
		this._Professional = default(EntityRef<Professional>);
		this._Account = default(EntityRef<Account>);
	}
	
	[OnDeserializing()]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public void OnDeserializing(StreamingContext context)
	{
		// DataContractSerializer creates the object without running the constructor. Without this
		// call the sets would be null, and the AppReasons and BookedAppointments setters would
		// fail on Assign.
		this.Initialize();
	}
	
	[OnSerializing()]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public void OnSerializing(StreamingContext context)
	{
		this.serializing = true;
	}
	
	[OnSerialized()]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public void OnSerialized(StreamingContext context)
	{
		// Clearing the flag after writing lets the getters return the live sets again for normal
		// use.
		this.serializing = false;
	}
}
