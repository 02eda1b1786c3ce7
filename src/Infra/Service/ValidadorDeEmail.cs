/*
 * Checks whether a string is a bare e-mail address.
 */
using System;
using System.Net.Mail;

namespace Infra.Service
{
    public static class ValidadorDeEmail
    {
        public static bool Valida(string email)
        {
            if (String.IsNullOrEmpty(email))
                return false;
            try
            {
                return new MailAddress(email).Address == email;
            }
            catch (FormatException)
            {
                return false;
            }
        }
    }
}
