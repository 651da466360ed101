using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;
using System.Runtime.Serialization;

/// <summary>
/// How long, in minutes, a professional needs for one visit reason. A professional with no
/// row for a reason cannot be booked for it.
/// </summary>
[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ReasonDurations")]
[DataContract()]
public class ReasonDuration : INotifyPropertyChanging, INotifyPropertyChanged
{
	
	/// <summary>
	/// A single shared args object with an empty property name is raised for every change, so
	/// PropertyChanging listeners cannot tell which property is about to change.
	/// </summary>
	private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	
	private int _professionalid;
	
	private int _reasonid;
	
	/// <summary>
	/// Null when the row stores no duration, because the column allows nulls.
	/// </summary>
	private System.Nullable<int> _duration;
	
	private EntityRef<Professional> _Professional;
	
	private EntityRef<VisitReason> _VisitReason;
	
	public ReasonDuration()
	{
		this.Initialize();
	}
	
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
				// Once the Professional reference is loaded or assigned, changing the key throws,
				// so the key and the loaded entity cannot disagree. Set Professional instead.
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
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_reasonid", DbType="Int NOT NULL", IsPrimaryKey=true)]
	[DataMember(Order=2)]
	public int reasonid
	{
		get
		{
			return this._reasonid;
		}
		set
		{
			if ((this._reasonid != value))
			{
				if (this._VisitReason.HasLoadedOrAssignedValue)
				{
					throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
				}
				this.SendPropertyChanging();
				this._reasonid = value;
				this.SendPropertyChanged("reasonid");
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_duration", DbType="Int")]
	[DataMember(Order=3)]
	public System.Nullable<int> duration
	{
		get
		{
			return this._duration;
		}
		set
		{
			if ((this._duration != value))
			{
				this.SendPropertyChanging();
				this._duration = value;
				this.SendPropertyChanged("duration");
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Professional_ReasonDuration", Storage="_Professional", ThisKey="professionalid", OtherKey="id", IsForeignKey=true)]
	public Professional Professional
	{
		get
		{
			return this._Professional.Entity;
		}
		set
		{
			Professional previousValue = this._Professional.Entity;
			// This also runs when the reference was never loaded or assigned, so a first
			// assignment of the same value, null included, still marks it as assigned.
			if (((previousValue != value) 
						|| (this._Professional.HasLoadedOrAssignedValue == false)))
			{
				this.SendPropertyChanging();
				if ((previousValue != null))
				{
					// The reference is cleared before this row is removed from the old set. If
					// that set's detach callback sets Professional to null, it then finds nothing
					// to change and does not call back in here.
					this._Professional.Entity = null;
					previousValue.ReasonDurations.Remove(this);
				}
				this._Professional.Entity = value;
				if ((value != null))
				{
					value.ReasonDurations.Add(this);
					// The key is copied from the new entity's current id.
					this._professionalid = value.id;
				}
				else
				{
					// Clearing the reference resets the key to 0, not to an absent value.
					this._professionalid = default(int);
				}
				this.SendPropertyChanged("Professional");
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="VisitReason_ReasonDuration", Storage="_VisitReason", ThisKey="reasonid", OtherKey="id", IsForeignKey=true)]
	public VisitReason VisitReason
	{
		get
		{
			return this._VisitReason.Entity;
		}
		set
		{
			VisitReason previousValue = this._VisitReason.Entity;
			if (((previousValue != value) 
						|| (this._VisitReason.HasLoadedOrAssignedValue == false)))
			{
				this.SendPropertyChanging();
				if ((previousValue != null))
				{
					this._VisitReason.Entity = null;
					// The same ordering as for Professional: clear the reference first, then leave
					// the old set.
					previousValue.ReasonDurations.Remove(this);
				}
				this._VisitReason.Entity = value;
				if ((value != null))
				{
					value.ReasonDurations.Add(this);
					this._reasonid = value.id;
				}
				else
				{
					this._reasonid = default(int);
				}
				this.SendPropertyChanged("VisitReason");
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
	/// The data contract serializer skips the constructor, so OnDeserializing calls this again to
	/// give both references a usable empty state.
	/// </summary>
	private void Initialize()
	{
		this._Professional = default(EntityRef<Professional>);
		this._VisitReason = default(EntityRef<VisitReason>);
	}
	
	[OnDeserializing()]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public void OnDeserializing(StreamingContext context)
	{
		this.Initialize();
	}
}
