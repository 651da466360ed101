/*
 * Maps one row of the AccountTypes table and keeps both sides of its two links in step. Each
 * foreign key exists twice, as an int column and as an EntityRef. The reference setters write the
 * int and update the parent's AccountTypes collection, while the int setters refuse a change once
 * the reference is loaded or assigned. Every setter raises PropertyChanging before the write and
 * PropertyChanged after it, which is how a DataContext tracks edits.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;
using System.Runtime.Serialization;

/// <summary>
/// Link row between an account and a category (Type): one row per category per account.
/// </summary>
[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.AccountTypes")]
[DataContract()]
public class AccountType : INotifyPropertyChanging, INotifyPropertyChanged
{
	
	/// <summary>
	/// One shared instance with an empty property name serves every PropertyChanging call, so the
	/// event reports that the object is about to change but not which property.
	/// </summary>
	private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	
	private int _accountid;
	
	private int _typeid;
	
	private EntityRef<Account> _Account;
	
	private EntityRef<Type> _Type;
	
	public AccountType()
	{
		this.Initialize();
	}
	
	/// <summary>
	/// accountid and typeid together form the primary key. Only these two columns carry DataMember,
	/// so a serialized copy holds the ids but not the Account and Type objects.
	/// </summary>
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_accountid", DbType="Int NOT NULL", IsPrimaryKey=true)]
	[DataMember(Order=1)]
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
				// Once Account is loaded or assigned, the key must change through the Account
				// property. Changing the bare id here would let it disagree with the referenced
				// object, so the setter throws instead.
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
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_typeid", DbType="Int NOT NULL", IsPrimaryKey=true)]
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
				this.SendPropertyChanging();
				this._typeid = value;
				this.SendPropertyChanged("typeid");
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Account_AccountType", Storage="_Account", ThisKey="accountid", OtherKey="id", IsForeignKey=true)]
	public Account Account
	{
		get
		{
			return this._Account.Entity;
		}
		set
		{
			Account previousValue = this._Account.Entity;
			// Runs when the account differs, or when the reference was never loaded. So even
			// assigning null to a fresh row marks the reference as assigned and sets accountid to
			// 0.
			if (((previousValue != value) 
						|| (this._Account.HasLoadedOrAssignedValue == false)))
			{
				this.SendPropertyChanging();
				if ((previousValue != null))
				{
					this._Account.Entity = null;
					previousValue.AccountTypes.Remove(this);
				}
				this._Account.Entity = value;
				if ((value != null))
				{
					value.AccountTypes.Add(this);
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
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Type_AccountType", Storage="_Type", ThisKey="typeid", OtherKey="id", IsForeignKey=true)]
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
					previousValue.AccountTypes.Remove(this);
				}
				this._Type.Entity = value;
				if ((value != null))
				{
					value.AccountTypes.Add(this);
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
	
	private void Initialize()
	{
		this._Account = default(EntityRef<Account>);
		this._Type = default(EntityRef<Type>);
	}
	
	[OnDeserializing()]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public void OnDeserializing(StreamingContext context)
	{
		this.Initialize();
	}
}
