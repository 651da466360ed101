/*
 * Declares the WCF contract for a JSON web service about pet-care professionals. It covers looking
 * up categories and finding professionals by category, address or coordinates, turning an address
 * into a location, creating accounts and logging in, reading a professional's calendar, booking
 * appointments, and handling professional images, appointments, and featured and favorite lists.
 * Operations marked WebGet answer HTTP GET and take their arguments from the query string under
 * the default URI template. The two WebInvoke operations default to POST and take a JSON body. No
 * state or call order is declared here; ids such as catid, loginid and professionalid are what tie
 * the operations together.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Web;
using System;

[ServiceContract]
public interface IPetService
{

    /// <summary>
    /// WrappedRequest on a GET only changes the response in practice, since the arguments come from
    /// the URI: the result is sent as bare JSON rather than inside a wrapper object.
    /// </summary>
    [OperationContract]
    [WebGet(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
    Type[] GetCategories();

    [OperationContract]
    [WebGet(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
    ResultItem[] GetProfessionalsByCategory(int catid);

    [OperationContract]
    [WebGet(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
    ResultItem[] GetClosestProfessionalsFromAddress(string address, int catid);

    [OperationContract]
    [WebGet(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
    ResultItem[] GetClosestProfessionalsFromLatLong(Double lat, Double longg, int catid);

    [OperationContract]
    [WebGet(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
    LatLong GetAddressLocation(string address);

    /// <summary>
    /// With the Wrapped style, the request body is one JSON object whose members are named after
    /// the parameters (email, password and so on), and the result comes back inside an object keyed
    /// by the operation name followed by Result.
    /// </summary>
    [OperationContract]
    [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
    LoginCreateResult CreateLogin(string email, string password, string firstname, string lastname, string phone, bool isprovider);

    [OperationContract]
    [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
    LoginCreateResult Login(string email, string password);

    [OperationContract]
    [WebGet(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
    ProfessionalDay[] GetProfessionalCalendar(int professionalid, DateTime start, DateTime finish);

    /// <summary>
    /// On this GET operation, reasonids arrives as a single query-string value rather than an
    /// array. If dob is left out of the query, the nullable parameter keeps its default of null.
    /// </summary>
    [OperationContract]
    [WebGet(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
    BookingResult BookAppointments(int avtimeid, int loginid, string reasonids, string petType, string specialInstructionstring, string petName, string petWeight, string petGender, string breed, string temperament, DateTime? dob);
    BookingResult BookAppointments(int avtimeid, int loginid, int[] reasonids, string petType, string specialInstruction, string petName, string petWeight, string petGender, string breed, string temperament, DateTime? dob);

    [OperationContract]
    [WebGet(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
    void EditProfessionalImage(int professionalid, byte[] imagebinary);

    [OperationContract]
    [WebGet(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
    byte[] GetProfessionalImage(int professionalid, bool getSmallImage);

    [OperationContract]
    [WebGet(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
    AppointmentInfo[] GetAppointments(int loginid);

    [OperationContract]
    [WebGet(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
    ResultItem[] GetFeaturedProfessionals();

    [OperationContract]
    [WebGet(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
    ResultItem[] GetFavoriteProfessionals(int loginid);

}
