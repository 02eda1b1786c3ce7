/*
 * Last day of the given month; month 2 of a leap year gives day 29.
 */
using System;

namespace Infra.TypeExtension
{
    public static class MyDate
    {
        public static DateTime UltimoDiaDoMes(int mes, int ano)
        {
            return new DateTime(ano, mes, DateTime.DaysInMonth(ano, mes));
        }
    }
}
