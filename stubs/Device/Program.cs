// Stand-in for the phone's launcher and the user: starts the app on the device and hands it commands from standard input.
using System;
using System.IO;

var data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".belreria-device");
for (int i = 0; i < args.Length - 1; i++) if (args[i] == "--data") data = args[i + 1];
var app = typeof(belreria.Vacancies).Assembly;
using var phone = new Android.Device.Phone(data, app, Console.Out);
phone.Start();
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
    phone.Run(line);
