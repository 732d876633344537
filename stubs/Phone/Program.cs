// Stand-in for the phone (console program): starts the app and takes the user's actions, one a line.
using System.Globalization;
using Phone;

var options = new PhoneOptions();
for (var i = 0; i + 1 < args.Length; i += 2)
{
    var value = args[i + 1];
    switch (args[i])
    {
        case "--brand": options.Brand = value; break;
        case "--backend": options.Backend = value; break;
        case "--storage": options.Storage = value; break;
        case "--data": options.Data = Path.GetFullPath(value); break;
        case "--theme": options.SystemTheme = value == "dark" ? Xamarin.Forms.OSAppTheme.Dark : Xamarin.Forms.OSAppTheme.Light; break;
        case "--location":
            var parts = value.Split(',');
            options.Location = (double.Parse(parts[0], CultureInfo.InvariantCulture), double.Parse(parts[1], CultureInfo.InvariantCulture));
            break;
        default:
            Console.Error.WriteLine($"unknown setting {args[i]}");
            return 2;
    }
}

using var host = PhoneHost.Start(options);
Console.WriteLine(host.Screen.Text);
Console.WriteLine("actions: tap N | type N text | pick N option | check N | back | menu | answer text | file PATH | push message | shortcut NAME | sleep | resume | wait | quit");
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    Console.WriteLine("> " + line);
    Console.WriteLine(host.Act(line).Text);
}
return 0;
