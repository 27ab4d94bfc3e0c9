// The phone: creates the app, launches it on its start page and shows the screen after each of the
// user's actions, one a line on standard input. At the end of input, or back on the first page, the app closes.
using System;
using HolidayCalender;
using WindowsPhone.Device;

var phone = new Phone(new App().RootFrame);
phone.Launch();
Console.Write(phone.Screen());
for (var action = Console.ReadLine(); action != null; action = Console.ReadLine())
{
    Console.WriteLine("> " + action);
    if (!phone.Do(action))
    {
        break;
    }
    Console.Write(phone.Screen());
}
phone.Close();
