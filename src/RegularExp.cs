/*
 * Regex pattern strings for validating email, digits-only, letters-only and alphanumeric input;
 * the mobile pattern is looked up per country.
 */
using UnityEngine;

public struct RegularExp
{
    public const string Email = @"^[\w-]+(\.[\w-]+)*@[\w-]+(\.[\w-]+)+$";
    public const string Numeric = @"^[0-9]+$";
    public const string Letter = @"^[A-Za-z]+$";
    public const string NumericOrLetter = @"^[A-Za-z0-9]+$";
    public static string Mobile(string countryStr)
    {
        return MultiCountry_DataConfig.PlayerPlatform_MobileRole(countryStr);
    }
}
