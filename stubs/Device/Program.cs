// Stand-in for the phone's launcher and the user: starts the app on the device and hands it commands from standard input.
// --data DIR: the phone's data folder; --server URL: the agency's web service at another address than the app's resources name;
// --set NAME=VALUE: a resource value other than the shipped one (e.g. nAgency=3061), as another agency's build has it.
using System;
using System.IO;

var data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".belreria-device");
string server = null;
var sets = new System.Collections.Generic.List<string>();
for (int i = 0; i < args.Length - 1; i++)
{
    if (args[i] == "--data") data = args[i + 1];
    if (args[i] == "--server") server = args[i + 1].TrimEnd('/');
    if (args[i] == "--set") sets.Add(args[i + 1]);
}
var app = typeof(belreria.Vacancies).Assembly;
using var phone = new Android.Device.Phone(data, app, Console.Out);
foreach (var s in sets)
    phone.Overrides[s.Substring(0, s.IndexOf('='))] = s.Substring(s.IndexOf('=') + 1);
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
