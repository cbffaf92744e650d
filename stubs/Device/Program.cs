// Stand-in for the phone's launcher and the user: starts the app on the device and hands it commands from standard input.
// --data DIR: the phone's data folder; --server URL: the agency's web service at another address than the app's resources name.
using System;
using System.IO;

var data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".belreria-device");
string server = null;
for (int i = 0; i < args.Length - 1; i++)
{
    if (args[i] == "--data") data = args[i + 1];
    if (args[i] == "--server") server = args[i + 1].TrimEnd('/');
}
var app = typeof(belreria.Vacancies).Assembly;
using var phone = new Android.Device.Phone(data, app, Console.Out);
if (server != null)
{
    phone.Overrides["serviceUrl"] = server + "/api.aspx?AgencyID=";
    phone.Overrides["updateUrl"] = server + "/update.aspx?AgencyID=";
    phone.Overrides["downloadAssetsUrl"] = server + "/";
    phone.Overrides["dropUrl"] = server + "/drop.aspx";
    phone.Overrides["dropFileUrl"] = server + "/dropfile.aspx";
    phone.Overrides["bookingsUrl"] = server + "/bookings/";
    phone.Overrides["appUrl"] = server + "/app.aspx?refNumber=";
}
phone.Start();
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
    phone.Run(line);
