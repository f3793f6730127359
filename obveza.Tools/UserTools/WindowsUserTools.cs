/*
 * Lists Windows account names through the WinNT directory provider. It takes the local accounts of
 * this machine first, then the domain's accounts when the user's domain name differs from the
 * machine name.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;

namespace obveza.Tools.UserTools
{
    public static class WindowsUserTools
    {
        internal static List<string> GetUsers()
        {
            var rezult = new List<string>();

            //Машина
            var machine = new DirectoryEntry("WinNT://" + System.Environment.MachineName);
            //Пользователи машины
            foreach (DirectoryEntry child in machine.Children)
            {
                if (child.SchemaClassName == "User")
                    rezult.Add(child.Name);
            }

            // Equal names mean the user is logged on to a local account, so there is no separate
            // domain to query.
            if (System.Environment.MachineName != System.Environment.UserDomainName)
            {//Домен
                var domen = new DirectoryEntry("WinNT://" + System.Environment.UserDomainName);
                foreach (DirectoryEntry child in domen.Children)
                {
                    // Domain accounts whose names match one already found locally, ignoring case,
                    // are not added a second time.
                    if ((child.SchemaClassName == "User") && (!rezult.Exists(name => string.Equals(name, child.Name, StringComparison.OrdinalIgnoreCase))))
                        rezult.Add(child.Name);
                }
            }//Домен 

            return rezult;
        }

    }
}
