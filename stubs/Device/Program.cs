// The device's command line: `dotnet run --project stubs/Device -- [--data DIR]`, then one command a line.
using System;
using System.IO;

namespace Device
{
    public static class Program
    {
        public const string Help = @"screen                  print the screen again
tap ID [N]              click the view with that id (the N-th match, e.g. the N-th list row)
longtap ID [N]          long click
type ID TEXT            set the text of an EditText (raises its text-changed handlers)
scroll ID [down|up]     scroll the list to its end (load-more) or its top
pull ID                 pull-to-refresh on that layout (the list is dragged to its top first)
swipe ID N [left|right] swipe the N-th row of the list (e.g. swipe-to-delete)
back                    the Back key
pull ID                 pull-to-refresh the list with that id (or its refresh layout)
menu ID                 choose an options/popup/drawer menu item
notification N [ACTION] tap the N-th notification (its PendingIntent), or its action button of that title
open URL                a link opened from outside (deep links, OAuth redirects) goes to the matching activity
sms FROM TEXT           an incoming SMS (stored and broadcast as SMS_RECEIVED)
push JSON               a Firebase data message
token                   Firebase issues a new push token
job                     run the scheduled background job
net on|off              switch the network on or off
broadcast ACTION [K=V]  a broadcast from outside the app (install referrer, widget update)
location LAT LNG|off    the device's location fix (what fused location answers), or none
pick FILE               answer the open file chooser with that file (relative: under the data folder); back cancels
lock on|off             give the device a secure screen lock, or none
unlock                  enter the screen lock on the system screen that asks for it
wait                    wait until idle
quit";

        public static int Main(string[] args)
        {
            string data = Path.Combine(Directory.GetCurrentDirectory(), "device-data");
            for (int i = 0; i < args.Length; i++)
                if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
            var phone = new Phone(data);
            Console.Out.Write(phone.Start());
            Console.Out.WriteLine("=====");
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                line = line.Trim();
                if (line == "quit") break;
                if (line == "help") Console.Out.WriteLine(Help);
                else Console.Out.Write(phone.Run(line));
                Console.Out.WriteLine("=====");
                Console.Out.Flush();
            }
            return 0;
        }
    }
}
