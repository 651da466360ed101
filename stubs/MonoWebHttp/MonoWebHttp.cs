// Stand-in for the parts of .NET's WCF webHttp that Mono lacks, joined to an endpoint through web.config
// (<extensions><behaviorExtensions> and an endpoint behaviour). It reads a Wrapped JSON body with several members,
// Nullable and byte[] query-string values, answers an operation's exception with an HTTP 400 error page instead of
// a fault message (which Mono's JSON encoder cannot write), and runs each operation outside the ambient
// transaction that Mono's dispatcher leaves behind.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;
using System.Text;
using System.Web;
using System.Xml;

public class MonoWebHttpBehavior : WebHttpBehavior
{
    protected override IDispatchMessageFormatter GetRequestDispatchFormatter(OperationDescription operation, ServiceEndpoint endpoint)
    {
        var parameters = operation.Messages[0].Body.Parts.OrderBy(p => p.Index).ToArray();
        bool get = operation.Behaviors.Find<WebGetAttribute>() != null;
        bool special = get
            ? parameters.Any(p => p.Type == typeof(byte[]) || Nullable.GetUnderlyingType(p.Type) != null)
            : parameters.Length > 1;
        if (!special) return base.GetRequestDispatchFormatter(operation, endpoint);
        return new RequestFormatter(parameters, get, GetQueryStringConverter(operation));
    }

    public override void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
    {
        base.ApplyDispatchBehavior(endpoint, endpointDispatcher);
        endpointDispatcher.DispatchRuntime.MessageInspectors.Add(new NoAmbientTransaction());
    }

    protected override void AddServerErrorHandlers(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
    {
        endpointDispatcher.ChannelDispatcher.ErrorHandlers.Add(new ErrorPage());
    }

    /// <summary>Reads the operation's parameters from the query string, or from the members of a JSON body.</summary>
    class RequestFormatter : IDispatchMessageFormatter
    {
        readonly MessagePartDescription[] parameters;
        readonly bool get;
        readonly QueryStringConverter converter;

        public RequestFormatter(MessagePartDescription[] parameters, bool get, QueryStringConverter converter)
        {
            this.parameters = parameters;
            this.get = get;
            this.converter = converter;
        }

        public void DeserializeRequest(Message message, object[] values)
        {
            if (get)
            {
                var query = HttpUtility.ParseQueryString(message.Headers.To.Query);
                for (int i = 0; i < parameters.Length; i++)
                    values[i] = FromQuery(query[parameters[i].Name], parameters[i].Type);
                return;
            }
            var members = new Dictionary<string, string>(StringComparer.Ordinal);
            using (var body = message.GetReaderAtBodyContents())
            {
                body.ReadStartElement("root");
                while (body.NodeType == XmlNodeType.Element)
                    members[body.LocalName] = body.ReadOuterXml();
            }
            for (int i = 0; i < parameters.Length; i++)
            {
                string json;
                if (!members.TryGetValue(parameters[i].Name, out json)) continue;
                var reader = JsonReaderWriterFactory.CreateJsonReader(Encoding.UTF8.GetBytes(ToJson(json)), XmlDictionaryReaderQuotas.Max);
                values[i] = new DataContractJsonSerializer(parameters[i].Type).ReadObject(reader);
            }
        }

        /// <summary>A member of the body, taken back from the JSON reader's XML to JSON text.</summary>
        static string ToJson(string memberXml)
        {
            var stream = new MemoryStream();
            using (var writer = JsonReaderWriterFactory.CreateJsonWriter(stream, Encoding.UTF8, false))
            {
                var reader = XmlReader.Create(new StringReader(memberXml));
                reader.MoveToContent();
                writer.WriteStartElement("root");
                for (bool attribute = reader.MoveToFirstAttribute(); attribute; attribute = reader.MoveToNextAttribute())
                    if (reader.LocalName == "type") writer.WriteAttributeString("type", reader.Value);
                reader.MoveToElement();
                if (!reader.IsEmptyElement)
                {
                    reader.Read();
                    while (!reader.EOF && reader.NodeType != XmlNodeType.EndElement) writer.WriteNode(reader, false);
                }
                writer.WriteEndElement();
            }
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        object FromQuery(string value, Type type)
        {
            var underlying = Nullable.GetUnderlyingType(type);
            if (underlying != null) return string.IsNullOrEmpty(value) ? null : FromQuery(value, underlying);
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(byte[])) return Convert.FromBase64String(value);
            return converter.ConvertStringToValue(value, type);
        }

        public Message SerializeReply(MessageVersion messageVersion, object[] parameters, object result)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Mono's dispatcher leaves an ambient transaction on its thread after an operation; a later operation on that
    /// thread would run inside it (LINQ to SQL and SqlClient enlist) and its changes would never commit.
    /// </summary>
    class NoAmbientTransaction : IDispatchMessageInspector
    {
        public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
        {
            System.Transactions.Transaction.Current = null;
            return null;
        }

        public void BeforeSendReply(ref Message reply, object correlationState) { }
    }

    /// <summary>An operation's exception answers HTTP 400 with the short error page of .NET's webHttp.</summary>
    class ErrorPage : IErrorHandler
    {
        public bool HandleError(Exception error)
        {
            Console.Error.WriteLine(error);
            return true;
        }

        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            const string page = "<html><head><title>Request Error</title></head><body><h1>Request Error</h1>" +
                "<p>The server encountered an error processing the request. See server logs for more details.</p></body></html>";
            fault = Message.CreateMessage(version, null, XmlReader.Create(new StringReader(page)));
            fault.Properties[WebBodyFormatMessageProperty.Name] = new WebBodyFormatMessageProperty(WebContentFormat.Xml);
            var response = new HttpResponseMessageProperty { StatusCode = HttpStatusCode.BadRequest };
            response.Headers[HttpResponseHeader.ContentType] = "text/html";
            fault.Properties[HttpResponseMessageProperty.Name] = response;
        }
    }
}

/// <summary>
/// The same ambient transaction stays on the ASP.NET thread that ran a WCF operation, where a later page or ASMX request
/// would run inside it; this module, in web.config's modules, clears it as each request begins.
/// </summary>
public class NoAmbientTransactionModule : System.Web.IHttpModule
{
    public void Init(System.Web.HttpApplication application)
    {
        application.BeginRequest += (sender, e) => System.Transactions.Transaction.Current = null;
    }

    public void Dispose() { }
}

/// <summary>The web.config element that adds MonoWebHttpBehavior to an endpoint.</summary>
public class MonoWebHttpElement : BehaviorExtensionElement
{
    public override Type BehaviorType { get { return typeof(MonoWebHttpBehavior); } }

    protected override object CreateBehavior() { return new MonoWebHttpBehavior(); }
}
