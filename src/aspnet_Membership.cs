using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;
using System.Runtime.Serialization;

/// <summary>
/// The membership provider's table, mapped by its key only.
/// </summary>
[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.aspnet_Membership")]
[DataContract()]
public class aspnet_Membership : INotifyPropertyChanging, INotifyPropertyChanged
{
	
	/// <summary>
	/// A single shared args object with an empty property name serves every PropertyChanging
	/// notice.
	/// </summary>
	private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	
	/// <summary>
	/// Not database-generated, so the caller must set the key before the row is inserted.
	/// </summary>
	private Guid _UserId;
	
	public aspnet_Membership()
	{
		this.Initialize();
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
	[DataMember(Order=1)]
	public Guid UserId
	{
		get
		{
			return this._UserId;
		}
		set
		{
			if ((this._UserId != value))
			{
				this.SendPropertyChanging();
				this._UserId = value;
				this.SendPropertyChanged("UserId");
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
	/// Nothing to reset, because this class maps no associations.
	/// </summary>
	private void Initialize()
	{
	}
	
	[OnDeserializing()]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public void OnDeserializing(StreamingContext context)
	{
		this.Initialize();
	}
}
