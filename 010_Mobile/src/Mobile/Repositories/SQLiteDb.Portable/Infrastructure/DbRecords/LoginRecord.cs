/*
 * Defines the row of the Logins table, with one row per UserName. It holds profile fields, the
 * push-notification registration, country bounds spread over CountryBounds_ prefixed columns, and
 * the auth token with the time it was obtained.
 */
using System;
using SQLite;

namespace QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords
{
[Table("Logins")]
public class LoginRecord: DbRecordBase
{
[PrimaryKey]
public string UserName { get; set; }
public string Password { get; set; }
public string FirstName { get; set; }
public string LastName { get; set; }
public string CountryCode { get; set; }
public bool AcceptTermsAndCondsOfGdpr { get; set; }
public DateTime? RegisteredForPushNotificationsOn { get; set; }
public string PushNotificationsToken { get; set; }
/// <summary>
/// Each bound value gets its own scalar column, so the bounds are rebuilt from these seven prefixed
/// properties.
/// </summary>
public string CountryBounds_CountryCode { get; set; }
public double CountryBounds_NeLatitude { get; set; }
public double CountryBounds_NeLongitude { get; set; }
public double CountryBounds_SwLatitude { get; set; }
public double CountryBounds_SwLongitude { get; set; }
public double CountryBounds_MarkerLatitude { get; set; }
public double CountryBounds_MarkerLongitude { get; set; }
public string AuthToken { get; set; }
/// <summary>
/// This is nullable, so a row can hold a token without an obtained time.
/// </summary>
public DateTime? AuthTokenObtainedOn { get; set; }
}
}
