/*
 * Defines a LINQ to SQL entity for the dbo.Breeds table that can also be sent through DataContract
 * serialization. Property setters raise PropertyChanging and PropertyChanged only when the value
 * really changes. The Pets set is created by Initialize with attach and detach callbacks that keep
 * each pet's Breed reference pointing back at this breed. A serializing flag, set by the
 * serialization callbacks, lets the Pets getter leave an unloaded set out of the output.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;

[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Breeds")]
[DataContract()]
public class Breed : INotifyPropertyChanging, INotifyPropertyChanged
{
	
	/// <summary>
	/// A single shared instance with an empty property name is reused for every PropertyChanging
	/// raise, because the changing property is not named.
	/// </summary>
	private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	
	private int _id;
	
	private string _breedname;
	
	private EntitySet<Pet> _Pets;

    /// <summary>
    /// True only between OnSerializing and OnSerialized, and read only by the Pets getter.
    /// </summary>
    private bool serializing;
    
	public Breed()
	{
        this.Initialize();
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
    [DataMember(Order = 1)]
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
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_breedname", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
    [DataMember(Order = 2)]
	public string breedname
	{
		get
		{
			return this._breedname;
		}
		set
		{
			if ((this._breedname != value))
			{
				this.SendPropertyChanging();
				this._breedname = value;
				this.SendPropertyChanged("breedname");
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Breed_Pet", Storage="_Pets", ThisKey="id", OtherKey="breedid")]
    [DataMember(Order = 3, EmitDefaultValue = false)]
    public EntitySet<Pet> Pets
	{
		get 
		{
            // During serialization, an unloaded set is reported as null, so with
            // EmitDefaultValue=false the member is left out instead of forcing a load. At all
            // other times the set itself is returned.
            if (this.serializing && !this._Pets.HasLoadedOrAssignedValues)
            {
                return null;
            }

			return this._Pets;
		}
		set
		{
			// Assign replaces the contents of the existing EntitySet rather than swapping the
			// instance, so the attach and detach callbacks stay wired.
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
	
	/// <summary>
	/// The EntitySet calls this when a pet is added. It raises PropertyChanging on this breed and
	/// sets the pet's Breed to this breed.
	/// </summary>
	private void attach_Pets(Pet entity)
	{
		this.SendPropertyChanging();
		entity.Breed = this;
	}
	
	/// <summary>
	/// The EntitySet calls this when a pet is removed, and it clears that pet's Breed.
	/// </summary>
	private void detach_Pets(Pet entity)
	{
		this.SendPropertyChanging();
		entity.Breed = null;
	}

    private void Initialize()
    {
        // Binding the callbacks to this instance is what keeps pets' Breed references in step with
        // this set.
        this._Pets = new EntitySet<Pet>(new Action<Pet>(this.attach_Pets), new Action<Pet>(this.detach_Pets));
    }

    [global::System.Runtime.Serialization.OnDeserializingAttribute()]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public void OnDeserializing(StreamingContext context)
    {
        // The DataContract serializer does not run constructors, so the Pets set must be created
        // here before deserialized pets are assigned into it.
        this.Initialize();
    }

    [global::System.Runtime.Serialization.OnSerializingAttribute()]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public void OnSerializing(StreamingContext context)
    {
        this.serializing = true;
    }

    [global::System.Runtime.Serialization.OnSerializedAttribute()]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public void OnSerialized(StreamingContext context)
    {
        this.serializing = false;
    }
}
