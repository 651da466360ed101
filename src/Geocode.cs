/*
 * Converts a free-text address into a latitude and longitude through a JSON geocoding service. It
 * also keeps one geography point per professional in a locations table, which it inserts, updates,
 * reads and deletes. Points go to SQL Server as WKT text built by PointText and are parsed there
 * with STGeomFromText. The list methods join professionals to locations and accounts and map each
 * row onto ResultItem with the data context's Translate, so the column aliases in their SELECT
 * lists have to match ResultItem's members. The class holds no fields, and each method opens its
 * own connection, so calls need no particular order.
 */
using System;
using System.Net;
using System.Web.Script.Serialization;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

public class Geocode
{
    /// <summary>
    /// Returns true and a filled location when the response has a Placemark, otherwise false with
    /// location null. The download is synchronous, and errors from WebClient or from the JSON parse
    /// are not caught here, so they reach the caller as exceptions.
    /// </summary>
    public bool GetGeography(String address, out LatLong location)
    {
        string key = "YOUR_GOOGLE_MAPS_API_KEY";
        // The base URL comes from the GoogleGeocoderUrl app setting and the address is
        // percent-escaped, with null sent as an empty query; for example "12 Main St" becomes
        // q=12%20Main%20St.
        string url = System.Configuration.ConfigurationManager.AppSettings["GoogleGeocoderUrl"] + "?q=" + Uri.EscapeDataString(address ?? string.Empty) + "&output=json&sensor=false&key=" + key;

        string responsestring;
        using (WebClient wc = new WebClient())
            responsestring = wc.DownloadString(url);

        JavaScriptSerializer js = new JavaScriptSerializer();
        // DeserializeObject yields Dictionary<string, object> for JSON objects and object[] for
        // arrays, which is what the casts below assume; dynamic lets ContainsKey be called on the
        // result without a cast.
        dynamic parsedResult = js.DeserializeObject(responsestring);

        // An address that the geocoder cannot place comes back without a Placemark.
        if (!parsedResult.ContainsKey("Placemark"))
        {
            location = null;
            return false;
        }
        // Only the first placemark is used when the service returns several. An empty Placemark
        // array throws IndexOutOfRangeException here, and a response of any other shape fails in
        // the casts.
        var placemark = ((object[])parsedResult["Placemark"])[0];
        // Only the first two coordinate entries are read; any further entries are ignored.
        object[] plocation = (object[])((Dictionary<string, Object>)((Dictionary<string, Object>)placemark)["Point"])["coordinates"];

        // Coordinates come in [longitude, latitude] order. The serializer gives Decimal, or Int32
        // for a whole number, so they are converted rather than unboxed.
        double latitude = Convert.ToDouble(plocation[1]);
        double longitude = Convert.ToDouble(plocation[0]);

        location = new LatLong();
        location.latitude = latitude;
        location.longitude = longitude;

        return true;
    }

    /// <summary>
    /// The WKT text of a point: longitude first, with a point as the decimal separator whatever the culture.
    /// </summary>
    private static string PointText(LatLong g)
    {
        // For latitude 47.5 and longitude -122.25 this gives "POINT(-122.25 47.5)".
        return "POINT(" + g.longitude.ToString(CultureInfo.InvariantCulture) + " " + g.latitude.ToString(CultureInfo.InvariantCulture) + ")";
    }

