// Stand-in for the phone's screen: prints the current page, then takes tap, type, back and quit from standard input.
using ElnoRa.Device;

var phone = new Phone();
Console.WriteLine(phone.Screen());
while (Console.ReadLine() is { } line && line.Trim() != "quit")
{
    var words = line.Trim().Split(' ', 3);
    try
    {
        switch (words[0])
        {
            case "tap":  phone.Tap(string.Join(' ', words[1..])); break;
            case "type": phone.Type(words[1], words.ElementAtOrDefault(2) ?? ""); break;
            case "back": phone.Back(); break;
            default:     Console.WriteLine("tap <x:Name or text> | type <x:Name> <text> | back | quit"); continue;
        }
    }
    catch (Exception ex) { Console.WriteLine("! " + (ex.InnerException ?? ex).Message); }
    Console.WriteLine(phone.Screen());
}
