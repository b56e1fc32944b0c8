/*
 * Serializable event data holding the user name being authenticated; the name is fixed at
 * construction because its setter is private.
 */
using LANBEREX.Infrastructure.Interface;
using System;


namespace LANBEREX.Infrastructure.Security
{
    [Serializable]
    public class AuthenticatingEventArgs : ExtensionEventArgs
    {
        public AuthenticatingEventArgs(string userName)
        {
            UserName = userName;
        }

        public string UserName { get; private set; }
    }
}
