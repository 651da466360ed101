/*
 * Maps one BookedAppointments row, whose key is the pair AppointmentId and AvailableTimeId, so a
 * slot can be linked to a given appointment only once. Each id has a matching EntityRef. The
 * reference setters keep the ids and the parents' BookedAppointments collections in step, and the
 * id setters throw once their reference is loaded or assigned.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;
using System.Runtime.Serialization;

/// <summary>
/// Link row between an appointment and one of the 30-minute AvailableTime slots it takes.
/// </summary>
[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.BookedAppointments")]
[DataContract()]
public class BookedAppointment : INotifyPropertyChanging, INotifyPropertyChanged
{
	
	private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	
	private int _AppointmentId;
	
	private int _AvailableTimeId;
	
	private EntityRef<Appointment> _Appointment;
	
	private EntityRef<AvailableTime> _AvailableTime;
	
	public BookedAppointment()
	{
		this.Initialize();
	}
	
	/// <summary>
	/// Only the two ids carry DataMember, so a serialized copy holds the keys but neither linked
	/// object.
	/// </summary>
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AppointmentId", DbType="Int NOT NULL", IsPrimaryKey=true)]
	[DataMember(Order=1)]
	public int AppointmentId
	{
		get
		{
			return this._AppointmentId;
		}
		set
		{
			if ((this._AppointmentId != value))
			{
				if (this._Appointment.HasLoadedOrAssignedValue)
				{
					throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
				}
				this.SendPropertyChanging();
				this._AppointmentId = value;
				this.SendPropertyChanged("AppointmentId");
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AvailableTimeId", DbType="Int NOT NULL", IsPrimaryKey=true)]
	[DataMember(Order=2)]
	public int AvailableTimeId
	{
		get
		{
			return this._AvailableTimeId;
		}
		set
		{
			if ((this._AvailableTimeId != value))
			{
				if (this._AvailableTime.HasLoadedOrAssignedValue)
				{
					throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
				}
				this.SendPropertyChanging();
				this._AvailableTimeId = value;
				this.SendPropertyChanged("AvailableTimeId");
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Appointment_BookedAppointment", Storage="_Appointment", ThisKey="AppointmentId", OtherKey="id", IsForeignKey=true)]
	public Appointment Appointment
	{
		get
		{
			return this._Appointment.Entity;
		}
		set
		{
			Appointment previousValue = this._Appointment.Entity;
			// The test also passes when the reference was never loaded. So assigning null to a
			// fresh row still marks the reference as assigned and sets AppointmentId to 0.
			if (((previousValue != value) 
						|| (this._Appointment.HasLoadedOrAssignedValue == false)))
			{
				this.SendPropertyChanging();
				if ((previousValue != null))
				{
					// The reference is cleared before Remove because Appointment's detach callback
					// sets this property to null. With the reference already null, that call finds
					// nothing to change and returns at once.
					this._Appointment.Entity = null;
					previousValue.BookedAppointments.Remove(this);
				}
				this._Appointment.Entity = value;
				if ((value != null))
				{
					// The reference is set before Add, so when Appointment's attach callback
					// assigns this appointment back, the setter sees the same value and does
					// nothing.
					value.BookedAppointments.Add(this);
					// For an appointment not yet inserted, id is still 0, so 0 is the value copied
					// here.
					this._AppointmentId = value.id;
				}
				else
				{
					this._AppointmentId = default(int);
				}
				this.SendPropertyChanged("Appointment");
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AvailableTime_BookedAppointment", Storage="_AvailableTime", ThisKey="AvailableTimeId", OtherKey="id", IsForeignKey=true)]
	public AvailableTime AvailableTime
	{
		get
		{
			return this._AvailableTime.Entity;
		}
		set
		{
			AvailableTime previousValue = this._AvailableTime.Entity;
			if (((previousValue != value) 
						|| (this._AvailableTime.HasLoadedOrAssignedValue == false)))
			{
				this.SendPropertyChanging();
				if ((previousValue != null))
				{
					this._AvailableTime.Entity = null;
					previousValue.BookedAppointments.Remove(this);
				}
				this._AvailableTime.Entity = value;
				if ((value != null))
				{
					// The AvailableTime side follows the same order: add this row to its
					// BookedAppointments, then copy its id into AvailableTimeId.
					value.BookedAppointments.Add(this);
					this._AvailableTimeId = value.id;
				}
				else
				{
					this._AvailableTimeId = default(int);
				}
				this.SendPropertyChanged("AvailableTime");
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
		this._Appointment = default(EntityRef<Appointment>);
		this._AvailableTime = default(EntityRef<AvailableTime>);
	}
	
	[OnDeserializing()]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public void OnDeserializing(StreamingContext context)
	{
		// Resets both references to unloaded, because deserialization skips the constructor.
		this.Initialize();
	}
}
