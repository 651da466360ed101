/*
 * Maps a FacebookUsers row whose only column, accountid, is both its primary key and its link to
 * Account, so each account id appears at most once in the table. The Account setter moves this row
 * between accounts' FacebookUsers collections and copies the account's id.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;
using System.Runtime.Serialization;

/// <summary>
/// An account that signs in through Facebook.
/// </summary>
[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.FacebookUsers")]
[DataContract()]
public class FacebookUser : INotifyPropertyChanging, INotifyPropertyChanged
{
	
	private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	
	private int _accountid;
	
	private EntityRef<Account> _Account;
	
	public FacebookUser()
	{
		this.Initialize();
	}
	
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
			// Once Account is loaded or assigned, a different accountid throws, so the key can
			// change only through the Account property.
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
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Account_FacebookUser", Storage="_Account", ThisKey="accountid", OtherKey="id", IsForeignKey=true)]
	public Account Account
	{
		get
		{
			return this._Account.Entity;
		}
		set
		{
			Account previousValue = this._Account.Entity;
			// Entered when the account differs or the reference is still unloaded. Assigning null
			// then sets accountid to 0.
			if (((previousValue != value) 
						|| (this._Account.HasLoadedOrAssignedValue == false)))
			{
				this.SendPropertyChanging();
				if ((previousValue != null))
				{
					// The reference is cleared before Remove and set before Add. Any callback that
					// assigns Account back therefore finds no change and stops.
					this._Account.Entity = null;
					previousValue.FacebookUsers.Remove(this);
				}
				this._Account.Entity = value;
				if ((value != null))
				{
					value.FacebookUsers.Add(this);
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
		this._Account = default(EntityRef<Account>);
	}
	
	[OnDeserializing()]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public void OnDeserializing(StreamingContext context)
	{
		// Called before deserialization fills the fields, because the constructor is skipped and
		// the reference must start out unloaded.
		this.Initialize();
	}
}
