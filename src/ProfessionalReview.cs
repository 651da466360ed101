/*
 * Maps one ProfessionalReviews row as a set of plain columns with no EntityRef or EntitySet.
 * Nothing here loads the appointment it refers to or keeps any collection in step. Each setter
 * compares the new value, raises PropertyChanging, writes the field, and raises PropertyChanged
 * with the property's name. Only the id is filled in by the database.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;
using System.Runtime.Serialization;

/// <summary>
/// An owner's review of an appointment: two ratings from 1 to 5 and a comment.
/// </summary>
[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ProfessionalReviews")]
[DataContract()]
public class ProfessionalReview : INotifyPropertyChanging, INotifyPropertyChanged
{
	
	private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	
	private int _id;
	
	private int _appointmentid;
	
	private int _RatingRecommend;
	
	private int _RatingWaitTime;
	
	private string _comment;
	
	private bool _useUserName;
	
	private DateTime _occurred;
	
	public ProfessionalReview()
	{
		this.Initialize();
	}
	
	/// <summary>
	/// id is an identity column, so it is not sent on insert. AutoSync.OnInsert copies the
	/// generated value back after SubmitChanges, so id reads 0 until then.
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
	
	/// <summary>
	/// appointmentid is a bare int with no association. Unlike the foreign-key setters in the other
	/// classes it never throws, and nothing in this class checks that the appointment exists.
	/// </summary>
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_appointmentid", DbType="Int NOT NULL")]
	[DataMember(Order=2)]
	public int appointmentid
	{
		get
		{
			return this._appointmentid;
		}
		set
		{
			if ((this._appointmentid != value))
			{
				this.SendPropertyChanging();
				this._appointmentid = value;
				this.SendPropertyChanged("appointmentid");
			}
		}
	}
	
	/// <summary>
	/// The setters store any int, and neither rating is limited to a range here.
	/// </summary>
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RatingRecommend", DbType="Int NOT NULL")]
	[DataMember(Order=3)]
	public int RatingRecommend
	{
		get
		{
			return this._RatingRecommend;
		}
		set
		{
			if ((this._RatingRecommend != value))
			{
				this.SendPropertyChanging();
				this._RatingRecommend = value;
				this.SendPropertyChanged("RatingRecommend");
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RatingWaitTime", DbType="Int NOT NULL")]
	[DataMember(Order=4)]
	public int RatingWaitTime
	{
		get
		{
			return this._RatingWaitTime;
		}
		set
		{
			if ((this._RatingWaitTime != value))
			{
				this.SendPropertyChanging();
				this._RatingWaitTime = value;
				this.SendPropertyChanged("RatingWaitTime");
			}
		}
	}
	
	/// <summary>
	/// The comment column is NVarChar(MAX) and nullable, so it can store both null and long texts.
	/// </summary>
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_comment", DbType="NVarChar(MAX)")]
	[DataMember(Order=5)]
	public string comment
	{
		get
		{
			return this._comment;
		}
		set
		{
			if ((this._comment != value))
			{
				this.SendPropertyChanging();
				this._comment = value;
				this.SendPropertyChanged("comment");
			}
		}
	}
	
	/// <summary>
	/// useUserName and occurred are NOT NULL value types, so a new review writes false and
	/// default(DateTime) unless they are set. That default lies before the earliest value the SQL
	/// datetime type accepts.
	/// </summary>
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_useUserName", DbType="Bit NOT NULL")]
	[DataMember(Order=6)]
	public bool useUserName
	{
		get
		{
			return this._useUserName;
		}
		set
		{
			if ((this._useUserName != value))
			{
				this.SendPropertyChanging();
				this._useUserName = value;
				this.SendPropertyChanged("useUserName");
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_occurred", DbType="DateTime NOT NULL")]
	[DataMember(Order=7)]
	public DateTime occurred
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
	/// Empty because the class holds no references or sets to prepare. OnDeserializing still calls
	/// it.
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
