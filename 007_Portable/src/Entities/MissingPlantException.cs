/*
 * Exception that carries the gateway id with no matching plant, both as a read-only property and
 * quoted inside the message.
 */
using System;

namespace QuanoLin.Mobile.Entities
{
  public class MissingPlantException : Exception
  {
    public MissingPlantException(string gatewayId)
      : base("Cannot find a plant with id \"" + gatewayId + "\"")
    {
      m_gatewayId = gatewayId;
    }

    public string GatewayId
    {
      get
      {
        return m_gatewayId;
      }
    }

    private readonly string m_gatewayId;
  }
}
