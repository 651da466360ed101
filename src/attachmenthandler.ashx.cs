using System;
using System.Linq;
using System.Web;

/// <summary>
/// The links that sharepetphotos and sharerecords mail: attachmenthandler.ashx?id=ID answers the Photos row's file,
/// attachmenthandler.ashx?id=ID&amp;type=record the Records row's, with its mimetype and its filename as the download
/// name. An id with no row answers 404.
/// </summary>
public class attachmenthandler : IHttpHandler
{
    public bool IsReusable { get { return true; } }

    public void ProcessRequest(HttpContext context)
    {
        int id;
        int.TryParse(context.Request.QueryString["id"], out id);
        using (PetDataContext pdc = new PetDataContext())
        {
            var file = context.Request.QueryString["type"] == "record"
                ? pdc.Records.Where(r => r.id == id).Select(r => new { r.filename, r.mimetype, r.fileblob }).FirstOrDefault()
                : pdc.Photos.Where(p => p.id == id).Select(p => new { p.filename, p.mimetype, p.fileblob }).FirstOrDefault();
            if (file == null)
            {
                context.Response.StatusCode = 404;
                return;
            }
            context.Response.ContentType = file.mimetype;
            context.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + file.filename + "\"");
            if (file.fileblob != null)
            {
                context.Response.BinaryWrite(file.fileblob.ToArray());
            }
        }
    }
}