    /// <summary>
    /// Acts as an upsert: it looks up the id of the professional's location row, inserts a new row
    /// when there is none, and otherwise overwrites that row's location. If several rows share the
    /// professional id, ExecuteScalar yields the first id returned and only that row is changed.
    /// </summary>
    public void SetProfessionalGeography(int professionalid, LatLong g)
    {
        using (SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["PetAppointmentsConnectionString"].ConnectionString))
        {
            conn.Open();
            SqlCommand query = new SqlCommand("SELECT id FROM locations WHERE professionalid=@professionalid", conn);
            SqlParameter pid = new SqlParameter("professionalid", professionalid);
            query.Parameters.Add(pid);
            // ExecuteScalar returns null when the SELECT finds no row, and the int? cast keeps it
            // as null, which selects the insert branch.
            int? id = (int?)query.ExecuteScalar();
            if (id == null)
            {
                SqlCommand insert = new SqlCommand("INSERT INTO locations (professionalid, location) VALUES (@professionalid,geography::STGeomFromText(@location,4326))", conn);
                // A fresh parameter is made because an SqlParameter already held by the query's
                // collection cannot be added to a second command's collection.
                pid = new SqlParameter("professionalid", professionalid);
                insert.Parameters.Add(pid);
                // With a size of 50 set, SqlClient truncates any longer WKT text before
                // STGeomFromText sees it.
                SqlParameter point = new SqlParameter("location", System.Data.SqlDbType.NVarChar, 50);
                // 4326 is the WGS 84 SRID.
                point.Value = PointText(g);
                insert.Parameters.Add(point);
                insert.ExecuteNonQuery();
            }
            else
            {
                SqlCommand update = new SqlCommand("UPDATE locations SET location=geography::STGeomFromText(@location,4326) WHERE id=@locationid", conn);
                SqlParameter point = new SqlParameter("location", System.Data.SqlDbType.NVarChar, 50);
                point.Value = PointText(g);
                update.Parameters.Add(point);
                SqlParameter lid = new SqlParameter("locationid", (int)id);
                update.Parameters.Add(lid);
                update.ExecuteNonQuery();
            }
            conn.Close();
        }
    }

    /// <summary>
    /// Reads the Lat and Long properties of the stored geography, which SQL Server returns as float
    /// and so unbox as double. When several rows match, the first one read is used; a row whose
    /// location is NULL gives DBNull, which the double casts reject with InvalidCastException.
    /// </summary>
    public LatLong GetProfessionalLocation(int professionalid)
    {
        using (SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["PetAppointmentsConnectionString"].ConnectionString))
        {
            conn.Open();
            SqlCommand query = new SqlCommand("SELECT location.Lat, location.Long FROM locations WHERE professionalid=@professionalid", conn);
            SqlParameter pid = new SqlParameter("professionalid", professionalid);
            query.Parameters.Add(pid);
            SqlDataReader reader = query.ExecuteReader();
            LatLong latlong = null;
            // A professional with no location row has no location: null.
            if (reader.Read())
            {
                latlong = new LatLong();
                latlong.latitude = (double)reader.GetValue(0);
                latlong.longitude = (double)reader.GetValue(1);
            }
            conn.Close();
            return latlong;
        }
    }

    /// <summary>
    /// Removes every location row of the professional; when there is none the DELETE affects zero
    /// rows and no error is raised.
    /// </summary>
    public void DeleteProfessionalLocation(int professionalid)
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["PetAppointmentsConnectionString"].ConnectionString);
        conn.Open();
        SqlCommand query = new SqlCommand("DELETE FROM locations WHERE professionalid=@professionalid", conn);
        SqlParameter pid = new SqlParameter("professionalid", professionalid);
        query.Parameters.Add(pid);
        query.ExecuteNonQuery();
        conn.Close();
    }

    /// <summary>
    /// Lists activated professionals whose account has the given type id, nearest first. STDistance
    /// on SRID 4326 geography values is measured in meters, so distance is the meter distance from
    /// the given point. The inner joins drop professionals with no location row, and a professional
    /// with several location or matching accounttypes rows appears once per combination.
    /// </summary>
    public List<ResultItem> GetClosestProfessionals(LatLong location, int catid)
    {
        SqlParameter point = new SqlParameter("location", System.Data.SqlDbType.NVarChar, 50);
        point.Value = PointText(location);
        SqlParameter category = new SqlParameter("catid", System.Data.SqlDbType.Int);
        category.Value = catid;


        using (var dataContext = new PetDataContext())
        {
            dataContext.Connection.Open();
            // In T-SQL, + with a NULL operand yields NULL under the default settings, so a missing
            // city, state or zip makes address2 NULL.
            SqlCommand query = new SqlCommand("SELECT professionals.id, accounts.name, professionals.firstname, professionals.lastname, accounts.street as address1, " +
                        "+' '+accounts.city+', '+accounts.state+' '+accounts.zip as address2, " +
                        "locations.location.Lat as latitude, locations.location.Long as longitude, " +
                        "locations.location.STDistance( geography::STGeomFromText(@location,4326)) as distance " +
                        "FROM professionals INNER JOIN locations ON locations.professionalid = professionals.id " +
                        "INNER JOIN accounts ON professionals.accountid = accounts.id " +
                        "INNER JOIN accounttypes ON accounttypes.accountid = accounts.id " +
                        "WHERE accounttypes.typeid = @catid " +
                        "AND accounts.activated = 1 " +
                        "ORDER BY distance", (SqlConnection)dataContext.Connection);
            query.Parameters.Add(point);
            query.Parameters.Add(category);
            var result = dataContext.Translate<ResultItem>(query.ExecuteReader());
            // Translate reads the reader lazily, so ToList has to run before the using block
            // disposes the context and its connection.
            return result.ToList();
        }
    }

    /// <summary>
    /// Returns the same columns as GetClosestProfessionals without distance, with no activated
    /// filter and no ORDER BY, so inactive accounts are included and row order is left to the
    /// server.
    /// </summary>
    public List<ResultItem> GetProfessionalsByCategory(int catid)
    {
        SqlParameter category = new SqlParameter("catid", System.Data.SqlDbType.Int);
        category.Value = catid;

        using (var dataContext = new PetDataContext())
        {
            dataContext.Connection.Open();
            SqlCommand query = new SqlCommand("SELECT professionals.id, accounts.name, professionals.firstname, professionals.lastname, accounts.street as address1, " +
                        "+' '+accounts.city+', '+accounts.state+' '+accounts.zip as address2, " +
                        "locations.location.Lat as latitude, locations.location.Long as longitude " +
                        "FROM professionals INNER JOIN locations ON locations.professionalid = professionals.id " +
                        "INNER JOIN accounts ON professionals.accountid = accounts.id " +
                        "INNER JOIN accounttypes ON accounttypes.accountid = accounts.id " +
                        "WHERE accounttypes.typeid = @catid", (SqlConnection)dataContext.Connection);
            query.Parameters.Add(category);
            var result = dataContext.Translate<ResultItem>(query.ExecuteReader());
            return result.ToList();
        }
    }

    /// <summary>
    /// Returns every professional that has a location row and an account, with no filter, parameter
    /// or ordering.
    /// </summary>
    public List<ResultItem> GetFeaturedProfessionals()
    {
        using (var dataContext = new PetDataContext())
        {
            dataContext.Connection.Open();
            SqlCommand query = new SqlCommand("SELECT professionals.id, accounts.name, professionals.firstname, professionals.lastname, accounts.street as address1, " +
                "+' '+accounts.city+', '+accounts.state+' '+accounts.zip as address2, " +
                "locations.location.Lat as latitude, locations.location.Long as longitude " +
                "FROM professionals INNER JOIN locations ON locations.professionalid = professionals.id " +
                "INNER JOIN accounts ON professionals.accountid = accounts.id", (SqlConnection)dataContext.Connection);
            var result = dataContext.Translate<ResultItem>(query.ExecuteReader());
            return result.ToList();
        }
    }

    /// <summary>
    /// Matches loginid against professionalsclients.accountid, so a row comes back for each client
    /// link of that account to a professional, times that professional's location rows.
    /// </summary>
    public List<ResultItem> GetFavoriteProfessionals(int loginid)
    {
        SqlParameter login = new SqlParameter("loginid", System.Data.SqlDbType.Int);
        login.Value = loginid;

        using (var dataContext = new PetDataContext())
        {
            dataContext.Connection.Open();
            // This selects an address column, not address1/address2. A favorite is a professional
            // the user is a client of.
            SqlCommand query = new SqlCommand("SELECT professionals.id, accounts.name, professionals.firstname, professionals.lastname, accounts.street+' '+accounts.city+' '+accounts.state+' '+accounts.zip as address, " +
                        "locations.location.Lat as latitude, locations.location.Long as longitude " +
                        "FROM professionals INNER JOIN locations ON locations.professionalid = professionals.id " +
                        "INNER JOIN accounts ON professionals.accountid = accounts.id " +
                        "INNER JOIN professionalsclients ON professionalsclients.professionalid = professionals.id " +
                        "WHERE professionalsclients.accountid = @loginid", (SqlConnection)dataContext.Connection);
            query.Parameters.Add(login);
            var result = dataContext.Translate<ResultItem>(query.ExecuteReader());
            return result.ToList();
        }
    }

}
