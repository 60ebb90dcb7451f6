/*
 * Reads Windows environment variables directly from the registry, from either the machine-wide key
 * or the current user's key, and prints them. Main picks the key and the value option from the
 * first two arguments. It prints one named value if a third argument is given, or every name=value
 * pair otherwise, then closes the key.
 */
using System;
using Microsoft.Win32;

namespace get_env
{
    static class Program
    {
        private static RegistryKey GetRegistryTarget(string target)
        {
            // Any target other than "MACHINE" or "USER" falls back to the machine key, and the
            // comparison is case-sensitive.
            switch (target)
            {
                case "MACHINE":
                    return Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Session Manager\Environment\");
                case "USER":
                    return Registry.CurrentUser.OpenSubKey(@"Environment\");
                default:
                    return Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Session Manager\Environment\");
            }
        }

        private static RegistryValueOptions GetRegistryValueOptions(string option)
        {
            switch (option)
            {
                // SHORT leaves %VAR% references in REG_EXPAND_SZ values unexpanded, while any
                // other option, FULL included, expands them.
                case "SHORT":
                    return RegistryValueOptions.DoNotExpandEnvironmentNames;
                default:
                    return RegistryValueOptions.None;
            }
        }

        private static void PrintEnvironmentNamesListWithValue(RegistryKey target, RegistryValueOptions option)
        {
            foreach (var envvar in target.GetValueNames())
            {
                Console.WriteLine($"{envvar}={target.GetValue(envvar, "", option)}");
            }
        }

        private static void PrintEnvironmentNameValue(string name, RegistryKey key, RegistryValueOptions option)
        {
            // A name that is not present prints an empty line, because the default value is "".
            Console.WriteLine(key.GetValue(name, "", option));
        }

        private static void Main(string[] args)
        {
            if (args.Length > 1)
            {
                var target = GetRegistryTarget(args[0]);
                var valueOption = GetRegistryValueOptions(args[1]);
                // With four or more arguments, name stays null, so the whole list is printed.
                var name = args.Length == 3 ? args[2] : null;
                if (name is null)
                {
                    PrintEnvironmentNamesListWithValue(target, valueOption);
                }
                else
                {
                    PrintEnvironmentNameValue(name, target, valueOption);
                }

                target?.Close();
            }
            else
            {
                Console.WriteLine("get-env.exe <USER | MACHINE> <FULL | SHORT> <name>");
            }
        }
    }
}
