using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;
using System.Runtime.Serialization;

/// <summary>
/// The Users table, mapped by its key only.
/// </summary>
[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Users")]
[DataContract()]
public class Users : INotifyPropertyChanging, INotifyPropertyChanged
{
	
	/// <summary>
	/// A single shared args object with an empty property name serves every PropertyChanging
	/// notice.
	/// </summary>
	private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	
	private int _id;
	
	public Users()
	{
		this.Initialize();
	}
	
	/// <summary>
	/// Database-generated identity that is read back after insert (AutoSync.OnInsert). A new object
	/// holds 0 until SubmitChanges.
	/// </summary>
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
	[DataMember(Order=1)]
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
