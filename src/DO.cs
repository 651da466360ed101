/*
 * Maps two database tables, dbo.Accounts and dbo.ProfessionalFields, to LINQ to SQL entity classes
 * that can also be sent through DataContract serialization. Each scalar setter skips equal values;
 * otherwise it calls a partial Changing hook, raises PropertyChanging, stores the value, raises
 * PropertyChanged and calls a partial Changed hook. Account owns EntitySets of child rows, and its
 * attach and detach callbacks set each child's back-reference. ProfessionalField holds EntityRefs
 * to its parents and keeps its key columns in step with them. The serialization callbacks rebuild
 * the association containers before deserializing and hide Account's unloaded sets while
 * serializing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Web.Security;
using System.Web;

[Table(Name="dbo.Accounts")]
[DataContract]
public partial class Account : INotifyPropertyChanging, INotifyPropertyChanged
{
	
	/// <summary>
	/// One shared instance with an empty property name is reused for every PropertyChanging, so
	/// raising it allocates nothing, but listeners cannot tell which property is about to change.
	/// </summary>
	private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	
	/// <summary>
	/// The database generates this identity key, and AutoSync.OnInsert copies the value back into
	/// the entity after an insert; a new Account holds 0 until then.
	/// </summary>
	private int _id;
	
	private string _email;
	
	/// <summary>
	/// Mapped to the table but marked IgnoreDataMember, so it is never written during
	/// serialization; that is also why DataMember orders jump from 2 to 4.
	/// </summary>
	private string _password;
	
	private string _firstname;
	
	private string _lastname;
	
	private string _phone;
	
	private bool _provider;
	
	private bool _activated;
	
	private string _name;
	
	private string _street;
	
	private string _city;
	
	private string _state;
	
	private string _zip;
	
	/// <summary>
	/// These three flags are nullable, so null (column is NULL) is a separate state from false.
	/// </summary>
	private System.Nullable<bool> _notifyphone;
	
	private System.Nullable<bool> _notifysms;
	
	private System.Nullable<bool> _notifyemail;
	
	/// <summary>
	/// The child collections are built in Initialize rather than by field initializers, so
	/// OnDeserializing can build them again.
	/// </summary>
	private EntitySet<AccountType> _AccountTypes;
	
	private EntitySet<Professional> _Professionals;
	
	private EntitySet<FacebookUser> _FacebookUsers;
	
	private EntitySet<PracticeImage> _PracticeImages;
	
	private EntitySet<Pet> _Pets;
	
	private EntitySet<Appointment> _Appointments;
	
	private EntitySet<ProfessionalsClient> _ProfessionalsClients;

    /// <summary>
    /// True only between OnSerializing and OnSerialized; while set, each association getter returns
    /// null for a set that was never loaded or assigned.
    /// </summary>
    private bool serializing;
	
	/// <summary>
	/// Partial methods with no body elsewhere are removed by the compiler together with their
	/// calls; OnCreated runs at the end of Initialize, so it fires both on construction and on
	/// deserialization.
	/// </summary>
	partial void OnCreated();
	partial void OnidChanging(int value);
	partial void OnidChanged();
	partial void OnemailChanging(string value);
	partial void OnemailChanged();
	partial void OnpasswordChanging(string value);
	partial void OnpasswordChanged();
	partial void OnfirstnameChanging(string value);
	partial void OnfirstnameChanged();
	partial void OnlastnameChanging(string value);
	partial void OnlastnameChanged();
	partial void OnphoneChanging(string value);
	partial void OnphoneChanged();
	partial void OnproviderChanging(bool value);
	partial void OnproviderChanged();
	partial void OnactivatedChanging(bool value);
	partial void OnactivatedChanged();
	partial void OnnameChanging(string value);
	partial void OnnameChanged();
	partial void OnstreetChanging(string value);
	partial void OnstreetChanged();
	partial void OncityChanging(string value);
	partial void OncityChanged();
	partial void OnstateChanging(string value);
	partial void OnstateChanged();
	partial void OnzipChanging(string value);
	partial void OnzipChanged();
	partial void OnnotifyphoneChanging(System.Nullable<bool> value);
	partial void OnnotifyphoneChanged();
	partial void OnnotifysmsChanging(System.Nullable<bool> value);
	partial void OnnotifysmsChanged();
	partial void OnnotifyemailChanging(System.Nullable<bool> value);
	partial void OnnotifyemailChanged();
	
    /// <summary>
    /// Construction only delegates to Initialize, so normal creation and deserialization share the
    /// same setup.
    /// </summary>
    public Account()
	{
		this.Initialize();
	}

	[Column(Storage="_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
    [DataMember(Order = 1)]
	public int id
	{
		get
		{
			return this._id;
		}
		set
		{
			// Equal values raise no events and call no hooks, so the change tracker sees no
			// modification; string comparison here is by content.
			if ((this._id != value))
			{
				// PropertyChanging must fire before the field is overwritten, because the
				// DataContext's change tracker uses it to capture the entity's state before the
				// change.
				this.OnidChanging(value);
				this.SendPropertyChanging();
				this._id = value;
				this.SendPropertyChanged("id");
				this.OnidChanged();
			}
		}
	}
	
	/// <summary>
	/// The length and NOT NULL shown here describe the mapping only; the setter itself does not
	/// check them, so limits take effect at the database.
	/// </summary>
	[Column(Storage="_email", DbType="NVarChar(200) NOT NULL", CanBeNull=false)]
    [DataMember(Order = 2)]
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
				this.OnemailChanging(value);
				this.SendPropertyChanging();
				this._email = value;
				this.SendPropertyChanged("email");
				this.OnemailChanged();
			}
		}
	}
	
	/// <summary>
	/// Same setter pattern as the other columns, but because of IgnoreDataMember a deserialized
	/// Account arrives with this field null.
	/// </summary>
	[Column(Storage="_password", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
    [IgnoreDataMember]
    public string password
	{
		get
		{
			return this._password;
		}
		set
		{
			if ((this._password != value))
			{
				this.OnpasswordChanging(value);
				this.SendPropertyChanging();
				this._password = value;
				this.SendPropertyChanged("password");
				this.OnpasswordChanged();
			}
		}
	}
	
	[Column(Storage="_firstname", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
    [DataMember(Order = 4)]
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
				this.OnfirstnameChanging(value);
				this.SendPropertyChanging();
				this._firstname = value;
				this.SendPropertyChanged("firstname");
				this.OnfirstnameChanged();
			}
		}
	}
	
	[Column(Storage="_lastname", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
    [DataMember(Order = 5)]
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
				this.OnlastnameChanging(value);
				this.SendPropertyChanging();
				this._lastname = value;
				this.SendPropertyChanged("lastname");
				this.OnlastnameChanged();
			}
		}
	}
	
	[Column(Storage="_phone", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
    [DataMember(Order = 6)]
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
				this.OnphoneChanging(value);
				this.SendPropertyChanging();
				this._phone = value;
				this.SendPropertyChanged("phone");
				this.OnphoneChanged();
			}
		}
	}
	
	/// <summary>
	/// Non-nullable bit columns map to plain bool, so a new Account starts with false for both
	/// flags until they are set.
	/// </summary>
	[Column(Storage="_provider", DbType="Bit NOT NULL")]
    [DataMember(Order = 7)]
    public bool provider
	{
		get
		{
			return this._provider;
		}
		set
		{
			if ((this._provider != value))
			{
				this.OnproviderChanging(value);
				this.SendPropertyChanging();
				this._provider = value;
				this.SendPropertyChanged("provider");
				this.OnproviderChanged();
			}
		}
	}
	
	[Column(Storage="_activated", DbType="Bit NOT NULL")]
    [DataMember(Order = 8)]
    public bool activated
	{
		get
		{
			return this._activated;
		}
		set
		{
			if ((this._activated != value))
			{
				this.OnactivatedChanging(value);
				this.SendPropertyChanging();
				this._activated = value;
				this.SendPropertyChanged("activated");
				this.OnactivatedChanged();
			}
		}
	}
	
	/// <summary>
	/// These address and name columns allow NULL, so null is a stored value here, unlike the NOT
	/// NULL columns above.
	/// </summary>
	[Column(Storage="_name", DbType="NVarChar(50)")]
    [DataMember(Order = 9)]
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
	
	[Column(Storage="_street", DbType="NVarChar(50)")]
    [DataMember(Order = 10)]
    public string street
	{
		get
		{
			return this._street;
		}
		set
		{
			if ((this._street != value))
			{
				this.OnstreetChanging(value);
				this.SendPropertyChanging();
				this._street = value;
				this.SendPropertyChanged("street");
				this.OnstreetChanged();
			}
		}
	}
	
	[Column(Storage="_city", DbType="NVarChar(50)")]
    [DataMember(Order = 11)]
    public string city
	{
		get
		{
			return this._city;
		}
		set
		{
			if ((this._city != value))
			{
				this.OncityChanging(value);
				this.SendPropertyChanging();
				this._city = value;
				this.SendPropertyChanged("city");
				this.OncityChanged();
			}
		}
	}
	
	[Column(Storage="_state", DbType="NVarChar(50)")]
    [DataMember(Order = 12)]
    public string state
	{
		get
		{
			return this._state;
		}
		set
		{
			if ((this._state != value))
			{
				this.OnstateChanging(value);
				this.SendPropertyChanging();
				this._state = value;
				this.SendPropertyChanged("state");
				this.OnstateChanged();
			}
		}
	}
	
	[Column(Storage="_zip", DbType="NVarChar(50)")]
    [DataMember(Order = 13)]
    public string zip
	{
		get
		{
			return this._zip;
		}
		set
		{
			if ((this._zip != value))
			{
				this.OnzipChanging(value);
				this.SendPropertyChanging();
				this._zip = value;
				this.SendPropertyChanged("zip");
				this.OnzipChanged();
			}
		}
	}
	
	[Column(Storage="_notifyphone", DbType="Bit")]
    [DataMember(Order = 14)]
    public System.Nullable<bool> notifyphone
	{
		get
		{
			return this._notifyphone;
		}
		set
		{
			// Comparison of nullable bools treats null and false as different, so changing null to
			// false raises both events.
			if ((this._notifyphone != value))
			{
				this.OnnotifyphoneChanging(value);
				this.SendPropertyChanging();
				this._notifyphone = value;
				this.SendPropertyChanged("notifyphone");
				this.OnnotifyphoneChanged();
			}
		}
	}
	
	[Column(Storage="_notifysms", DbType="Bit")]
    [DataMember(Order = 15)]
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
				this.OnnotifysmsChanging(value);
				this.SendPropertyChanging();
				this._notifysms = value;
				this.SendPropertyChanged("notifysms");
				this.OnnotifysmsChanged();
			}
		}
	}
	
	[Column(Storage="_notifyemail", DbType="Bit")]
    [DataMember(Order = 16)]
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
				this.OnnotifyemailChanging(value);
				this.SendPropertyChanging();
				this._notifyemail = value;
				this.SendPropertyChanged("notifyemail");
				this.OnnotifyemailChanged();
			}
		}
	}

	/// <summary>
	/// Children are matched where their accountid equals this id; EmitDefaultValue=false lets the
	/// serializer skip the member when the getter returns null.
	/// </summary>
	[Association(Name="Account_AccountType", Storage="_AccountTypes", ThisKey="id", OtherKey="accountid")]
    [DataMember(Order = 17, EmitDefaultValue = false)]
	public EntitySet<AccountType> AccountTypes {
		get {
            // Returning null for a set that has not been loaded means the serializer omits it
            // instead of enumerating it, which for a deferred set would load rows from the
            // database.
            if (serializing && (_AccountTypes.HasLoadedOrAssignedValues == false)) return null;
            return this._AccountTypes;
		}
		set {
            // Assign replaces the contents of the existing set rather than the field, so the
            // attach and detach callbacks wired in Initialize stay in place.
            this._AccountTypes.Assign(value);
		}
	}

	[Association(Name="Account_Professional", Storage="_Professionals", ThisKey="id", OtherKey="accountid")]
    [DataMember(Order = 18, EmitDefaultValue = false)]
	public EntitySet<Professional> Professionals {
		get {
            if (serializing && (_Professionals.HasLoadedOrAssignedValues == false)) return null;
            return this._Professionals;
		}
		set {
            this._Professionals.Assign(value);
		}
	}

	[Association(Name="Account_FacebookUser", Storage="_FacebookUsers", ThisKey="id", OtherKey="accountid")]
    [DataMember(Order = 19, EmitDefaultValue = false)]
	public EntitySet<FacebookUser> FacebookUsers {
		get {
            if (serializing && (_FacebookUsers.HasLoadedOrAssignedValues == false)) return null;
            return this._FacebookUsers;
		}
		set {
            this._FacebookUsers.Assign(value);
		}
	}

	[Association(Name="Account_PracticeImage", Storage="_PracticeImages", ThisKey="id", OtherKey="accountid")]
    [DataMember(Order = 20, EmitDefaultValue = false)]
	public EntitySet<PracticeImage> PracticeImages {
		get {
            if (serializing && (_PracticeImages.HasLoadedOrAssignedValues == false)) return null;
            return this._PracticeImages;
		}
		set {
            this._PracticeImages.Assign(value);
		}
	}

	/// <summary>
	/// Unlike the other sets, pets are joined on the child's userid column, not accountid.
	/// </summary>
	[Association(Name="Account_Pet", Storage="_Pets", ThisKey="id", OtherKey="userid")]
    [DataMember(Order = 21, EmitDefaultValue = false)]
	public EntitySet<Pet> Pets {
		get {
            if (serializing && (_Pets.HasLoadedOrAssignedValues == false)) return null;
            return this._Pets;
		}
		set {
            this._Pets.Assign(value);
		}
	}

	[Association(Name="Account_Appointment", Storage="_Appointments", ThisKey="id", OtherKey="accountid")]
    [DataMember(Order = 22, EmitDefaultValue = false)]
	public EntitySet<Appointment> Appointments {
		get {
            if (serializing && (_Appointments.HasLoadedOrAssignedValues == false)) return null;
            return this._Appointments;
		}
		set {
            this._Appointments.Assign(value);
		}
	}

	[Association(Name="Account_ProfessionalsClient", Storage="_ProfessionalsClients", ThisKey="id", OtherKey="accountid")]
    [DataMember(Order = 23, EmitDefaultValue = false)]
	public EntitySet<ProfessionalsClient> ProfessionalsClients {
		get {
            if (serializing && (_ProfessionalsClients.HasLoadedOrAssignedValues == false)) return null;
            return this._ProfessionalsClients;
		}
		set {
            this._ProfessionalsClients.Assign(value);
		}
	}
	
	public event PropertyChangingEventHandler PropertyChanging;
	
	public event PropertyChangedEventHandler PropertyChanged;
	
	/// <summary>
	/// Called before every change, including adds to and removals from child sets through the
	/// attach and detach callbacks.
	/// </summary>
	protected virtual void SendPropertyChanging()
	{
		if ((this.PropertyChanging != null))
		{
			this.PropertyChanging(this, emptyChangingEventArgs);
		}
	}
	
	/// <summary>
	/// Allocates new event arguments on each call, carrying the name of the changed property.
	/// </summary>
	protected virtual void SendPropertyChanged(String propertyName)
	{
		if ((this.PropertyChanged != null))
		{
			this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}
	
	/// <summary>
	/// The EntitySet calls this when a child is added; setting the child's Account makes both sides
	/// of the relationship agree, and the PropertyChanging call first notifies listeners that this
	/// account is changing.
	/// </summary>
	private void attach_AccountTypes(AccountType entity)
	{
		this.SendPropertyChanging();
		entity.Account = this;
	}
	
	/// <summary>
	/// Runs when a child is removed from the set and clears the child's back-reference to this
	/// account.
	/// </summary>
	private void detach_AccountTypes(AccountType entity)
	{
		this.SendPropertyChanging();
		entity.Account = null;
	}
	
	private void attach_Professionals(Professional entity)
	{
		this.SendPropertyChanging();
		entity.Account = this;
	}
	
	private void detach_Professionals(Professional entity)
	{
		this.SendPropertyChanging();
		entity.Account = null;
	}
	
	private void attach_FacebookUsers(FacebookUser entity)
	{
		this.SendPropertyChanging();
		entity.Account = this;
	}
	
	private void detach_FacebookUsers(FacebookUser entity)
	{
		this.SendPropertyChanging();
		entity.Account = null;
	}
	
	private void attach_PracticeImages(PracticeImage entity)
	{
		this.SendPropertyChanging();
		entity.Account = this;
	}
	
	private void detach_PracticeImages(PracticeImage entity)
	{
		this.SendPropertyChanging();
		entity.Account = null;
	}
	
	private void attach_Pets(Pet entity)
	{
		this.SendPropertyChanging();
		entity.Account = this;
	}
	
	private void detach_Pets(Pet entity)
	{
		this.SendPropertyChanging();
		entity.Account = null;
	}
	
	private void attach_Appointments(Appointment entity)
	{
		this.SendPropertyChanging();
		entity.Account = this;
	}
	
	private void detach_Appointments(Appointment entity)
	{
		this.SendPropertyChanging();
		entity.Account = null;
	}
	
	private void attach_ProfessionalsClients(ProfessionalsClient entity)
	{
		this.SendPropertyChanging();
		entity.Account = this;
	}
	
	private void detach_ProfessionalsClients(ProfessionalsClient entity)
	{
		this.SendPropertyChanging();
		entity.Account = null;
	}

	/// <summary>
	/// Each EntitySet is given its pair of callbacks, so every add or remove on a collection
	/// updates the child's Account property.
	/// </summary>
	private void Initialize()
	{
		this._AccountTypes = new EntitySet<AccountType>(new Action<AccountType>(this.attach_AccountTypes), new Action<AccountType>(this.detach_AccountTypes));
		this._Professionals = new EntitySet<Professional>(new Action<Professional>(this.attach_Professionals), new Action<Professional>(this.detach_Professionals));
		this._FacebookUsers = new EntitySet<FacebookUser>(new Action<FacebookUser>(this.attach_FacebookUsers), new Action<FacebookUser>(this.detach_FacebookUsers));
		this._PracticeImages = new EntitySet<PracticeImage>(new Action<PracticeImage>(this.attach_PracticeImages), new Action<PracticeImage>(this.detach_PracticeImages));
		this._Pets = new EntitySet<Pet>(new Action<Pet>(this.attach_Pets), new Action<Pet>(this.detach_Pets));
		this._Appointments = new EntitySet<Appointment>(new Action<Appointment>(this.attach_Appointments), new Action<Appointment>(this.detach_Appointments));
		this._ProfessionalsClients = new EntitySet<ProfessionalsClient>(new Action<ProfessionalsClient>(this.attach_ProfessionalsClients), new Action<ProfessionalsClient>(this.detach_ProfessionalsClients));
		OnCreated();
	}
    /// <summary>
    /// DataContract deserialization does not run constructors, so without this call the EntitySet
    /// fields would stay null and the association setters would fail on Assign.
    /// </summary>
    [global::System.Runtime.Serialization.OnDeserializingAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
    public void OnDeserializing(StreamingContext context)
    {
        Initialize();
    }
    /// <summary>
    /// Sets the flag before any member is read, so the association getters can hide sets that were
    /// never loaded.
    /// </summary>
    [global::System.Runtime.Serialization.OnSerializingAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
    public void OnSerializing(StreamingContext context)
    {
        serializing = true;
    }
    /// <summary>
    /// Clears the flag once the object has been written, so normal access to the sets loads them
    /// again.
    /// </summary>
    [global::System.Runtime.Serialization.OnSerializedAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
    public void OnSerialized(StreamingContext context)
    {
        serializing = false;
    }
}

[Table(Name="dbo.ProfessionalFields")]
[DataContract]
public partial class ProfessionalField : INotifyPropertyChanging, INotifyPropertyChanged
{
	
	/// <summary>
	/// Same shared empty-name argument pattern as in Account.
	/// </summary>
	private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	
	/// <summary>
	/// professionalid and fieldid together form the primary key, and each is also the foreign key
	/// to one of the two parents.
	/// </summary>
	private int _professionalid;
	
	private int _fieldid;
	
	private string _contents;
	
	/// <summary>
	/// UpdateCheck.Never leaves this image column out of the optimistic concurrency comparison done
	/// when updates are submitted.
	/// </summary>
	private System.Data.Linq.Binary _image;
	
	/// <summary>
	/// EntityRef is a struct, so its default value means no entity has been loaded or assigned yet.
	/// </summary>
	private EntityRef<Professional> _Professional;
	
	private EntityRef<TypeField> _TypeField;
	
	partial void OnCreated();
	partial void OnprofessionalidChanging(int value);
	partial void OnprofessionalidChanged();
	partial void OnfieldidChanging(int value);
	partial void OnfieldidChanged();
	partial void OncontentsChanging(string value);
	partial void OncontentsChanged();
	partial void OnimageChanging(System.Data.Linq.Binary value);
	partial void OnimageChanged();
	
    public ProfessionalField()
	{
		this.Initialize();
	}
	
	[Column(Storage="_professionalid", DbType="Int NOT NULL", IsPrimaryKey=true)]
    [DataMember(Order = 1)]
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
				// Once the Professional reference has been loaded or assigned, the raw key cannot
				// be changed, because it would then disagree with the referenced entity; change
				// the Professional property instead.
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
	
	[Column(Storage="_fieldid", DbType="Int NOT NULL", IsPrimaryKey=true)]
    [DataMember(Order = 2)]
    public int fieldid
	{
		get
		{
			return this._fieldid;
		}
		set
		{
			if ((this._fieldid != value))
			{
				// Same guard as professionalid, tied to the TypeField reference.
				if (this._TypeField.HasLoadedOrAssignedValue)
				{
					throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
				}
				this.OnfieldidChanging(value);
				this.SendPropertyChanging();
				this._fieldid = value;
				this.SendPropertyChanged("fieldid");
				this.OnfieldidChanged();
			}
		}
	}
	
	[Column(Storage="_contents", DbType="NVarChar(2000)")]
    [DataMember(Order = 3)]
    public string contents
	{
		get
		{
			return this._contents;
		}
		set
		{
			if ((this._contents != value))
			{
				this.OncontentsChanging(value);
				this.SendPropertyChanging();
				this._contents = value;
				this.SendPropertyChanged("contents");
				this.OncontentsChanged();
			}
		}
	}
	
	/// <summary>
	/// Binary values compare by reference here, so assigning a new Binary with the same bytes still
	/// counts as a change.
	/// </summary>
	[Column(Storage="_image", DbType="Image", UpdateCheck=UpdateCheck.Never)]
    [DataMember(Order = 4)]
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
				this.OnimageChanging(value);
				this.SendPropertyChanging();
				this._image = value;
				this.SendPropertyChanged("image");
				this.OnimageChanged();
			}
		}
	}
	
	/// <summary>
	/// This reference has no DataMember attribute, so serialization carries only the professionalid
	/// key and not the Professional entity.
	/// </summary>
	[Association(Name="Professional_ProfessionalField", Storage="_Professional", ThisKey="professionalid", OtherKey="id", IsForeignKey=true)]
	public Professional Professional
	{
		get
		{
			return this._Professional.Entity;
		}
		set
		{
			Professional previousValue = this._Professional.Entity;
			// The second condition lets the first assignment go through even when the value is
			// unchanged (for example, null onto an unloaded reference), which marks the reference
			// as assigned.
			if (((previousValue != value) 
						|| (this._Professional.HasLoadedOrAssignedValue == false)))
			{
				this.SendPropertyChanging();
				if ((previousValue != null))
				{
					// The reference is cleared before Remove, so if removal sets this property to
					// null again, previousValue already equals value and the setter does nothing,
					// which stops the calls from looping.
					this._Professional.Entity = null;
					previousValue.ProfessionalFields.Remove(this);
				}
				this._Professional.Entity = value;
				if ((value != null))
				{
					// If Add sets this property back to value, previousValue already equals value,
					// so that nested call does nothing.
					value.ProfessionalFields.Add(this);
					// The key is written to the field directly, bypassing the professionalid
					// setter and its exception; no change event fires for professionalid itself.
					this._professionalid = value.id;
				}
				else
				{
					// Clearing the reference resets the key to 0; for example, setting
					// Professional to null on a row with professionalid 7 leaves professionalid 0.
					this._professionalid = default(int);
				}
				this.SendPropertyChanged("Professional");
			}
		}
	}
	
	/// <summary>
	/// Mirrors the Professional association, keyed on fieldid and kept in step through the same
	/// remove-then-add sequence.
	/// </summary>
	[Association(Name="TypeField_ProfessionalField", Storage="_TypeField", ThisKey="fieldid", OtherKey="id", IsForeignKey=true)]
	public TypeField TypeField
	{
		get
		{
			return this._TypeField.Entity;
		}
		set
		{
			TypeField previousValue = this._TypeField.Entity;
			if (((previousValue != value) 
						|| (this._TypeField.HasLoadedOrAssignedValue == false)))
			{
				this.SendPropertyChanging();
				if ((previousValue != null))
				{
					this._TypeField.Entity = null;
					previousValue.ProfessionalFields.Remove(this);
				}
				this._TypeField.Entity = value;
				if ((value != null))
				{
					value.ProfessionalFields.Add(this);
					// As with professionalid, the key comes from the new parent's id without going
					// through the guarded fieldid setter.
					this._fieldid = value.id;
				}
				else
				{
					this._fieldid = default(int);
				}
				this.SendPropertyChanged("TypeField");
			}
		}
	}
	
	/// <summary>
	/// ProfessionalField has no serializing flag, since neither of its references is a DataMember.
	/// </summary>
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
	/// Resetting both references to default marks them unloaded, so the key setters accept new
	/// values until a reference is assigned.
	/// </summary>
	private void Initialize()
	{
		this._Professional = default(EntityRef<Professional>);
		this._TypeField = default(EntityRef<TypeField>);
		OnCreated();
	}
    [global::System.Runtime.Serialization.OnDeserializingAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
    public void OnDeserializing(StreamingContext context)
    {
        // Re-running Initialize before members are read gives a deserialized instance unloaded
        // references and runs OnCreated, as the constructor does.
        Initialize();
    }
}
