/*
 * Maps rows of dbo.PracticeImages to change-tracked LINQ to SQL objects that can also travel
 * through a DataContractSerializer. Setters skip equal values and bracket each store with
 * PropertyChanging and PropertyChanged. The accountid key is tied to the Account reference:
 * assigning an Account sets the key and moves this image between the accounts' PracticeImages
 * collections, and the raw key becomes read-only once the reference is loaded or assigned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.Runtime.Serialization;

/// <summary>
/// Only the four columns are data members, serialized in Order 1 to 4. The Account reference is not
/// written out and is empty after deserializing.
/// </summary>
[Table(Name="dbo.PracticeImages")]
[DataContract]
public class PracticeImage : INotifyPropertyChanging, INotifyPropertyChanged
{
    private int _id;

    private int _accountid;

    private string _imageURL;

    private System.DateTime _occurred;

    private EntityRef<Account> _Account;

    public PracticeImage()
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
    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_accountid", DbType="Int NOT NULL")]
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
                // Refuses to change the key once the Account reference is loaded or assigned, so
                // key and object never disagree. Re-assigning the same number does nothing and
                // does not throw.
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

    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_imageURL", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
    [global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
    public string imageURL
    {
        get
        {
            return this._imageURL;
        }
        set
        {
            if ((this._imageURL != value))
            {
                this.SendPropertyChanging();
                this._imageURL = value;
                this.SendPropertyChanged("imageURL");
            }
        }
    }

    /// <summary>
    /// A new object holds DateTime.MinValue here, which lies below the range of the SQL datetime
    /// column type, so set it before inserting the row.
    /// </summary>
    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_occurred", DbType="DateTime NOT NULL")]
    [global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
    public System.DateTime occurred
    {
        get
        {
            return this._occurred;
        }
        set
        {
            if ((this._occurred != value))
            {
                this.SendPropertyChanging();
                this._occurred = value;
                this.SendPropertyChanged("occurred");
            }
        }
    }

    [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Account_PracticeImage", Storage="_Account", ThisKey="accountid", OtherKey="id", IsForeignKey=true)]
    public Account Account
    {
        get
        {
            return this._Account.Entity;
        }
        set
        {
            Account previousValue = this._Account.Entity;
            // Runs when the Account differs, or when the reference has never been loaded or
            // assigned, so even a first assignment of null takes effect.
            if (((previousValue != value) 
                        || (this._Account.HasLoadedOrAssignedValue == false)))
            {
                this.SendPropertyChanging();
                if ((previousValue != null))
                {
                    this._Account.Entity = null;
                    previousValue.PracticeImages.Remove(this);
                }
                this._Account.Entity = value;
                // Example: assigning an Account whose id is 5 adds this image to its
                // PracticeImages and sets accountid to 5. The field is written directly, which
                // avoids the exception in the accountid setter and raises no "accountid" event.
                if ((value != null))
                {
                    value.PracticeImages.Add(this);
                    this._accountid = value.id;
                }
                else
                {
                    // With no Account the key falls back to 0.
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

    /// <summary>
    /// Used by both the constructor and OnDeserializing, so every instance starts with an empty
    /// Account reference.
    /// </summary>
    private void Initialize()
    {
        this._Account = default(EntityRef<Account>);
    }

    private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

    /// <summary>
    /// DataContractSerializer skips constructors, so this runs Initialize before member values are
    /// assigned during deserialization.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    [global::System.Runtime.Serialization.OnDeserializing()]
    public void OnDeserializing(StreamingContext context)
    {
        this.Initialize();
    }
}
