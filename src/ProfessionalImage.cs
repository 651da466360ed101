/*
 * Maps rows of dbo.ProfessionalImages to LINQ to SQL entities that a DataContext tracks through
 * their change events and that a DataContractSerializer can carry. Every column setter ignores an
 * unchanged value and otherwise raises PropertyChanging, stores the value and raises
 * PropertyChanged. The professionalid key follows the Professional reference: assigning the
 * reference sets the key and moves this image between the owners' ProfessionalImages collections.
 * After that, the key cannot be written on its own.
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
/// Serializes the five columns in Order 1 to 5. The Professional reference is left out and comes
/// back empty after deserializing.
/// </summary>
[Table(Name="dbo.ProfessionalImages")]
[DataContract]
public class ProfessionalImage : INotifyPropertyChanging, INotifyPropertyChanged
{
    private int _id;

    private int _professionalid;

    private string _imageURL;

    private System.DateTime _occurred;

    private string _thumbnailURL;

    /// <summary>
    /// Holds the Professional association. Its HasLoadedOrAssignedValue flag starts false and gates
    /// both the professionalid setter and the first Professional assignment.
    /// </summary>
    private EntityRef<Professional> _Professional;

    public ProfessionalImage()
    {
        this.Initialize();
    }

    /// <summary>
    /// An identity value the database assigns on insert. AutoSync.OnInsert brings it back into this
    /// field after the insert.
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
                // Throws when the reference already holds a value, because changing the key alone
                // would leave it pointing at another Professional. Equal values never reach this
                // check.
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

    /// <summary>
    /// Defaults to DateTime.MinValue, which is outside the range of the SQL datetime column type,
    /// so it needs a real value before insert.
    /// </summary>
    [global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_occurred", DbType="DateTime NOT NULL")]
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

    [global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_thumbnailURL", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
    public string thumbnailURL
    {
        get
        {
            return this._thumbnailURL;
        }
        set
        {
            if ((this._thumbnailURL != value))
            {
                this.SendPropertyChanging();
                this._thumbnailURL = value;
                this.SendPropertyChanged("thumbnailURL");
            }
        }
    }

    [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Professional_ProfessionalImage", Storage="_Professional", ThisKey="professionalid", OtherKey="id", IsForeignKey=true)]
    public Professional Professional
    {
        get
        {
            return this._Professional.Entity;
        }
        set
        {
            Professional previousValue = this._Professional.Entity;
            // Proceeds on a different Professional, or on any first assignment, including null on
            // a fresh object, so that the reference becomes assigned.
            if (((previousValue != value) 
                        || (this._Professional.HasLoadedOrAssignedValue == false)))
            {
                this.SendPropertyChanging();
                if ((previousValue != null))
                {
                    this._Professional.Entity = null;
                    previousValue.ProfessionalImages.Remove(this);
                }
                this._Professional.Entity = value;
                // Example: moving from a Professional with id 3 to one with id 8 removes this
                // image from the first one's ProfessionalImages, adds it to the second's and sets
                // professionalid to 8. Null instead sets the key to 0.
                if ((value != null))
                {
                    value.ProfessionalImages.Add(this);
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

    protected virtual void SendPropertyChanging()
    {
        if ((this.PropertyChanging != null))
        {
            this.PropertyChanging(this, emptyChangingEventArgs);
        }
    }

    /// <summary>
    /// Builds new arguments for each call, carrying the name each setter passes, such as
    /// "thumbnailURL".
    /// </summary>
    protected virtual void SendPropertyChanged(String propertyName)
    {
        if ((this.PropertyChanged != null))
        {
            this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Leaves the Professional reference empty, with nothing loaded or assigned. Both the
    /// constructor and OnDeserializing call it.
    /// </summary>
    private void Initialize()
    {
        this._Professional = default(EntityRef<Professional>);
    }

    private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

    [global::System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    [global::System.Runtime.Serialization.OnDeserializing()]
    public void OnDeserializing(StreamingContext context)
    {
        this.Initialize();
    }
}
