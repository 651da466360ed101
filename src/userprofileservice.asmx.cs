/*
 * Saves a pet for the logged-in owner from a JSON string, then links photo and medical-record ids
 * to it. The owner id comes from the "petlog" session value, so the call is refused as plain text
 * when it is absent. The pet is loaded when "currentpetid" is given or created otherwise;
 * non-empty fields are copied onto it and saved. After that save, each listed photo and record id
 * gets a link row if none exists yet. Any exception inside the try is returned as an "Error : "
 * string instead of being thrown.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.Script.Serialization; // for passing anonymous JSON

[WebService(Namespace = "http://tempuri.org/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
[System.Web.Script.Services.ScriptService]
public partial class userprofileservice : System.Web.Services.WebService {
    /// <summary>
    /// Session must be enabled because the owner id is read from Session["petlog"].
    /// </summary>
    [WebMethod(EnableSession = true)]
	public string updatepetinformation(string items) {
        JavaScriptSerializer serializer = new JavaScriptSerializer();
        // The JSON object becomes a string-keyed dictionary; every field read below with Trim()
        // must be present as a string, or the exception is turned into the error string.
        dynamic objItem = serializer.Deserialize<dynamic>(items);
        // Check if log in .. 
        if (Session["petlog"] == null) { return "Please login first"; }
        Pet p = null;
        PetPhoto photo = null;
        PetRecord record = null;
        string result;
        try {
            using (PetDataContext _db = new PetDataContext()) {
                p = new Pet();
                int petid = -1;
                int ownerid = int.Parse(Session["petlog"].ToString());
                // Determine if new or update
                if (!string.IsNullOrEmpty(objItem["currentpetid"].Trim())) {
                    // The query matches both the pet id and the session owner, so First throws
                    // when the pet belongs to someone else or does not exist.
                    petid = int.Parse(objItem["currentpetid"].Trim());
                    p = _db.Pets.Where(y => y.id == petid && y.userid == ownerid).First();
                }
                // Set owner
                p.userid = ownerid;
                // Set Basic Pet Information
                if (!string.IsNullOrEmpty(objItem["txt_petname"].Trim())) { p.petname = objItem["txt_petname"].Trim(); }
                // DateTime.Parse and the int and decimal parses use the server's current culture;
                // unparsable text ends in the error string.
                if (!string.IsNullOrEmpty(objItem["txt_petdob"].Trim())) { p.dob = DateTime.Parse(objItem["txt_petdob"].Trim()); }
                if (!string.IsNullOrEmpty(objItem["ddl_gender"].Trim())) { p.gender = objItem["ddl_gender"].Trim(); }
                if (!string.IsNullOrEmpty(objItem["ddl_pettype"].Trim())) { p.pettypeid = int.Parse(objItem["ddl_pettype"].Trim()); }
                if (!string.IsNullOrEmpty(objItem["ddl_breed"].Trim())) { p.breedid = int.Parse(objItem["ddl_breed"].Trim()); }

                // Sets Pet Details
                // Immunization
                if (!string.IsNullOrEmpty(objItem["txt_immuni"].Trim())) { p.immunization = objItem["txt_immuni"].Trim(); }
                // Spaded or Neutured?
                if (!string.IsNullOrEmpty(objItem["txt_spayed"].Trim())) { p.spayed = objItem["txt_spayed"].Trim(); }
                // Notes 
                if (!string.IsNullOrEmpty(objItem["txt_addanote"].Trim())) { p.note = objItem["txt_addanote"].Trim(); }
                // Weight
                if (!string.IsNullOrEmpty(objItem["txt_weight"].Trim())) { p.weight = decimal.Parse(objItem["txt_weight"].Trim()); }
                // Add a note?
                if (!string.IsNullOrEmpty(objItem["txt_addanote"].Trim())) { p.note = objItem["txt_addanote"].Trim(); }

                // petid stays -1 only when no id was sent; a loaded pet is already tracked by the
                // context, so SubmitChanges updates it without InsertOnSubmit.
                if (petid < 0) {
                    _db.Pets.InsertOnSubmit(p);
                }
                // The pet is submitted before linking so p.id is available for the new link rows.
                _db.SubmitChanges();

                // Link photos
                if (objItem.ContainsKey("photos"))
                {
                    foreach (var obj in objItem["photos"])
                    {
                        // "photos" is enumerated as key/value pairs, so it is a JSON object whose
                        // values are ids, e.g. {"a":"12"} links photo 12.
                        int __photoid = int.Parse(obj.Value.ToString());
                        // An existing row for this photo id is only fetched and left unchanged; a
                        // new one gets this pet's id and is submitted at once.
                        if (_db.PetPhotos.Where(pp => pp.photoid == __photoid).Count() > 0)
                        { photo = _db.PetPhotos.Where(pp => pp.photoid == __photoid).First(); }
                        else
                        {
                            photo = new PetPhoto() { petid = p.id, photoid = __photoid };
                            _db.PetPhotos.InsertOnSubmit(photo);
                            _db.SubmitChanges();
                        }
                    }
                }

                // Medical Records
                if (objItem.ContainsKey("records"))
                {
                    foreach (var obj in objItem["records"])
                    {
                        // Records follow the same rule as photos: existing record ids are left as
                        // they are, unknown ones get a new row tied to this pet.
                        int __recordid = int.Parse(obj.Value.ToString());
                        if (_db.PetRecords.Where(pr => pr.recordid == __recordid).Count() > 0)
                        { record = _db.PetRecords.Where(pr => pr.recordid == __recordid).First(); }
                        else
                        {
                            record = new PetRecord() { petid = p.id, recordid = __recordid };
                            _db.PetRecords.InsertOnSubmit(record);
                            _db.SubmitChanges();
                        }
                    }
                }

            }
            result = "Successfully saved .. ";
        } 
        catch (Exception ex) {
            // Only the exception message reaches the caller.
            result = "Error : " + ex.Message;
        }
        return result;
    }
}
