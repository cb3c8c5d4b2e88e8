/*
 * Picks a naming service by the dialect in the first argument, gives it an Inflector, then prints
 * the entity set and entity type names for each later argument. A missing or unknown dialect
 * prints the usage line and returns 1.
 */
using System;
using EdmGen.Lib;

namespace EdmGen.Example
{
    /// <summary>
    ///     Prints the entity set and entity type names that a dialect's naming service gives
    ///     to each table store name.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            NamingService service = null;
            // With no arguments the switch sees null, matches no case, and service stays null.
            switch (args.Length > 0 ? args[0] : null)
            {
                case "sql":
                    service = new SqlNamingService();
                    break;
                case "mysql":
                    service = new MySqlNamingService();
                    break;
                case "oracle":
                    service = new OracleNamingService();
                    break;
            }

            if (service == null)
            {
                Console.WriteLine("usage: Example.exe sql|mysql|oracle TABLE...");
                return 1;
            }

            // Assigned once, before the loop, so every naming call below runs with an inflector in
            // place.
            service.Inflector = new Inflector();
            // Starts at 1 because args[0] is the dialect; given only a dialect, nothing is printed
            // and 0 is returned.
            for (int i = 1; i < args.Length; i++)
            {
                Console.WriteLine("{0}: {1} / {2}", args[i], service.NameEntitySet(args[i]), service.NameEntityType(args[i]));
            }
            return 0;
        }
    }
}
