#pragma warning disable 1591

	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System.Runtime.Serialization;
	using System;
	
	[global::System.Runtime.Serialization.DataContractAttribute()]
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Pets")]
	public class Pet : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _id;
		
		private string _petname;
		
		private int _pettypeid;
		
		private System.Nullable<System.DateTime> _dob;
		
		private System.Nullable<decimal> _weight;
		
		private string _gender;
		
		private System.Nullable<int> _breedid;
		
		private string _immunization;
		
		private string _spayed;
		
		private string _note;
		
		private System.Nullable<int> _userid;
		
		private EntitySet<PetPhoto> _PetPhotos;
		
		private EntitySet<PetRecord> _PetRecords;
		
		private EntityRef<Account> _Account;
		
		private EntityRef<PetType> _PetType;
		
		private EntityRef<Breed> _Breed;

    private bool serializing;

		public Pet()
		{
			this.Initialize();
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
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
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_petname", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string petname
		{
			get
			{
				return this._petname;
			}
			set
			{
				if ((this._petname != value))
				{
					this.SendPropertyChanging();
					this._petname = value;
					this.SendPropertyChanged("petname");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_pettypeid", DbType="Int NOT NULL")]
		public int pettypeid
		{
			get
			{
				return this._pettypeid;
			}
			set
			{
				if ((this._pettypeid != value))
				{
					if (this._PetType.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._pettypeid = value;
					this.SendPropertyChanged("pettypeid");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dob", DbType="Date")]
		public System.Nullable<System.DateTime> dob
		{
			get
			{
				return this._dob;
			}
			set
			{
				if ((this._dob != value))
				{
					this.SendPropertyChanging();
					this._dob = value;
					this.SendPropertyChanged("dob");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_weight", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> weight
		{
			get
			{
				return this._weight;
			}
			set
			{
				if ((this._weight != value))
				{
					this.SendPropertyChanging();
					this._weight = value;
					this.SendPropertyChanged("weight");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_gender", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string gender
		{
			get
			{
				return this._gender;
			}
			set
			{
				if ((this._gender != value))
				{
					this.SendPropertyChanging();
					this._gender = value;
					this.SendPropertyChanged("gender");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_breedid", DbType="Int")]
		public System.Nullable<int> breedid
		{
			get
			{
				return this._breedid;
			}
			set
			{
				if ((this._breedid != value))
				{
					if (this._Breed.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._breedid = value;
					this.SendPropertyChanged("breedid");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=8)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_immunization", DbType="VarChar(50)")]
		public string immunization
		{
			get
			{
				return this._immunization;
			}
			set
			{
				if ((this._immunization != value))
				{
					this.SendPropertyChanging();
					this._immunization = value;
					this.SendPropertyChanged("immunization");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=9)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_spayed", DbType="VarChar(50)")]
		public string spayed
		{
			get
			{
				return this._spayed;
			}
			set
			{
				if ((this._spayed != value))
				{
					this.SendPropertyChanging();
					this._spayed = value;
					this.SendPropertyChanged("spayed");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=10)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_note", DbType="VarChar(256)")]
		public string note
		{
			get
			{
				return this._note;
			}
			set
			{
				if ((this._note != value))
				{
					this.SendPropertyChanging();
					this._note = value;
					this.SendPropertyChanged("note");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=11)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_userid", DbType="Int")]
		public System.Nullable<int> userid
		{
			get
			{
				return this._userid;
			}
			set
			{
				if ((this._userid != value))
				{
					if (this._Account.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._userid = value;
					this.SendPropertyChanged("userid");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=12, EmitDefaultValue=false)]
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Pet_PetPhoto", Storage="_PetPhotos", ThisKey="id", OtherKey="petid")]
		public EntitySet<PetPhoto> PetPhotos
		{
			get
			{
        if (serializing && !_PetPhotos.HasLoadedOrAssignedValues)
          return null;

				return this._PetPhotos;
			}
			set
			{
				this._PetPhotos.Assign(value);
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=13, EmitDefaultValue=false)]
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Pet_PetRecord", Storage="_PetRecords", ThisKey="id", OtherKey="petid")]
		public EntitySet<PetRecord> PetRecords
		{
			get
			{
        if (serializing && !_PetRecords.HasLoadedOrAssignedValues)
          return null;

				return this._PetRecords;
			}
			set
			{
				this._PetRecords.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Account_Pet", Storage="_Account", ThisKey="userid", OtherKey="id", IsForeignKey=true)]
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
						previousValue.Pets.Remove(this);
					}
					this._Account.Entity = value;
					if ((value != null))
					{
						value.Pets.Add(this);
						this._userid = value.id;
					}
					else
					{
						this._userid = default(Nullable<int>);
					}
					this.SendPropertyChanged("Account");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="PetType_Pet", Storage="_PetType", ThisKey="pettypeid", OtherKey="id", IsForeignKey=true)]
		public PetType PetType
		{
			get
			{
				return this._PetType.Entity;
			}
			set
			{
				PetType previousValue = this._PetType.Entity;
				if (((previousValue != value) 
							|| (this._PetType.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._PetType.Entity = null;
						previousValue.Pets.Remove(this);
					}
					this._PetType.Entity = value;
					if ((value != null))
					{
						value.Pets.Add(this);
						this._pettypeid = value.id;
					}
					else
					{
						this._pettypeid = default(int);
					}
					this.SendPropertyChanged("PetType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Breed_Pet", Storage="_Breed", ThisKey="breedid", OtherKey="id", IsForeignKey=true)]
		public Breed Breed
		{
			get
			{
				return this._Breed.Entity;
			}
			set
			{
				Breed previousValue = this._Breed.Entity;
				if (((previousValue != value) 
							|| (this._Breed.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Breed.Entity = null;
						previousValue.Pets.Remove(this);
					}
					this._Breed.Entity = value;
					if ((value != null))
					{
						value.Pets.Add(this);
						this._breedid = value.id;
					}
					else
					{
						this._breedid = default(Nullable<int>);
					}
					this.SendPropertyChanged("Breed");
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
		
		private void attach_PetPhotos(PetPhoto entity)
		{
			this.SendPropertyChanging();
			entity.Pet = this;
		}
		
		private void detach_PetPhotos(PetPhoto entity)
		{
			this.SendPropertyChanging();
			entity.Pet = null;
		}
		
		private void attach_PetRecords(PetRecord entity)
		{
			this.SendPropertyChanging();
			entity.Pet = this;
		}
		
		private void detach_PetRecords(PetRecord entity)
		{
			this.SendPropertyChanging();
			entity.Pet = null;
		}

		private void Initialize()
		{
			this._PetPhotos = new EntitySet<PetPhoto>(new Action<PetPhoto>(this.attach_PetPhotos), new Action<PetPhoto>(this.detach_PetPhotos));
			this._PetRecords = new EntitySet<PetRecord>(new Action<PetRecord>(this.attach_PetRecords), new Action<PetRecord>(this.detach_PetRecords));
			this._Account = default(EntityRef<Account>);
			this._PetType = default(EntityRef<PetType>);
			this._Breed = default(EntityRef<Breed>);
    }

    [OnDeserializing]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public void OnDeserializing(StreamingContext context)
    {
      this.Initialize();
    }

    [OnSerializing]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public void OnSerializing(StreamingContext context)
    {
      this.serializing = true;
    }

    [OnSerialized]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public void OnSerialized(StreamingContext context)
    {
      this.serializing = false;
    }
  }
	
	[global::System.Runtime.Serialization.DataContractAttribute()]
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.PetTypes")]
	public class PetType : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _id;
		
		private string _pettype1;
		
		private EntitySet<Pet> _Pets;

    private bool serializing;

		public PetType()
		{
			this.Initialize();
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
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
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_pettype1", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string pettype
		{
			get
			{
				return this._pettype1;
			}
			set
			{
				if ((this._pettype1 != value))
				{
					this.SendPropertyChanging();
					this._pettype1 = value;
					this.SendPropertyChanged("pettype");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, EmitDefaultValue=false)]
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="PetType_Pet", Storage="_Pets", ThisKey="id", OtherKey="pettypeid")]
		public EntitySet<Pet> Pets
		{
			get
			{
        if (serializing && !_Pets.HasLoadedOrAssignedValues)
          return null;

				return this._Pets;
			}
			set
			{
				this._Pets.Assign(value);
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
		
		private void attach_Pets(Pet entity)
		{
			this.SendPropertyChanging();
			entity.PetType = this;
		}
		
		private void detach_Pets(Pet entity)
		{
			this.SendPropertyChanging();
			entity.PetType = null;
		}

		private void Initialize()
		{
			this._Pets = new EntitySet<Pet>(new Action<Pet>(this.attach_Pets), new Action<Pet>(this.detach_Pets));
    }

    [OnDeserializing]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public void OnDeserializing(StreamingContext context)
    {
      this.Initialize();
    }

    [OnSerializing]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public void OnSerializing(StreamingContext context)
    {
      this.serializing = true;
    }

    [OnSerialized]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public void OnSerialized(StreamingContext context)
    {
      this.serializing = false;
    }
  }
	
	[global::System.Runtime.Serialization.DataContractAttribute()]
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.PetPhotos")]
	public class PetPhoto : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _petid;
		
		private int _photoid;
		
		private EntityRef<Pet> _Pet;
		
		private EntityRef<Photo> _Photo;

		public PetPhoto()
		{
			this.Initialize();
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_petid", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int petid
		{
			get
			{
				return this._petid;
			}
			set
			{
				if ((this._petid != value))
				{
					if (this._Pet.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._petid = value;
					this.SendPropertyChanged("petid");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_photoid", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int photoid
		{
			get
			{
				return this._photoid;
			}
			set
			{
				if ((this._photoid != value))
				{
					if (this._Photo.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._photoid = value;
					this.SendPropertyChanged("photoid");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Pet_PetPhoto", Storage="_Pet", ThisKey="petid", OtherKey="id", IsForeignKey=true)]
		public Pet Pet
		{
			get
			{
				return this._Pet.Entity;
			}
			set
			{
				Pet previousValue = this._Pet.Entity;
				if (((previousValue != value) 
							|| (this._Pet.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Pet.Entity = null;
						previousValue.PetPhotos.Remove(this);
					}
					this._Pet.Entity = value;
					if ((value != null))
					{
						value.PetPhotos.Add(this);
						this._petid = value.id;
					}
					else
					{
						this._petid = default(int);
					}
					this.SendPropertyChanged("Pet");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Photo_PetPhoto", Storage="_Photo", ThisKey="photoid", OtherKey="id", IsForeignKey=true)]
		public Photo Photo
		{
			get
			{
				return this._Photo.Entity;
			}
			set
			{
				Photo previousValue = this._Photo.Entity;
				if (((previousValue != value) 
							|| (this._Photo.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Photo.Entity = null;
						previousValue.PetPhotos.Remove(this);
					}
					this._Photo.Entity = value;
					if ((value != null))
					{
						value.PetPhotos.Add(this);
						this._photoid = value.id;
					}
					else
					{
						this._photoid = default(int);
					}
					this.SendPropertyChanged("Photo");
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
			this._Pet = default(EntityRef<Pet>);
			this._Photo = default(EntityRef<Photo>);
    }

    [OnDeserializing]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public void OnDeserializing(StreamingContext context)
    {
      this.Initialize();
    }
  }
#pragma warning restore 1591
