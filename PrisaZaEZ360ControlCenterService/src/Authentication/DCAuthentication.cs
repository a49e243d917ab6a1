/*
 * Carries an environment name and credentials for a DC login, alongside the address fields that
 * IAuthenticationObject requires.
 */
using PrisaZa.EZ360ControlCenterService.DataModel.Controller;
using System;

namespace PrisaZa.EZ360ControlCenterService.DataModel.Authentication
{
    public class DCAuthentication : IAuthenticationObject
    {
        public string URLAddress { get; set; }
        public string InternalIP { get; set; }
        public string Environment { get; set; }
        public string Password { get; set; }
        public string UserName { get; set; }

        /// <summary>
        /// URLAddress and InternalIP are not set here and stay null until assigned.
        /// </summary>
        public DCAuthentication(string environment, string userName, string password)
        {
            Environment = environment;
            UserName = userName;
            Password = password;
        }
    }
}
