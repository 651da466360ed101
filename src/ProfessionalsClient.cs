/*
 * Maps one ProfessionalsClients row linking a professional to an account. Both ids make up the
 * key, and each has an EntityRef. The reference setters add this row to the parent's
 * ProfessionalsClients collection and copy the parent's id. The id setters throw once their
 * reference is loaded or assigned, so the key and the object never disagree.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;
using System.Runtime.Serialization;

/// <summary>
/// An owner who has booked with a professional. The pair is the key, so a second booking
/// with the same professional fails to insert, and BookAppointments ignores that.
/// </summary>
[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ProfessionalsClients")]
[DataContract()]
public class ProfessionalsClient : INotifyPropertyChanging, INotifyPropertyChanged
{
	
	/// <summary>
	/// A single reused event-args object with an empty name, so listeners learn that the row is
	/// changing but not which column.
	/// </summary>
	private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	
	private int _professionalid;
	
	private int _accountid;
	
	private EntityRef<Professional> _Professional;
	
	private EntityRef<Account> _Account;
	
	public ProfessionalsClient()
	{
		this.Initialize();
	}
	
	/// <summary>
	/// professionalid is part of the primary key, so moving a row to another professional changes
	/// its identity. LINQ to SQL does not allow changing the key of a row it already tracks.
	/// </summary>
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
				this.SendPropertyChanging();
				this._professionalid = value;
				this.SendPropertyChanged("professionalid");
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_accountid", DbType="Int NOT NULL", IsPrimaryKey=true)]
	[DataMember(Order=2)]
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
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Professional_ProfessionalsClient", Storage="_Professional", ThisKey="professionalid", OtherKey="id", IsForeignKey=true)]
	public Professional Professional
	{
		get
		{
			return this._Professional.Entity;
		}
		set
		{
			Professional previousValue = this._Professional.Entity;
			// Runs on a different professional or an unloaded reference. A null value sets
			// professionalid to 0.
			if (((previousValue != value) 
						|| (this._Professional.HasLoadedOrAssignedValue == false)))
			{
				this.SendPropertyChanging();
				if ((previousValue != null))
				{
					// Clearing the reference before Remove, and setting it before Add, lets any
					// callback that reassigns Professional find no change and return.
					this._Professional.Entity = null;
					previousValue.ProfessionalsClients.Remove(this);
				}
				this._Professional.Entity = value;
				if ((value != null))
				{
					value.ProfessionalsClients.Add(this);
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
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Account_ProfessionalsClient", Storage="_Account", ThisKey="accountid", OtherKey="id", IsForeignKey=true)]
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
					previousValue.ProfessionalsClients.Remove(this);
				}
				this._Account.Entity = value;
				if ((value != null))
				{
					value.ProfessionalsClients.Add(this);
					// accountid takes the account's id as it is at this moment, and this class
					// does not read it again later.
					this._accountid = value.id;
				}
				else
				{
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
	
	private void Initialize()
	{
		this._Professional = default(EntityRef<Professional>);
		// default(EntityRef) is an unloaded reference with no entity. That is the state the
		// HasLoadedOrAssignedValue checks in the setters start from.
		this._Account = default(EntityRef<Account>);
	}
	
	[OnDeserializing()]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public void OnDeserializing(StreamingContext context)
	{
		// Deserialization bypasses the constructor, so this resets both references before the ids
		// are filled in.
		this.Initialize();
	}
}
