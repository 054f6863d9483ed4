// Part of the Android stand-in: the device's console. It starts the app with the folder given as
// its argument (else $HOME) as the app's personal folder, and reads one command a line from
// standard input: screen, tap ID [N], item ID N, type ID TEXT, done ID, touch ID down|move|up X Y,
// sensor X Y Z, back, wait MS, quit. Lines starting with # are skipped.
using System;
using System.Globalization;

namespace StandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length > 0)
            {
                Environment.SetEnvironmentVariable("HOME", System.IO.Path.GetFullPath(args[0]));
            }
            var device = new Device(typeof(nl.velnonix.kidsgeldwijs.Splash).Assembly);
            try
            {
                device.Start();
                string line;
                while (device.Crash == null && (line = Console.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line.Length == 0 || line.StartsWith("#"))
                    {
                        continue;
                    }
                    Console.WriteLine("> " + line);
                    if (line == "quit")
                    {
                        break;
                    }
                    try
                    {
                        Execute(device, line);
                    }
                    catch (DeviceException e)
                    {
                        Console.WriteLine("error: " + e.Message);
                    }
                    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
                    {
                        Console.WriteLine("error: usage: screen | tap ID [N] | item ID N | type ID TEXT | done ID | touch ID down|move|up X Y | sensor X Y Z | back | wait MS | quit");
                    }
                }
            }
            catch (DeviceException e)
            {
                Console.WriteLine("error: " + e.Message);
            }
            device.Quit();
            return device.Crash == null ? 0 : 1;
        }

        private static void Execute(Device device, string line)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (w[0])
            {
                case "screen":
                    Console.Write(device.Screen());
                    break;
                case "tap":
                    device.Tap(w[1], w.Length > 2 ? int.Parse(w[2]) : 0);
                    break;
                case "item":
                    device.Item(w[1], int.Parse(w[2]));
                    break;
                case "type":
                    int start = line.IndexOf(w[1], line.IndexOf(' ')) + w[1].Length;
                    device.Type(w[1], start < line.Length ? line.Substring(start + 1) : "");
                    break;
                case "done":
                    device.Done(w[1]);
                    break;
                case "touch":
                    device.Touch(w[1], w[2], Number(w[3]), Number(w[4]));
                    break;
                case "sensor":
                    device.Sensor(Number(w[1]), Number(w[2]), Number(w[3]));
                    break;
                case "back":
                    device.Back();
                    break;
                case "wait":
                    device.Wait(int.Parse(w[1]));
                    break;
                default:
                    throw new DeviceException("unknown command " + w[0]);
            }
        }

        private static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);
    }
}
