/*
 * Maps rows of dbo.ProfessionalCovers to LINQ to SQL entity objects that also serialize as data
 * contracts. Each property setter compares against the stored value, raises PropertyChanging,
 * stores the value, then raises PropertyChanged with its name. The Professional association owns
 * the professionalid key. Setting it updates the key and both Professionals' ProfessionalCovers
 * collections, and direct key writes throw once the association is loaded or assigned.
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

[Table(Name="dbo.ProfessionalCovers")]
[DataContract]
public class ProfessionalCover : INotifyPropertyChanging, INotifyPropertyChanged
{
    private int _id;

    private int _professionalid;

    private string _imageURL;

    private System.DateTime _occurred;

    private EntityRef<Professional> _Professional;

    public ProfessionalCover()
    {
        this.Initialize();
    }

    /// <summary>
    /// Primary key generated by the database as an identity. AutoSync.OnInsert writes the generated
    /// number back here once the insert completes.
    /// </summary>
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
    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_professionalid", DbType="Int NOT NULL")]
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
                // A differing key would contradict the loaded or assigned Professional, so the
                // change throws instead. Change the cover's owner through the Professional
                // property.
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

    /// <summary>
    /// Joins professionalid here to id on Professional. There is no DataMember attribute, so
    /// serialization leaves it out.
    /// </summary>
    [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Professional_ProfessionalCover", Storage="_Professional", ThisKey="professionalid", OtherKey="id", IsForeignKey=true)]
    public Professional Professional
    {
        get
        {
            return this._Professional.Entity;
        }
        set
        {
            Professional previousValue = this._Professional.Entity;
            // The first assignment always proceeds, even when it equals the current Entity,
            // because the reference has not yet been loaded or assigned.
            if (((previousValue != value) 
                        || (this._Professional.HasLoadedOrAssignedValue == false)))
            {
                this.SendPropertyChanging();
                // Detaches from the old owner first: the reference is emptied and this cover is
                // removed from that Professional's ProfessionalCovers.
                if ((previousValue != null))
                {
                    this._Professional.Entity = null;
                    previousValue.ProfessionalCovers.Remove(this);
                }
                this._Professional.Entity = value;
                // Example: assigning a Professional with id 9 adds this cover to its
                // ProfessionalCovers and sets professionalid to 9 through the field. That bypasses
                // the key setter's check and raises only "Professional"; assigning null sets the
                // key to 0.
                if ((value != null))
                {
                    value.ProfessionalCovers.Add(this);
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

    public event PropertyChangingEventHandler PropertyChanging;

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Sends the shared arguments whose property name is empty, so a PropertyChanging handler
    /// cannot tell which property is changing.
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

    private void Initialize()
    {
        this._Professional = default(EntityRef<Professional>);
    }

    /// <summary>
    /// Shared by all instances so no arguments object is allocated per change.
    /// </summary>
    private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

    /// <summary>
    /// Hooked into DataContractSerializer, which does not call the constructor, so Initialize still
    /// runs before the members are read.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    [global::System.Runtime.Serialization.OnDeserializing()]
    public void OnDeserializing(StreamingContext context)
    {
        this.Initialize();
    }
}
