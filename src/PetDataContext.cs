/*
 * Maps the PetAppointments_New database for LINQ to SQL: PetDataContext hands out one table per
 * entity class, and each entity class mirrors a table's columns and its links to other rows.
 * Entities report edits through PropertyChanging and PropertyChanged so the context can track
 * them, and their setters keep foreign-key ids in step with the navigation properties on both
 * sides of a link. A parent's child collections are EntitySets whose attach and detach callbacks
 * set the child's back reference, so adding to a parent's set and setting the child's parent
 * property end in the same state. Initialize must run both in constructors and before
 * deserialization so these sets exist.
 */
#pragma warning disable 1591

	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System.Runtime.Serialization;
	using System;

	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="PetAppointments_New")]
	public class PetDataContext : System.Data.Linq.DataContext
	{
		
		/// <summary>
		/// Built once from the mapping attributes on these classes and passed to the base by every
		/// constructor that does not receive a mapping source of its own.
		/// </summary>
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
		
		/// <summary>
		/// Reads the connection string named PetAppointmentsConnectionString from configuration; if
		/// there is no such entry the indexer yields null and this constructor throws
		/// NullReferenceException before any connection is made.
		/// </summary>
		public PetDataContext() : 
				base(global::System.Configuration.ConfigurationManager.ConnectionStrings["PetAppointmentsConnectionString"].ConnectionString, mappingSource)
		{
		}
		
		/// <summary>
		/// These two take a connection string or a connection object from the caller but still use
		/// the shared attribute mapping.
		/// </summary>
		public PetDataContext(string connection) : 
				base(connection, mappingSource)
		{
		}
		
		public PetDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
		}
		
		/// <summary>
		/// Lets a caller supply a different mapping source, such as an XML mapping, in place of the
		/// attributes on the entity classes.
		/// </summary>
		public PetDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		
		public PetDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		
		/// <summary>
		/// Every table property calls GetTable on each access and stores nothing here; the returned
		/// table is tied to this context, so queries run on its connection and InsertOnSubmit or
		/// DeleteOnSubmit changes are written only by this context's SubmitChanges.
		/// </summary>
		public System.Data.Linq.Table<VisitReason> VisitReasons
		{
			get
			{
				return this.GetTable<VisitReason>();
			}
		}
		
		public System.Data.Linq.Table<AppReason> AppReasons
		{
			get
			{
				return this.GetTable<AppReason>();
			}
		}
		
		public System.Data.Linq.Table<AreasPractice> AreasPractices
		{
			get
			{
				return this.GetTable<AreasPractice>();
			}
		}
		
		public System.Data.Linq.Table<AvailableTime> AvailableTimes
		{
			get
			{
				return this.GetTable<AvailableTime>();
			}
		}
		
		public System.Data.Linq.Table<ProfessionalPractice> ProfessionalPractices
		{
			get
			{
				return this.GetTable<ProfessionalPractice>();
			}
		}
		
		public System.Data.Linq.Table<ProfessionalReason> ProfessionalReasons
		{
			get
			{
				return this.GetTable<ProfessionalReason>();
			}
		}
		
		public System.Data.Linq.Table<TypeField> TypeFields
		{
			get
			{
				return this.GetTable<TypeField>();
			}
		}
		
		public System.Data.Linq.Table<AccountType> AccountTypes
		{
			get
			{
				return this.GetTable<AccountType>();
			}
		}
		
		/// <summary>
		/// Type here is the mapped entity class that owns the VisitReasons and AreasPractices
		/// collections used below, not System.Type.
		/// </summary>
		public System.Data.Linq.Table<Type> Types
		{
			get
			{
				return this.GetTable<Type>();
			}
		}
		
		public System.Data.Linq.Table<ReasonDuration> ReasonDurations
		{
			get
			{
				return this.GetTable<ReasonDuration>();
			}
		}
		
		public System.Data.Linq.Table<Professional> Professionals
		{
			get
			{
				return this.GetTable<Professional>();
			}
		}
		
		public System.Data.Linq.Table<Account> Accounts
		{
			get
			{
				return this.GetTable<Account>();
			}
		}
		
		public System.Data.Linq.Table<ProfessionalField> ProfessionalFields
		{
			get
			{
				return this.GetTable<ProfessionalField>();
			}
		}
		
		public System.Data.Linq.Table<FacebookUser> FacebookUsers
		{
			get
			{
				return this.GetTable<FacebookUser>();
			}
		}
		
		public System.Data.Linq.Table<aspnet_Membership> aspnet_Memberships
		{
			get
			{
				return this.GetTable<aspnet_Membership>();
			}
		}
		
		public System.Data.Linq.Table<Users> Users
		{
			get
			{
				return this.GetTable<Users>();
			}
		}
		
		public System.Data.Linq.Table<ProfessionalReview> ProfessionalReviews
		{
			get
			{
				return this.GetTable<ProfessionalReview>();
			}
		}
		
		public System.Data.Linq.Table<ProfessionalReviewsResponse> ProfessionalReviewsResponses
		{
			get
			{
				return this.GetTable<ProfessionalReviewsResponse>();
			}
		}
		
		public System.Data.Linq.Table<ProfessionalCover> ProfessionalCovers
		{
			get
			{
				return this.GetTable<ProfessionalCover>();
			}
		}
		
		public System.Data.Linq.Table<PracticeImage> PracticeImages
		{
			get
			{
				return this.GetTable<PracticeImage>();
			}
		}
		
		public System.Data.Linq.Table<ProfessionalImage> ProfessionalImages
		{
			get
			{
				return this.GetTable<ProfessionalImage>();
			}
		}
		
		public System.Data.Linq.Table<HappyCustomersImage> HappyCustomersImages
		{
			get
			{
				return this.GetTable<HappyCustomersImage>();
			}
		}
		
		public System.Data.Linq.Table<Pet> Pets
		{
			get
			{
				return this.GetTable<Pet>();
			}
		}
		
		public System.Data.Linq.Table<PetType> PetTypes
		{
			get
			{
				return this.GetTable<PetType>();
			}
		}
		
		public System.Data.Linq.Table<PetPhoto> PetPhotos
		{
			get
			{
				return this.GetTable<PetPhoto>();
			}
		}
		
		public System.Data.Linq.Table<PetRecord> PetRecords
		{
			get
			{
				return this.GetTable<PetRecord>();
			}
		}
		
		public System.Data.Linq.Table<Breed> Breeds
		{
			get
			{
				return this.GetTable<Breed>();
			}
		}
		
		public System.Data.Linq.Table<Record> Records
		{
			get
			{
				return this.GetTable<Record>();
			}
		}
		
		public System.Data.Linq.Table<Photo> Photos
		{
			get
			{
				return this.GetTable<Photo>();
			}
		}
		
		public System.Data.Linq.Table<Appointment> Appointments
		{
			get
			{
				return this.GetTable<Appointment>();
			}
		}
		
		public System.Data.Linq.Table<BookedAppointment> BookedAppointments
		{
			get
			{
				return this.GetTable<BookedAppointment>();
			}
		}
		
		public System.Data.Linq.Table<ProfessionalsClient> ProfessionalsClients
		{
			get
			{
				return this.GetTable<ProfessionalsClient>();
			}
		}
	}
	
	/// <summary>
	/// A row of dbo.VisitReasons: each reason belongs to one Type through typeid and is the parent
	/// of AppReason, ProfessionalReason and ReasonDuration rows whose reasonid column equals its
	/// id.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.VisitReasons")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class VisitReason : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared by all instances because PropertyChanging is raised with no property name;
		/// listeners only learn that the object is about to change, which is enough for the context
		/// to copy the original values before the first edit.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _id;
		
		private int _typeid;
		
		private string _name;
		
		/// <summary>
		/// Child rows; the three sets are created in Initialize with callbacks that set each added
		/// or removed child's VisitReason back reference.
		/// </summary>
		private EntitySet<AppReason> _AppReasons;
		
		private EntitySet<ProfessionalReason> _ProfessionalReasons;
		
		private EntitySet<ReasonDuration> _ReasonDurations;
		
		/// <summary>
		/// Holds the parent Type; its default state means neither loaded nor assigned, which the
		/// typeid setter checks.
		/// </summary>
		private EntityRef<Type> _Type;
		
		/// <summary>
		/// True only between OnSerializing and OnSerialized; the child collection getters read it
		/// to tell a serialization pass from ordinary access.
		/// </summary>
		private bool serializing = false;

	/// <summary>
	/// The data-contract serializer creates the object without running its constructor, so without
	/// this call the EntitySets would stay null after deserialization.
	/// </summary>
	[OnDeserializing()]
	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
	public void OnDeserializing(global::System.Runtime.Serialization.StreamingContext context)
	{
		Initialize();
	}


	/// <summary>
	/// Set before the serializer reads any member, and cleared again in OnSerialized once it has
	/// finished.
	/// </summary>
	[OnSerializing()]
	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
	public void OnSerializing(global::System.Runtime.Serialization.StreamingContext context)
	{
		serializing = true;
	}


	[OnSerialized()]
	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
	public void OnSerialized(global::System.Runtime.Serialization.StreamingContext context)
	{
		serializing = false;
	}

		
		public VisitReason()
		{
			this.Initialize();
		}
		
		/// <summary>
		/// The database assigns this identity value: a new object holds 0 until SubmitChanges
		/// inserts it, after which AutoSync copies the generated value back into _id.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		public int id
		{
			get
			{
				return this._id;
			}
			set
			{
				// Events fire only on a real change, so assigning the current value again leaves
				// the object unmodified in the change tracker.
				if ((this._id != value))
				{
					this.SendPropertyChanging();
					this._id = value;
					this.SendPropertyChanged("id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_typeid", DbType="Int NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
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
					// Once Type is loaded or assigned, the id may only change through the Type
					// property, so the id and the referenced object cannot disagree; setting
					// typeid to 3 while Type holds a row with id 5 throws.
					if (this._Type.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._typeid = value;
					this.SendPropertyChanged("typeid");
				}
			}
		}
		
		/// <summary>
		/// The column is NOT NULL with at most 50 characters; the setter checks neither, so a null
		/// or longer value only fails when SubmitChanges writes the row.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_name", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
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
		
		/// <summary>
		/// Rows of dbo.AppReasons whose reasonid equals this id; with EmitDefaultValue false a null
		/// value is left out of the serialized form entirely.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="VisitReason_AppReason", Storage="_AppReasons", ThisKey="id", OtherKey="reasonid")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4, EmitDefaultValue=false)]
		public EntitySet<AppReason> AppReasons
		{
			get
			{
				// During serialization a set that was never loaded or assigned returns null
				// instead of itself, so the serializer omits it rather than enumerating it and
				// starting a deferred database load.
				if ((this.serializing 
							&& (this._AppReasons.HasLoadedOrAssignedValues == false)))
				{
					return null;
				}
				return this._AppReasons;
			}
			set
			{
				// Assign replaces the set's contents with the given items, and the attach and
				// detach callbacks then update each affected child's VisitReason.
				this._AppReasons.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="VisitReason_ProfessionalReason", Storage="_ProfessionalReasons", ThisKey="id", OtherKey="reasonid")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5, EmitDefaultValue=false)]
		public EntitySet<ProfessionalReason> ProfessionalReasons
		{
			get
			{
				if ((this.serializing 
							&& (this._ProfessionalReasons.HasLoadedOrAssignedValues == false)))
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="VisitReason_ReasonDuration", Storage="_ReasonDurations", ThisKey="id", OtherKey="reasonid")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6, EmitDefaultValue=false)]
		public EntitySet<ReasonDuration> ReasonDurations
		{
			get
			{
				if ((this.serializing 
							&& (this._ReasonDurations.HasLoadedOrAssignedValues == false)))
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
		
		/// <summary>
		/// Carries no DataMember attribute, so the parent Type is never serialized with this object
		/// and the child-to-parent direction stays out of the serialized graph.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Type_VisitReason", Storage="_Type", ThisKey="typeid", OtherKey="id", IsForeignKey=true)]
		public Type Type
		{
			get
			{
				return this._Type.Entity;
			}
			set
			{
				Type previousValue = this._Type.Entity;
				// The second test lets the first assignment through even when it matches the
				// current value, such as null over an unloaded reference, so the reference still
				// becomes marked as assigned.
				if (((previousValue != value) 
							|| (this._Type.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing the reference before Remove, and setting it before Add, means a
						// nested set of this property made from the collection finds the reference
						// already matching and stops at the test above.
						this._Type.Entity = null;
						previousValue.VisitReasons.Remove(this);
					}
					this._Type.Entity = value;
					if ((value != null))
					{
						value.VisitReasons.Add(this);
						// Copies the parent's id at assignment time: a Type with id 5 makes typeid
						// 5, and assigning null resets typeid to 0.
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
		
		/// <summary>
		/// Raised before every change so the change tracker can take its snapshot; with no
		/// subscribers nothing happens.
		/// </summary>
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
		/// Called when a child is added to _AppReasons; setting the child's VisitReason also copies
		/// this id into the child's reasonid.
		/// </summary>
		private void attach_AppReasons(AppReason entity)
		{
			this.SendPropertyChanging();
			entity.VisitReason = this;
		}
		
		/// <summary>
		/// Called when a child is removed; clearing the child's VisitReason resets its reasonid to
		/// 0.
		/// </summary>
		private void detach_AppReasons(AppReason entity)
		{
			this.SendPropertyChanging();
			entity.VisitReason = null;
		}
		
		private void attach_ProfessionalReasons(ProfessionalReason entity)
		{
			this.SendPropertyChanging();
			entity.VisitReason = this;
		}
		
		private void detach_ProfessionalReasons(ProfessionalReason entity)
		{
			this.SendPropertyChanging();
			entity.VisitReason = null;
		}
		
		private void attach_ReasonDurations(ReasonDuration entity)
		{
			this.SendPropertyChanging();
			entity.VisitReason = this;
		}
		
		private void detach_ReasonDurations(ReasonDuration entity)
		{
			this.SendPropertyChanging();
			entity.VisitReason = null;
		}
		
		/// <summary>
		/// Runs from the constructor and from OnDeserializing so every instance, however it is
		/// created, has live EntitySets with callbacks bound to itself and an unloaded Type
		/// reference.
		/// </summary>
		private void Initialize()
		{
			this._AppReasons = new EntitySet<AppReason>(new Action<AppReason>(this.attach_AppReasons), new Action<AppReason>(this.detach_AppReasons));
			this._ProfessionalReasons = new EntitySet<ProfessionalReason>(new Action<ProfessionalReason>(this.attach_ProfessionalReasons), new Action<ProfessionalReason>(this.detach_ProfessionalReasons));
			this._ReasonDurations = new EntitySet<ReasonDuration>(new Action<ReasonDuration>(this.attach_ReasonDurations), new Action<ReasonDuration>(this.detach_ReasonDurations));
			this._Type = default(EntityRef<Type>);
		}
	}
	
	/// <summary>
	/// A row of dbo.AppReasons linking one Appointment to one VisitReason; appid and reasonid
	/// together form the primary key, so a given pair can be stored only once.
	/// </summary>
	[global::System.Runtime.Serialization.DataContractAttribute()]
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.AppReasons")]
	public class AppReason : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _appid;
		
		private int _reasonid;
		
		private EntityRef<VisitReason> _VisitReason;
		
		private EntityRef<Appointment> _Appointment;

	/// <summary>
	/// Has no serializing flag because it has no child collections; before deserialization it only
	/// needs its two references reset.
	/// </summary>
	[OnDeserializing()]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public void OnDeserializing(global::System.Runtime.Serialization.StreamingContext context)
	{
		Initialize();
	}

		
		public AppReason()
		{
			this.Initialize();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_appid", DbType="Int NOT NULL", IsPrimaryKey=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		public int appid
		{
			get
			{
				return this._appid;
			}
			set
			{
				if ((this._appid != value))
				{
					// Changing appid is refused while an Appointment is loaded or assigned; the
					// link must then change through the Appointment property, which writes _appid
					// directly.
					if (this._Appointment.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._appid = value;
					this.SendPropertyChanged("appid");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_reasonid", DbType="Int NOT NULL", IsPrimaryKey=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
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
					this.SendPropertyChanging();
					this._reasonid = value;
					this.SendPropertyChanged("reasonid");
				}
			}
		}
		
		/// <summary>
		/// Not serialized; after an assignment, reasonid holds the new VisitReason's id, for
		/// example 7 for a reason whose id is 7.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="VisitReason_AppReason", Storage="_VisitReason", ThisKey="reasonid", OtherKey="id", IsForeignKey=true)]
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
						// Remove here and Add below run the VisitReason's detach and attach
						// callbacks, which set this property again; because the reference is
						// already updated, that nested call passes the equality test and does
						// nothing.
						previousValue.AppReasons.Remove(this);
					}
					this._VisitReason.Entity = value;
					if ((value != null))
					{
						value.AppReasons.Add(this);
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
		
		/// <summary>
		/// The same pattern for the Appointment side: assigning an Appointment whose id is 12 sets
		/// appid to 12, and assigning null sets it to 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Appointment_AppReason", Storage="_Appointment", ThisKey="appid", OtherKey="id", IsForeignKey=true)]
		public Appointment Appointment
		{
			get
			{
				return this._Appointment.Entity;
			}
			set
			{
				Appointment previousValue = this._Appointment.Entity;
				if (((previousValue != value) 
							|| (this._Appointment.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Appointment.Entity = null;
						previousValue.AppReasons.Remove(this);
					}
					this._Appointment.Entity = value;
					if ((value != null))
					{
						value.AppReasons.Add(this);
						this._appid = value.id;
					}
					else
					{
						this._appid = default(int);
					}
					this.SendPropertyChanged("Appointment");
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

	/// <summary>
	/// Leaves both references unloaded, so appid and reasonid can be set directly until a related
	/// object is assigned or loaded.
	/// </summary>
	private void Initialize()
	{
		this._VisitReason = default(EntityRef<VisitReason>);
		this._Appointment = default(EntityRef<Appointment>);
	}

	}
	
	/// <summary>
	/// A row of dbo.AreasPractice: a named area under one Type, and the parent of
	/// ProfessionalPractice rows whose practiceid equals its id.
	/// </summary>
	[global::System.Runtime.Serialization.DataContractAttribute()]
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.AreasPractice")]
	public class AreasPractice : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _id;
		
		private int _typeid;
		
		private string _name;
		
		private EntitySet<ProfessionalPractice> _ProfessionalPractices;
		
		private EntityRef<Type> _Type;
		
		private bool serializing = false;

	[OnDeserializing()]
	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
	public void OnDeserializing(global::System.Runtime.Serialization.StreamingContext context)
	{
		Initialize();
	}


	[OnSerializing()]
	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
	public void OnSerializing(global::System.Runtime.Serialization.StreamingContext context)
	{
		serializing = true;
	}


	[OnSerialized()]
	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
	public void OnSerialized(global::System.Runtime.Serialization.StreamingContext context)
	{
		serializing = false;
	}

		public AreasPractice()
		{
			Initialize();
		}
		
		/// <summary>
		/// Identity key filled in by the database on insert, exactly as for VisitReason.id.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_typeid", DbType="Int NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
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
					// The same guard as VisitReason.typeid: once Type is loaded or assigned, the
					// link has to change through the Type property.
					if (this._Type.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._typeid = value;
					this.SendPropertyChanged("typeid");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_name", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AreasPractice_ProfessionalPractice", Storage="_ProfessionalPractices", ThisKey="id", OtherKey="practiceid")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4, EmitDefaultValue=false)]
		public EntitySet<ProfessionalPractice> ProfessionalPractices
		{
			get
			{
				// While serializing, an unloaded set returns null so the serializer skips it
				// instead of fetching the rows from the database.
				if ((this.serializing == true && this._ProfessionalPractices.HasLoadedOrAssignedValues == false))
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Type_AreasPractice", Storage="_Type", ThisKey="typeid", OtherKey="id", IsForeignKey=true)]
		public Type Type
		{
			get
			{
				return this._Type.Entity;
			}
			set
			{
				Type previousValue = this._Type.Entity;
				// The same reference update as VisitReason.Type: the old Type's AreasPractices
				// loses this row, the new one gains it, and typeid takes the new id or 0.
				if (((previousValue != value) 
							|| (this._Type.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Type.Entity = null;
						previousValue.AreasPractices.Remove(this);
					}
					this._Type.Entity = value;
					if ((value != null))
					{
						value.AreasPractices.Add(this);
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
		
		/// <summary>
		/// Called when a ProfessionalPractice is added to this area's set; setting its
		/// AreasPractice keeps the child's side of the link in step.
		/// </summary>
		private void attach_ProfessionalPractices(ProfessionalPractice entity)
		{
			this.SendPropertyChanging();
			entity.AreasPractice = this;
		}
		
		private void detach_ProfessionalPractices(ProfessionalPractice entity)
		{
			this.SendPropertyChanging();
			entity.AreasPractice = null;
		}
		
		/// <summary>
		/// Must run before the object is used, which the constructor and OnDeserializing both
		/// ensure.
		/// </summary>
		private void Initialize()
		{
			this._ProfessionalPractices = new EntitySet<ProfessionalPractice>(new Action<ProfessionalPractice>(this.attach_ProfessionalPractices), new Action<ProfessionalPractice>(this.detach_ProfessionalPractices));
			this._Type = default(EntityRef<Type>);
		}
	}
#pragma warning restore 1591
