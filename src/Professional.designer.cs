#pragma warning disable 1591

using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;
using System;
using System.Runtime.Serialization;


[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Professionals")]
[global::System.Runtime.Serialization.DataContractAttribute()]
public class Professional : INotifyPropertyChanging, INotifyPropertyChanged
{
	private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	
	private int _id;
	
	private string _firstname;
	
	private string _lastname;
	
	private string _phone;
	
	private string _email;
	
	private string _calendarurl;
	
	private System.Data.Linq.Binary _image;
	
	private System.Nullable<int> _accountid;
	
	private System.Nullable<bool> _notifyphone;
	
	private System.Nullable<bool> _notifysms;
	
	private System.Nullable<bool> _notifyemail;
	
	private EntitySet<AvailableTime> _AvailableTimes;
	
	private EntitySet<ProfessionalPractice> _ProfessionalPractices;
	
	private EntitySet<ProfessionalReason> _ProfessionalReasons;
	
	private EntitySet<ReasonDuration> _ReasonDurations;
	
	private EntitySet<ProfessionalField> _ProfessionalFields;
	
	private EntitySet<ProfessionalCover> _ProfessionalCovers;
	
	private EntitySet<ProfessionalImage> _ProfessionalImages;
	
	private EntitySet<HappyCustomersImage> _HappyCustomersImages;
	
	private EntitySet<Appointment> _Appointments;
	
	private EntitySet<ProfessionalsClient> _ProfessionalsClients;
	
	private EntityRef<Account> _Account;

	private bool serializing;
	
	public Professional()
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
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_firstname", DbType="NVarChar(50)")]
	[DataMember(Order=2)]
	public string firstname
	{
		get
		{
			return this._firstname;
		}
		set
		{
			if ((this._firstname != value))
			{
				this.SendPropertyChanging();
				this._firstname = value;
				this.SendPropertyChanged("firstname");
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_lastname", DbType="NVarChar(50)")]
	[DataMember(Order=3)]
	public string lastname
	{
		get
		{
			return this._lastname;
		}
		set
		{
			if ((this._lastname != value))
			{
				this.SendPropertyChanging();
				this._lastname = value;
				this.SendPropertyChanged("lastname");
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_phone", DbType="NVarChar(50)")]
	[DataMember(Order=4)]
	public string phone
	{
		get
		{
			return this._phone;
		}
		set
		{
			if ((this._phone != value))
			{
				this.SendPropertyChanging();
				this._phone = value;
				this.SendPropertyChanged("phone");
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_email", DbType="NVarChar(50)")]
	[DataMember(Order=5)]
	public string email
	{
		get
		{
			return this._email;
		}
		set
		{
			if ((this._email != value))
			{
				this.SendPropertyChanging();
				this._email = value;
				this.SendPropertyChanged("email");
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_calendarurl", DbType="NVarChar(2000)")]
	[DataMember(Order=6)]
	public string calendarurl
	{
		get
		{
			return this._calendarurl;
		}
		set
		{
			if ((this._calendarurl != value))
			{
				this.SendPropertyChanging();
				this._calendarurl = value;
				this.SendPropertyChanged("calendarurl");
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_image", DbType="Image", UpdateCheck=UpdateCheck.Never)]
	[DataMember(Order=7)]
	public System.Data.Linq.Binary image
	{
		get
		{
			return this._image;
		}
		set
		{
			if ((this._image != value))
			{
				this.SendPropertyChanging();
				this._image = value;
				this.SendPropertyChanged("image");
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_accountid", DbType="Int")]
	[DataMember(Order=8)]
	public System.Nullable<int> accountid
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
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_notifyphone", DbType="Bit")]
	[DataMember(Order=9)]
	public System.Nullable<bool> notifyphone
	{
		get
		{
			return this._notifyphone;
		}
		set
		{
			if ((this._notifyphone != value))
			{
				this.SendPropertyChanging();
				this._notifyphone = value;
				this.SendPropertyChanged("notifyphone");
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_notifysms", DbType="Bit")]
	[DataMember(Order=10)]
	public System.Nullable<bool> notifysms
	{
		get
		{
			return this._notifysms;
		}
		set
		{
			if ((this._notifysms != value))
			{
				this.SendPropertyChanging();
				this._notifysms = value;
				this.SendPropertyChanged("notifysms");
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_notifyemail", DbType="Bit")]
	[DataMember(Order=11)]
	public System.Nullable<bool> notifyemail
	{
		get
		{
			return this._notifyemail;
		}
		set
		{
			if ((this._notifyemail != value))
			{
				this.SendPropertyChanging();
				this._notifyemail = value;
				this.SendPropertyChanged("notifyemail");
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Professional_AvailableTime", Storage="_AvailableTimes", ThisKey="id", OtherKey="professionalid")]
	[DataMember(Order=12, EmitDefaultValue=false)]
	public EntitySet<AvailableTime> AvailableTimes
	{
		get
		{
			if (serializing && !_AvailableTimes.HasLoadedOrAssignedValues)
			{
				return null;
			}
			return this._AvailableTimes;
		}
		set
		{
			this._AvailableTimes.Assign(value);
		}
	}
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Professional_ProfessionalPractice", Storage="_ProfessionalPractices", ThisKey="id", OtherKey="professionalid")]
	[DataMember(Order=13, EmitDefaultValue=false)]
	public EntitySet<ProfessionalPractice> ProfessionalPractices
	{
		get
		{
			if (serializing && !_ProfessionalPractices.HasLoadedOrAssignedValues)
			{
				return null;
			}
			return this._ProfessionalPractices;
		}
		set
		{
			this._ProfessionalPractices.Assign(value);
		}
	}
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Professional_ProfessionalReason", Storage="_ProfessionalReasons", ThisKey="id", OtherKey="professionalid")]
	[DataMember(Order=14, EmitDefaultValue=false)]
	public EntitySet<ProfessionalReason> ProfessionalReasons
	{
		get
		{
			if (serializing && !_ProfessionalReasons.HasLoadedOrAssignedValues)
			{
				return null;
			}
			return this._ProfessionalReasons;
		}
		set
		{
			this._ProfessionalReasons.Assign(value);
		}
	}
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Professional_ReasonDuration", Storage="_ReasonDurations", ThisKey="id", OtherKey="professionalid")]
	[DataMember(Order=15, EmitDefaultValue=false)]
	public EntitySet<ReasonDuration> ReasonDurations
	{
		get
		{
			if (serializing && !_ReasonDurations.HasLoadedOrAssignedValues)
			{
				return null;
			}
			return this._ReasonDurations;
		}
		set
		{
			this._ReasonDurations.Assign(value);
		}
	}
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Professional_ProfessionalField", Storage="_ProfessionalFields", ThisKey="id", OtherKey="professionalid")]
	[DataMember(Order=16, EmitDefaultValue=false)]
	public EntitySet<ProfessionalField> ProfessionalFields
	{
		get
		{
			if (serializing && !_ProfessionalFields.HasLoadedOrAssignedValues)
			{
				return null;
			}
			return this._ProfessionalFields;
		}
		set
		{
			this._ProfessionalFields.Assign(value);
		}
	}
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Professional_ProfessionalCover", Storage="_ProfessionalCovers", ThisKey="id", OtherKey="professionalid")]
	[DataMember(Order=17, EmitDefaultValue=false)]
	public EntitySet<ProfessionalCover> ProfessionalCovers
	{
		get
		{
			if (serializing && !_ProfessionalCovers.HasLoadedOrAssignedValues)
			{
				return null;
			}
			return this._ProfessionalCovers;
		}
		set
		{
			this._ProfessionalCovers.Assign(value);
		}
	}
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Professional_ProfessionalImage", Storage="_ProfessionalImages", ThisKey="id", OtherKey="professionalid")]
	[DataMember(Order=18, EmitDefaultValue=false)]
	public EntitySet<ProfessionalImage> ProfessionalImages
	{
		get
		{
			if (serializing && !_ProfessionalImages.HasLoadedOrAssignedValues)
			{
				return null;
			}
			return this._ProfessionalImages;
		}
		set
		{
			this._ProfessionalImages.Assign(value);
		}
	}
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Professional_HappyCustomersImage", Storage="_HappyCustomersImages", ThisKey="id", OtherKey="professionalid")]
	[DataMember(Order=19, EmitDefaultValue=false)]
	public EntitySet<HappyCustomersImage> HappyCustomersImages
	{
		get
		{
			if (serializing && !_HappyCustomersImages.HasLoadedOrAssignedValues)
			{
				return null;
			}
			return this._HappyCustomersImages;
		}
		set
		{
			this._HappyCustomersImages.Assign(value);
		}
	}
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Professional_Appointment", Storage="_Appointments", ThisKey="id", OtherKey="professionalid")]
	[DataMember(Order=20, EmitDefaultValue=false)]
	public EntitySet<Appointment> Appointments
	{
		get
		{
			if (serializing && !_Appointments.HasLoadedOrAssignedValues)
			{
				return null;
			}
			return this._Appointments;
		}
		set
		{
			this._Appointments.Assign(value);
		}
	}
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Professional_ProfessionalsClient", Storage="_ProfessionalsClients", ThisKey="id", OtherKey="professionalid")]
	[DataMember(Order=21, EmitDefaultValue=false)]
	public EntitySet<ProfessionalsClient> ProfessionalsClients
	{
		get
		{
			if (serializing && !_ProfessionalsClients.HasLoadedOrAssignedValues)
			{
				return null;
			}
			return this._ProfessionalsClients;
		}
		set
		{
			this._ProfessionalsClients.Assign(value);
		}
	}
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Account_Professional", Storage="_Account", ThisKey="accountid", OtherKey="id", IsForeignKey=true)]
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
					previousValue.Professionals.Remove(this);
				}
				this._Account.Entity = value;
				if ((value != null))
				{
					value.Professionals.Add(this);
					this._accountid = value.id;
				}
				else
				{
					this._accountid = default(Nullable<int>);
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
	
	private void attach_AvailableTimes(AvailableTime entity)
	{
		this.SendPropertyChanging();
		entity.Professional = this;
	}
	
	private void detach_AvailableTimes(AvailableTime entity)
	{
		this.SendPropertyChanging();
		entity.Professional = null;
	}
	
	private void attach_ProfessionalPractices(ProfessionalPractice entity)
	{
		this.SendPropertyChanging();
		entity.Professional = this;
	}
	
	private void detach_ProfessionalPractices(ProfessionalPractice entity)
	{
		this.SendPropertyChanging();
		entity.Professional = null;
	}
	
	private void attach_ProfessionalReasons(ProfessionalReason entity)
	{
		this.SendPropertyChanging();
		entity.Professional = this;
	}
	
	private void detach_ProfessionalReasons(ProfessionalReason entity)
	{
		this.SendPropertyChanging();
		entity.Professional = null;
	}
	
	private void attach_ReasonDurations(ReasonDuration entity)
	{
		this.SendPropertyChanging();
		entity.Professional = this;
	}
	
	private void detach_ReasonDurations(ReasonDuration entity)
	{
		this.SendPropertyChanging();
		entity.Professional = null;
	}
	
	private void attach_ProfessionalFields(ProfessionalField entity)
	{
		this.SendPropertyChanging();
		entity.Professional = this;
	}
	
	private void detach_ProfessionalFields(ProfessionalField entity)
	{
		this.SendPropertyChanging();
		entity.Professional = null;
	}
	
	private void attach_ProfessionalCovers(ProfessionalCover entity)
	{
		this.SendPropertyChanging();
		entity.Professional = this;
	}
	
	private void detach_ProfessionalCovers(ProfessionalCover entity)
	{
		this.SendPropertyChanging();
		entity.Professional = null;
	}
	
	private void attach_ProfessionalImages(ProfessionalImage entity)
	{
		this.SendPropertyChanging();
		entity.Professional = this;
	}
	
	private void detach_ProfessionalImages(ProfessionalImage entity)
	{
		this.SendPropertyChanging();
		entity.Professional = null;
	}
	
	private void attach_HappyCustomersImages(HappyCustomersImage entity)
	{
		this.SendPropertyChanging();
		entity.Professional = this;
	}
	
	private void detach_HappyCustomersImages(HappyCustomersImage entity)
	{
		this.SendPropertyChanging();
		entity.Professional = null;
	}
	
	private void attach_Appointments(Appointment entity)
	{
		this.SendPropertyChanging();
		entity.Professional = this;
	}
	
	private void detach_Appointments(Appointment entity)
	{
		this.SendPropertyChanging();
		entity.Professional = null;
	}
	
	private void attach_ProfessionalsClients(ProfessionalsClient entity)
	{
		this.SendPropertyChanging();
		entity.Professional = this;
	}
	
	private void detach_ProfessionalsClients(ProfessionalsClient entity)
	{
		this.SendPropertyChanging();
		entity.Professional = null;
	}
	
	private void Initialize()
	{
		this._AvailableTimes = new EntitySet<AvailableTime>(new Action<AvailableTime>(this.attach_AvailableTimes), new Action<AvailableTime>(this.detach_AvailableTimes));
		this._ProfessionalPractices = new EntitySet<ProfessionalPractice>(new Action<ProfessionalPractice>(this.attach_ProfessionalPractices), new Action<ProfessionalPractice>(this.detach_ProfessionalPractices));
		this._ProfessionalReasons = new EntitySet<ProfessionalReason>(new Action<ProfessionalReason>(this.attach_ProfessionalReasons), new Action<ProfessionalReason>(this.detach_ProfessionalReasons));
		this._ReasonDurations = new EntitySet<ReasonDuration>(new Action<ReasonDuration>(this.attach_ReasonDurations), new Action<ReasonDuration>(this.detach_ReasonDurations));
		this._ProfessionalFields = new EntitySet<ProfessionalField>(new Action<ProfessionalField>(this.attach_ProfessionalFields), new Action<ProfessionalField>(this.detach_ProfessionalFields));
		this._ProfessionalCovers = new EntitySet<ProfessionalCover>(new Action<ProfessionalCover>(this.attach_ProfessionalCovers), new Action<ProfessionalCover>(this.detach_ProfessionalCovers));
		this._ProfessionalImages = new EntitySet<ProfessionalImage>(new Action<ProfessionalImage>(this.attach_ProfessionalImages), new Action<ProfessionalImage>(this.detach_ProfessionalImages));
		this._HappyCustomersImages = new EntitySet<HappyCustomersImage>(new Action<HappyCustomersImage>(this.attach_HappyCustomersImages), new Action<HappyCustomersImage>(this.detach_HappyCustomersImages));
		this._Appointments = new EntitySet<Appointment>(new Action<Appointment>(this.attach_Appointments), new Action<Appointment>(this.detach_Appointments));
		this._ProfessionalsClients = new EntitySet<ProfessionalsClient>(new Action<ProfessionalsClient>(this.attach_ProfessionalsClients), new Action<ProfessionalsClient>(this.detach_ProfessionalsClients));
		this._Account = default(EntityRef<Account>);
	}

	[OnDeserializing()]
	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
	public void OnDeserializing(StreamingContext context)
	{
		Initialize();
	}
	
	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
	[OnSerializing()]
	public void OnSerializing(StreamingContext context)
	{
		serializing = true;
	}
	
	[OnSerialized()]
	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
	public void OnSerialized(StreamingContext context)
	{
		serializing = false;
	}
}
#pragma warning restore 1591
