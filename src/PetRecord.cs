/*
 * Defines a LINQ to SQL entity for the dbo.PetRecords table that links one Pet to one Record
 * through the composite key petid plus recordid. Each key is kept in step with its association.
 * Assigning Pet or Record copies the entity's id into the key, removes this link from the old
 * entity's PetRecords and adds it to the new one's. Once a reference has been loaded or assigned,
 * its key can no longer be set directly.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;

[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.PetRecords")]
[DataContract()]
public class PetRecord : INotifyPropertyChanging, INotifyPropertyChanged
{
	
	private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	
	private int _petid;
	
	private int _recordid;
	
    /// <summary>
    /// Neither reference is a data member, so only the two key values are serialized.
    /// </summary>
    private EntityRef<Pet> _Pet;

    private EntityRef<Record> _Record;

    public PetRecord()
	{
        this.Initialize();
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_petid", DbType="Int NOT NULL", IsPrimaryKey=true)]
    [DataMember(Order = 1)]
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
                // After Pet has been loaded or assigned, petid can only change through Pet. This
                // keeps the key and the reference consistent, so a direct assignment throws here.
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
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_recordid", DbType="Int NOT NULL", IsPrimaryKey=true)]
    [DataMember(Order = 2)]
	public int recordid
	{
		get
		{
			return this._recordid;
		}
		set
		{
			if ((this._recordid != value))
			{
                // Same rule as petid. Once Record is loaded or assigned, recordid follows it only.
                if (this._Record.HasLoadedOrAssignedValue)
                {
                    throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                }
				this.SendPropertyChanging();
				this._recordid = value;
				this.SendPropertyChanged("recordid");
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Pet_PetRecord", Storage="_Pet", ThisKey="petid", OtherKey="id", IsForeignKey=true)]
	public Pet Pet
	{
		get
		{
			return this._Pet.Entity;
		}
		set
		{
			Pet previousValue = this._Pet.Entity;
			// Runs when the pet changes, and also on a first assignment of an equal value, so that
			// the reference is recorded as assigned.
			if (((previousValue != value) 
						|| (this._Pet.HasLoadedOrAssignedValue == false)))
			{
				this.SendPropertyChanging();
				if ((previousValue != null))
				{
					this._Pet.Entity = null;
					previousValue.PetRecords.Remove(this);
				}
				this._Pet.Entity = value;
				if ((value != null))
				{
					value.PetRecords.Add(this);
					// The key follows the reference. For example, setting Pet to a pet whose id is
					// 7 makes petid 7, and setting it to null resets petid to 0.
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
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Record_PetRecord", Storage="_Record", ThisKey="recordid", OtherKey="id", IsForeignKey=true)]
	public Record Record
	{
		get
		{
			return this._Record.Entity;
		}
		set
		{
			Record previousValue = this._Record.Entity;
			// This mirrors the Pet setter, keeping recordid and the PetRecords collections of the
			// old and new records in step.
			if (((previousValue != value) 
						|| (this._Record.HasLoadedOrAssignedValue == false)))
			{
				this.SendPropertyChanging();
				if ((previousValue != null))
				{
					this._Record.Entity = null;
					previousValue.PetRecords.Remove(this);
				}
				this._Record.Entity = value;
				if ((value != null))
				{
					value.PetRecords.Add(this);
					// Setting Record to a record with id 12 makes recordid 12, and setting it to
					// null resets recordid to 0.
					this._recordid = value.id;
				}
				else
				{
					this._recordid = default(int);
				}
				this.SendPropertyChanged("Record");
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
        // Both references start empty and not loaded, which leaves the petid and recordid setters
        // usable.
        this._Pet = default(EntityRef<Pet>);
        this._Record = default(EntityRef<Record>);
    }

    [global::System.Runtime.Serialization.OnDeserializingAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public void OnDeserializing(StreamingContext context)
    {
        // Constructors are not run during deserialization, so the references are reset here before
        // petid and recordid are filled in.
        this.Initialize();
    }
}
