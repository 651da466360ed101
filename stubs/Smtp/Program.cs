// Stand-in for a mail server, for this machine only: it takes SMTP on 127.0.0.1 (Mono's SmtpClient sends over the
// network whatever web.config's deliveryMethod says) and writes each message as a .eml file to a folder, as a
// pickup directory would. Usage: Smtp <port> <folder>
using System.Net;
using System.Net.Sockets;
using System.Text;

var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
string folder = Path.GetFullPath(args[1]);
Directory.CreateDirectory(folder);
listener.Start();
Console.WriteLine("SMTP stand-in listening on 127.0.0.1:" + args[0] + ", writing to " + folder);
while (true)
{
    var client = listener.AcceptTcpClient();
    new Thread(() => Session(client)) { IsBackground = true }.Start();
}

void Session(TcpClient client)
{
    using (client)
    using (var stream = client.GetStream())
    using (var reader = new StreamReader(stream, Encoding.UTF8))
    using (var writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\r\n", AutoFlush = true })
    {
        writer.WriteLine("220 localhost SMTP stand-in");
        for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
        {
            string command = line.Length < 4 ? line.ToUpperInvariant() : line.Substring(0, 4).ToUpperInvariant();
            switch (command)
            {
                case "EHLO": case "HELO": writer.WriteLine("250 localhost"); break;
                case "DATA":
                    writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                    var message = new StringBuilder();
                    for (string data = reader.ReadLine(); data != null && data != "."; data = reader.ReadLine())
                        message.Append(data.StartsWith("..") ? data.Substring(1) : data).Append("\r\n");
                    File.WriteAllText(Path.Combine(folder, DateTime.UtcNow.ToString("yyyyMMddHHmmssfff") + "-" + Guid.NewGuid().ToString("N") + ".eml"), message.ToString());
                    writer.WriteLine("250 OK");
                    break;
                case "QUIT": writer.WriteLine("221 Bye"); return;
                default: writer.WriteLine("250 OK"); break;
            }
        }
    }
}
