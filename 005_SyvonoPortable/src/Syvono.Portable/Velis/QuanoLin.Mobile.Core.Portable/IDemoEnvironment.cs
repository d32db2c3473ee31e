/*
 * Declares the demo setup: a set of demo user names, eight numbered gateway id and serial pairs,
 * and checks that classify a user name.
 */
using System.Collections.Generic;

namespace QuanoLin.Mobile.Core
{
  public interface IDemoEnvironment
  {
    IEnumerable<string> DemoUsers { get; }
    string GatewayId { get; }
    string GatewayId2 { get; }
    string GatewayId3 { get; }
    string GatewayId4 { get; }
    string GatewayId5 { get; }
    string GatewayId6 { get; }
    string GatewayId7 { get; }
    string GatewayId8 { get; }
    string GatewaySerial { get; }
    string GatewaySerial2 { get; }
    string GatewaySerial3 { get; }
    string GatewaySerial4 { get; }
    string GatewaySerial5 { get; }
    string GatewaySerial6 { get; }
    string GatewaySerial7 { get; }
    string GatewaySerial8 { get; }
    bool IsDemoUser(string usr);
    bool IsErrorUser(string usr);
    bool IsRegisterProductUser(string usr);
  }
}
