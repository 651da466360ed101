/*
 * Session-guarded web methods return the logged-in user's pets as JSON and delete pet photos. Each
 * call reads the user id from Session["petlog"] and opens its own PetDataContext. Error cases come
 * back as plain-text strings rather than JSON. The read methods serialize anonymous projections
 * with JavaScriptSerializer. The delete methods queue removal of the PetPhoto link row and the
 * Photo row, then commit both in one SubmitChanges.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Services;

using System.Data;
using System.Data.Linq;


using System.Web.Security;
using System.Web.Script.Serialization;

public partial class userprofileservice : System.Web.Services.WebService {

    /// <summary>
    /// Serializing the query runs it and yields a JSON array, which is "[]" when no pet matches.
    /// Unlike getsavedpetinfo, photos and records here carry their file names.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public string getpetinformation(string petid)
    {
        string obj = string.Empty;
        if (Session["petlog"] == null)
            return "Please login first";

        JavaScriptSerializer jsonSer = new JavaScriptSerializer();
        using (PetDataContext petdb = new PetDataContext())
        {
            if (string.IsNullOrEmpty(petid))
            {
                return "Invalid pet information.";
            }

            // A non-numeric petid throws a FormatException here, which is not caught.
            int _petid = int.Parse(petid);

            // Matching on userid keeps other users' pets out. The format string has a leading
            // space, so a birth date of 5 March 2020 becomes " 03/05/2020".
            var pets = petdb.Pets.Where(p => p.id == _petid && p.userid == int.Parse(Session["petlog"].ToString())).Select(p => new
                    {
                        p.id,
                        p.petname,
                        p.pettypeid,
                        Dob = string.Format("{0: MM/dd/yyyy}", p.dob),
                        p.gender,
                        p.breedid,
                        p.immunization,
                        p.spayed,
                        p.note,
                        p.weight,
                        Photos = p.PetPhotos.Select(ph => new { ph.photoid, ph.Photo.filename }),
                        Records = p.PetRecords.Select(rec => new { rec.recordid, rec.Record.filename })
                    });
            obj = jsonSer.Serialize(pets);
                    
        }
        return obj;
        
    }

    /// <summary>
    /// Lists every pet of the session user, with the pet type name and only the ids of photos and
    /// records.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public string getsavedpetinfo()
    {
        string obj = string.Empty;
        if (Session["petlog"] == null) 
            return "Please login first";
        
        JavaScriptSerializer jsonSer = new JavaScriptSerializer();
        using (PetDataContext petDb = new PetDataContext())
        {
            int _userid = int.Parse(Session["petlog"].ToString());
            var pets = petDb.Pets.Where(p => p.userid == _userid)
                                 .Select(p => new
                               {
                                   p.id,
                                   p.petname,
                                   p.pettypeid,
                                   p.PetType.pettype,
                                   Dob = string.Format("{0: MM/dd/yyyy}", p.dob),
                                   p.gender,
                                   p.breedid,
                                   p.immunization,
                                   p.spayed,
                                   p.note,
                                   p.weight,
                                   Photos = p.PetPhotos.Select(ph => new { ph.photoid }),
                                   Records = p.PetRecords.Select(rec => new { rec.recordid })
                               });

            obj = jsonSer.Serialize(pets);
        }
        return obj;
    }

    [WebMethod(EnableSession = true)]
    public string deletephoto(string photoid)
    {
        // Parsing comes before the login check, so a bad photoid throws even when no one is logged
        // in.
        int _photoid = int.Parse(photoid);
        if (Session["petlog"] == null)
        {
            return "Please login first";
        }
        try
        {
            using (PetDataContext petdb = new PetDataContext())
            {
                // First throws when the photo is not linked to one of this user's pets, and the
                // catch below returns that as "Error : " text.
                PetPhoto _photo = petdb.PetPhotos.Where(p => p.photoid == _photoid && p.Pet.userid == int.Parse(Session["petlog"].ToString())).First();
                petdb.PetPhotos.DeleteOnSubmit(_photo);
                Photo _pho = petdb.Photos.Where(p => p.id == _photoid).First();
                petdb.Photos.DeleteOnSubmit(_pho);
                // Both deletions are committed together, so if either fails, neither is applied.
                petdb.SubmitChanges();
            }
        }
        catch (Exception ex)
        {
            return "Error : " + ex.Message;
        }

        return "Photo deleted";
    }

    [WebMethod(EnableSession = true)]
    public string deleteclientpetphoto(string photoid)
    {
        int _photoid = int.Parse(photoid);
        if (Session["petlog"] == null)
        {
            return "Please login first";
        }
        try
        {
            using (PetDataContext petdb = new PetDataContext())
            {
                try
                {
                    // The empty catch lets a photo with no PetPhoto link still reach the Photo
                    // delete below.
                    PetPhoto _photo = petdb.PetPhotos.Where(p => p.photoid == _photoid).First();
                    petdb.PetPhotos.DeleteOnSubmit(_photo);
                }
                catch (Exception)
                {
                }
                // A photo that is linked to a pet is deleted only for the pet's owner.
                Photo _pho = petdb.Photos.Where(p => p.id == _photoid && p.PetPhotos.All(pp => pp.Pet.userid == int.Parse(Session["petlog"].ToString()))).First();
                // All over an empty set is true, so a photo with no links passes the owner test.
                petdb.Photos.DeleteOnSubmit(_pho);
                petdb.SubmitChanges();
            }
        }
        catch (Exception ex)
        {
            return "Error : " + ex.Message;
        }
        return "Photo deleted";
    }
}
