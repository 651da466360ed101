/*
 * Declares GoogleMarker, a class whose only member is an empty parameterless constructor.
 */
using System.Web;
using System.Web.SessionState;

public class GoogleMarker
{
    public GoogleMarker()
    {
    }
}
